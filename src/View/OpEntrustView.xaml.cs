/*
 * Code-behind for a WPF order-entry user control whose DataContext is an OpEntrustViewModel, with
 * the view handing itself back to that view model so validation can inspect its controls. Clicks
 * on quote numbers and prices are copied into the view model's OpEntrustOrderModel and focus moves
 * to the matching input box. A PreviewKeyDown handler overrides Tab and Shift+Tab around the two
 * covered radio buttons. On first load, each input gets a ValidationRule that reads the view
 * model's state rather than the value passed in. A shared GotFocus handler records which earlier
 * fields should be validated. A converter maps an entrust direction code and a control name to a
 * Visibility.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using T.Menu.Trade.FutureIns.ViewModel;
using HSUCF.WPF.Core;
using T.EquityCommon.View;
using T.EquityCommon.Entity;

namespace T.Menu.Trade.FutureIns.View
{
    /// <summary>
    /// OpEntrustView.xaml 的交互逻辑
    /// </summary>
    public partial class OpEntrustView : UserControl,IHandle<SubscribeItem>
    {
        /// <summary>
        /// Loaded can fire again when the control is re-added to the visual tree, so this flag
        /// keeps the validation rules from being rebuilt, while InitSetFocus still runs on every
        /// load.
        /// </summary>
        private bool isFirstLoaded = true;
        /// <summary>
        /// sourceTag is boxed into Tag and later unboxed as an int by MsgHandle to match incoming
        /// SubscribeItem messages; it defaults to 0.
        /// </summary>
        public OpEntrustView(int sourceTag=0)
        {
            InitializeComponent();
            Tag = sourceTag;
            // Relies on InitializeComponent having set DataContext to an OpEntrustViewModel;
            // otherwise the ViewModel getter returns null and this assignment throws.
            ViewModel.View = this;
        }

        /// <summary>
        /// Resets the view model, sets ViewType, then calls Init with the first entry of
        /// InsModelList only, so an empty list throws here.
        /// </summary>
        public void RefreshMsg(Entity.SendFutureInsEntity tempSendInsEntity)
        {
            ViewModel.Reset();
            ViewModel.ViewType = tempSendInsEntity.ViewType;
            ViewModel.Init(tempSendInsEntity.InsModelList[0], tempSendInsEntity.IsDoubleClick);
        }

        public void MsgHandle(SubscribeItem value, string srcHandleID = null)
        {
            // Only messages that have Flag set and whose Tag equals this view's sourceTag pass the
            // filter.
            if (value.Flag && value.Tag == (int)Tag)
            {
            }

        }


        /// <summary>
        /// Passes straight through to the view model's RefreshData.
        /// </summary>
        public void RefreshData()
        {
            ViewModel.RefreshData();
        }      

        #region Action Method

        /// <summary>
        /// The getter uses an "as" cast, so it yields null whenever DataContext holds anything
        /// other than an OpEntrustViewModel. The setter replaces DataContext, which retargets every
        /// binding in the control.
        /// </summary>
        public OpEntrustViewModel ViewModel
        {
            get { return DataContext as OpEntrustViewModel; }
            set { DataContext = value; }
        }

        private void quotation_QuotationNumClick(object sender, NumClickEventArgs argsEventArgs)
        {
            // The clicked number becomes the entrust amount only when the amount box is enabled
            // and visible. Focus then moves to that box so the user can adjust the value.
            if (nudEntrustAmount.IsEnabled && nudEntrustAmount.Visibility == Visibility.Visible)
            {
                ViewModel.OpEntrustOrderModel.EntrustAmount = Convert.ToDouble(argsEventArgs.Number);
                nudEntrustAmount.Focus();
            }

        }

        private void quotation_QuotationDirect(object sender, QuotationChangeEventArgs argsEventArgs)
        {
            // If no stock is selected yet, one is looked up in the client cache's jc_stock table
            // by the stock code and market number from the quote event.
            if (ViewModel.OpEntrustOrderModel.SelectedStockCache == null)
            {
                ViewModel.OpEntrustOrderModel.SelectedStockCache = AMF.GlobalContext.GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(argsEventArgs.StockCode, argsEventArgs.MarketNo, false);
            }
            // As with the amount, the clicked price is used only while the price box is enabled
            // and visible.
            if (nudEntrustPrice.IsEnabled && nudEntrustPrice.Visibility == Visibility.Visible)
            {
                //点击价格查询前N档，取价格作为委托价格
                ViewModel.OpEntrustOrderModel.EntrustPrice = Convert.ToDouble(argsEventArgs.Price);
                nudEntrustPrice.Focus();
            }
        }

        public void scvIns_SizeChanged(double width)
        {
        }

        /// <summary>
        /// Handled in the tunnelling preview phase so the custom order wins over default Tab
        /// navigation. Each branch sets Handled so the default move does not also run.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab from the reset button wraps focus back to the first focusable element in the
            // control.
            if (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift && BtnReset.IsFocused)
            {
                this.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                e.Handled = true;
            }
            else if (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift && cboEntrustDirection.HasFocused())
            {
                // Example for Tab from the direction combo: list visible, N enabled and checked
                // goes to N; list hidden or N disabled, or Y disabled, goes to the fund combo;
                // otherwise Y takes focus.
                if (radioBtnList.Visibility == Visibility.Visible && rdbtnCoveredN.IsEnabled && rdbtnCoveredN.IsChecked == true)
                    rdbtnCoveredN.Focus();
                else if (!(radioBtnList.Visibility == Visibility.Visible && rdbtnCoveredN.IsEnabled) || !rdbtnCoveredY.IsEnabled)
                    cboFund.Focus();
                else
                    rdbtnCoveredY.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift && cboFund.HasFocused())
            {
                // Shift+Tab from the fund combo mirrors the forward case: a checked, enabled Y is
                // entered first, and the direction combo is reached when the radio pair cannot
                // take focus.
                if (radioBtnList.Visibility == Visibility.Visible && rdbtnCoveredY.IsEnabled && rdbtnCoveredY.IsChecked == true)
                    rdbtnCoveredY.Focus();
                else if (!(radioBtnList.Visibility == Visibility.Visible && rdbtnCoveredY.IsEnabled) || !rdbtnCoveredN.IsEnabled)
                    cboEntrustDirection.Focus();
                else
                    rdbtnCoveredN.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift && (rdbtnCoveredY.IsFocused || rdbtnCoveredN.IsFocused))
            {
                // Shift+Tab out of either radio button goes to the direction combo, or to the
                // reset button when the direction combo is disabled.
                if (cboEntrustDirection.IsEnabled)
                    cboEntrustDirection.Focus();
                else
                    BtnReset.Focus();
                e.Handled = true;
            }
            else if (e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift && (rdbtnCoveredY.IsFocused || rdbtnCoveredN.IsFocused))
            {
                // Tab out of either radio button skips to the fund combo, or to the price type
                // combo when the fund combo is disabled.
                if (cboFund.IsEnabled)
                    cboFund.Focus();
                else
                    cmbPriceType.Focus();
                e.Handled = true;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoaded)
            {
                // Each rule receives the view model and ignores the value being validated, so a
                // rule's result follows the order model's state, not the control's text.
                isFirstLoaded = false;

                //股票验证
                this.cboStock.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new cboStock_Validation(this.ViewModel)
                };

                //交易方向验证
                this.cboEntrustDirection.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new cboEntrustDirection_Validation(this.ViewModel)
                };

                //产品验证
                this.cboFund.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new cboFund_Validation(this.ViewModel)
                };

                //组合验证
                this.cboCombi.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new cboCombi_Validation(this.ViewModel)
                };

                //价格类型验证
                this.cmbPriceType.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new cmbPriceType_Validation(this.ViewModel),
                };


                //委托价格
                this.nudEntrustPrice.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new nudEntrustPrice_Validation(this.ViewModel),
                };

                //委托数量
                this.nudEntrustAmount.ValidationRules = new HSUCF.WPF.Controls.ValidationRuleCollection()
                {
                    new nudEntrustAmount_Validation(this.ViewModel),
                };
            }

            // Called on every load, including reloads after the first.
            ViewModel.InitSetFocus();
        }

        /// <summary>
        /// Fails with a localized message whenever no stock cache entry is selected in the order
        /// model.
        /// </summary>
        internal class cboStock_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public cboStock_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                if (this.viewModel.OpEntrustOrderModel.SelectedStockCache == null)
                {
                    return new ValidationResult(false, Common.LanguageDe.Properties.LanguageDe.M5740049);
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }
        }

        internal class cboEntrustDirection_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public cboEntrustDirection_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // Any direction of zero or below counts as not chosen; the localized template is
                // filled with the field name.
                if (this.viewModel.OpEntrustOrderModel.EntrustDirection <= 0)
                {
                    return new ValidationResult(false, string.Format(Common.LanguageDe.Properties.LanguageDe.M5220026, "委托方向"));
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }
        }

        internal class cboFund_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public cboFund_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // A FundId of 0 is treated as no product selected.
                if (this.viewModel.OpEntrustOrderModel.FundId == 0)
                {
                    return new ValidationResult(false, string.Format(Common.LanguageDe.Properties.LanguageDe.M5220026, "产品"));
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }
        }
        internal class cboCombi_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public cboCombi_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // A CombiId of 0 is treated as no combination selected.
                if (this.viewModel.OpEntrustOrderModel.CombiId == 0)
                {
                    return new ValidationResult(false, string.Format(Common.LanguageDe.Properties.LanguageDe.M5220026, "组合"));
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }
        }

        internal class cmbPriceType_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public cmbPriceType_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // Only an exact empty string fails; a null PriceType is not equal to "" and so
                // passes.
                if (this.viewModel.OpEntrustOrderModel.PriceType == "")
                {
                    return new ValidationResult(false, string.Format(Common.LanguageDe.Properties.LanguageDe.M5220026, "价格模式"));
                }
                else
                {
                    return new ValidationResult(true, null);
                }
            }
        }

        internal class nudEntrustPrice_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public nudEntrustPrice_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // Reads the control through the View back-reference set in the view's constructor.
                // When the price box is disabled or hidden the rule always succeeds; otherwise any
                // non-empty message from priceValidate makes it fail.
                if (this.viewModel.View.nudEntrustPrice.IsEnabled && this.viewModel.View.nudEntrustPrice.Visibility == Visibility.Visible)
                {
                    string errorMsg = viewModel.priceValidate();
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        return new ValidationResult(false, errorMsg);
                    }
                }
                return new ValidationResult(true, null);
            }
        }

        internal class nudEntrustAmount_Validation : ValidationRule
        {
            private OpEntrustViewModel viewModel;
            public nudEntrustAmount_Validation(OpEntrustViewModel viewModel)
            {
                this.viewModel = viewModel;
            }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                // Unlike the price rule, this runs amountValidate regardless of the amount box's
                // visibility or enabled state; a null or empty message means valid.
                string errorMsg = viewModel.amountValidate();

                if (!string.IsNullOrEmpty(errorMsg))
                {
                    return new ValidationResult(false, errorMsg);
                }
                else
                {
                    return new ValidationResult(true, null);
                }

            }
        }

        /// <summary>
        /// Serves as the GotFocus handler for several controls, chosen by the sender's Name. Work
        /// is queued through Dispatcher.BeginInvoke so it runs after the focus change has finished.
        /// </summary>
        private void cboStock_GotFocus(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch ((sender as Control).Name)
                {
                    // ControlName gets a comma-separated list of the fields that come before the
                    // focused one in form order; for example, focusing nudEntrustPrice lists the
                    // five fields from cboStock to cmbPriceType.
                    case "cboEntrustDirection":
                        ViewModel.ControlName = "cboStock";
                        break;
                    case "rdbtnCoveredY":
                    case "rdbtnCoveredN":
                    case "cboFund":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection";
                        break;
                    case "cboCombi":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection,cboFund";
                        break;
                    case "cmbPriceType":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection,cboFund,cboCombi";
                        break;
                    case "nudEntrustPrice":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection,cboFund,cboCombi,cmbPriceType";
                        break;
                    case "nudEntrustAmount":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection,cboFund,cboCombi,cmbPriceType,nudEntrustPrice";
                        break;
                    case "btnOrder":
                        ViewModel.ControlName = "cboStock,cboEntrustDirection,cboFund,cboCombi,cmbPriceType,nudEntrustPrice,nudEntrustAmount";
                        break;
                    // Any other name, including cboStock itself, leaves ControlName unchanged, but
                    // validation is still switched on below.
                    default:
                        break;
                }


                this.ViewModel.IsStartValidation = true;


            }));
        }

        /// <summary>
        /// When a stock is selected and CheckStock reports it unusable, the whole form is reset;
        /// with no stock selected nothing happens.
        /// </summary>
        private void cboStock_ValueChangedEvent(object sender, AMF.BizControl.ComboStockEventArgs e)
        {
            if (this.ViewModel.OpEntrustOrderModel.SelectedStockCache != null)
            {
                if (!this.ViewModel.CheckStock())
                {
                    this.ViewModel.Reset();
                }
            }
        }
        #endregion
    }
}

#region 转换器
namespace T.Menu.Trade.FutureIns.Converts
{
    /// <summary>
    /// 转换器
    /// </summary>
    public class VisibilityConvert : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Visibility defaults to Collapsed and changes only when the value is an
        /// EntrustDirectionModel, the target type is Visibility and a parameter is given; an
        /// unknown parameter name also stays Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility isVisibility = Visibility.Collapsed;
            if (value is AMF.BizControl.EntrustDirectionModel && targetType == typeof(Visibility) && parameter != null)
            {
                string paramStr = parameter.ToString();
                AMF.BizControl.EntrustDirectionModel model = (AMF.BizControl.EntrustDirectionModel)value;
                switch (paramStr)
                {
                    case "radioBtnList":
                    case "cmbPriceType":
                        // Example: direction 34 with parameter "cmbPriceType" is Visible, while
                        // direction 28 with the same parameter is Collapsed.
                        if (model.EntrustDirection == 32 || model.EntrustDirection == 33 || model.EntrustDirection == 34 || model.EntrustDirection == 35)
                        {
                            isVisibility = Visibility.Visible;
                        }
                        break;
                    case "nudEntrustPrice":
                    case "nudEntrustBalance":
                        // The price and balance boxes show for directions 28 and 29 as well as the
                        // four codes listed for the radio list.
                        if (model.EntrustDirection == 28 || model.EntrustDirection == 29 || model.EntrustDirection == 32 || model.EntrustDirection == 33 || model.EntrustDirection == 34 || model.EntrustDirection == 35)
                        {
                            isVisibility = Visibility.Visible;
                        }
                        break;
                    case "nudEntrustMargin":
                        // The margin box shows only for direction 34.
                        if (model.EntrustDirection == 34)
                        {
                            isVisibility = Visibility.Visible;
                        }
                        break;
                }
            }
            return isVisibility;
        }

        /// <summary>
        /// Returns null, so the converter supports only one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}

#endregion
