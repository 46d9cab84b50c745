/*
 * Code-behind for an entrust form with outgoing and incoming instrument fields, direction,
 * investment type, fund, combination, amount and two prices; its state lives in a
 * DeRolloverEntrustViewModel held as DataContext. The constructor links the view model back to the
 * view, and RefreshMsg resets it and loads the first instrument passed in. Focus changes record
 * which earlier fields should now be validated, and on first load each input gets a ValidationRule
 * bound to the view model. The rules defined here ignore the bound value and check the view
 * model's RolloverOrderMode instead, reporting a formatted message with the field's label.
 */
using AMF.BizControl;
using AMF.BizControl.GridControls;
using AMF.Common;
using HSUCF.WPF.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using T.EquityCommon.Control;
using T.Menu.Trade.FutureIns.Entity;
using T.Menu.Trade.FutureIns.ViewModel;

namespace T.Menu.Trade.FutureIns.View
{
    /// <summary>
    /// DeRolloverEntrustView.xaml 的交互逻辑
    /// </summary>
    public partial class DeRolloverEntrustView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Guards the one-time attachment of validation rules, since WPF can raise Loaded again
        /// whenever the control is re-added to the visual tree.
        /// </summary>
        private bool isFirstLoaded = true;

        /// <summary>
        /// The ViewModel line requires the XAML to have set DataContext to a
        /// DeRolloverEntrustViewModel during InitializeComponent; otherwise the as cast in the
        /// getter yields null.
        /// </summary>
        public DeRolloverEntrustView(int tag = 0)
        {
            InitializeComponent();
            this.Tag = tag;
            this.ViewModel.View = this;
        }
        /// <summary>
        /// Typed view of DataContext; the getter returns null when DataContext holds any other
        /// type.
        /// </summary>
        public DeRolloverEntrustViewModel ViewModel
        {
            get { return this.DataContext as DeRolloverEntrustViewModel; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Reset runs before ViewType and SetValue so no values from an earlier instrument remain;
        /// only InsModelList[0] is used, so the list must hold at least one model.
        /// </summary>
        public void RefreshMsg(SendFutureInsEntity tempSendInsEntity)
        {
            ViewModel.Reset();
            ViewModel.ViewType = tempSendInsEntity.ViewType;
            ViewModel.SetValue(tempSendInsEntity.InsModelList[0], tempSendInsEntity.IsDoubleClick);

        }
        public void RefreshData()
        {

            ViewModel.RefreshData();
        }

        /// <summary>
        /// Shared GotFocus handler that switches on the sender's Name; the work is queued with
        /// BeginInvoke, so it runs after this event handler has returned.
        /// </summary>
        private void cboCombi_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                // ControlName becomes every field that precedes the focused one in the order
                // cboOutStock, cboInStock, cboEntrustDirection, cboInvestType, cboFund, cboCombi,
                // nudEntrustAmount, nudOutPrice, nudInPrice, btnOrder. Focusing nudOutPrice, for
                // example, lists the seven fields before it. A name with no case, such as
                // cboOutStock, leaves ControlName as it was.
                switch ((sender as Control).Name)
                {
                    case "cboInStock":
                        ViewModel.ControlName = "cboOutStock";
                        break;
                    case "cboEntrustDirection":
                        ViewModel.ControlName = "cboOutStock,cboInStock";
                        break;
                    case "cboInvestType":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection";
                        break;
                    case "cboFund":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType";
                        break;
                    case "cboCombi":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType,cboFund";
                        break;
                    case "nudEntrustAmount":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType,cboFund,cboCombi";
                        break;
                    case "nudOutPrice":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType,cboFund,cboCombi,nudEntrustAmount";
                        break;
                    case "nudInPrice":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType,cboFund,cboCombi,nudEntrustAmount,nudOutPrice";
                        break;
                    case "btnOrder":
                        ViewModel.ControlName = "cboOutStock,cboInStock,cboEntrustDirection,cboInvestType,cboFund,cboCombi,nudEntrustAmount,nudOutPrice,nudInPrice";
                        break;
                }
                // Set for every focused control, whether or not its name matched a case.
                ViewModel.IsStartValidation = true;
            }));
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Each rule receives the view model so it can read the current order state rather than the
        /// bound value; InitSetFocus runs on every load, not only the first.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoaded)
            {
                isFirstLoaded = false;
                this.cboOutStock.ValidationRules = new ValidationRuleCollection { new cboOutStock_Validation(this.ViewModel) };
                this.cboInStock.ValidationRules = new ValidationRuleCollection { new cboInStock_Validation(this.ViewModel) };
                this.cboEntrustDirection.ValidationRules = new ValidationRuleCollection { new cboEntrustdirection_Validation(this.ViewModel) };
                this.cboInvestType.ValidationRules = new ValidationRuleCollection { new cboInvesttype_Validation(this.ViewModel) };
                this.cboFund.ValidationRules = new ValidationRuleCollection { new cbofund_Validation(this.ViewModel) };
                this.cboCombi.ValidationRules = new ValidationRuleCollection { new cbocombi_Validation(this.ViewModel) };
                this.nudEntrustAmount.ValidationRules = new ValidationRuleCollection { new nudEntrustamount_Validation(this.ViewModel) };
                this.nudOutPrice.ValidationRules = new ValidationRuleCollection { new nudOutPrice_Validation(this.ViewModel) };
                this.nudInPrice.ValidationRules = new ValidationRuleCollection { new nudInPrice_Validation(this.ViewModel) };
            }
            this.ViewModel.InitSetFocus();
        }
    }

    #region 验证
    /// <summary>
    /// Fails while no outgoing instrument is selected in the view model's order state; the value
    /// argument is never read.
    /// </summary>
    class cboOutStock_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel viewModel;
        public cboOutStock_Validation(DeRolloverEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (this.viewModel.RolloverOrderMode.SelectedStockCache == null)
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "调出合约"));
            }
            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// Same check for the incoming instrument, through SelectedInStockCache.
    /// </summary>
    class cboInStock_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel viewModel;
        public cboInStock_Validation(DeRolloverEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (this.viewModel.RolloverOrderMode.SelectedInStockCache == null)
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "调入合约"));
            }
            return new ValidationResult(true, null);
        }
    }

    class cboEntrustdirection_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel ViewModel;
        public cboEntrustdirection_Validation(DeRolloverEntrustViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Written as not-greater-than-zero, so zero and any negative direction both fail.
            if (!(this.ViewModel.RolloverOrderMode.EntrustDirection > 0))
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "委托方向"));
            }
            return new ValidationResult(true, null);
        }
    }

    class cboInvesttype_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel ViewModel;
        public cboInvesttype_Validation(DeRolloverEntrustViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Investment type is required only while its combo box is enabled, so a disabled box
            // passes even with InvestType 0. The control is reached through ViewModel.View, which
            // the view's constructor sets.
            if (this.ViewModel.View.cboInvestType.IsEnabled && this.ViewModel.RolloverOrderMode.InvestType == 0)
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "投资类型"));
            }
            return new ValidationResult(true, null);
        }
    }

    class cbofund_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel ViewModel;
        public cbofund_Validation(DeRolloverEntrustViewModel viewModel)
        {
            this.ViewModel = viewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Zero counts as missing, so FundId 0 fails validation.
            if (this.ViewModel.RolloverOrderMode.FundId == 0)
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "产品"));
            }
            return new ValidationResult(true, null);
        }
    }

    class cbocombi_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel viewModel;
        public cbocombi_Validation(DeRolloverEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // As with the fund, CombiId 0 fails.
            if (this.viewModel.RolloverOrderMode.CombiId == 0)
            {
                return new ValidationResult(false, string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220026, "组合"));
            }
            return new ValidationResult(true, null);
        }
    }

    #endregion
}
