/*
 * Code-behind for the order-entry user control. It treats its DataContext as a DeEntrustViewModel,
 * points that view model back at the view, and forwards refresh requests to it. On the first
 * Loaded event it attaches one validation rule to each input control, and every rule holds the
 * same view model. A PreviewKeyDown handler wraps keyboard navigation from the reset button back
 * to the first control. A focus handler runs on the dispatcher: it stores a comma-separated list
 * of the controls that come before the focused one, then sets IsStartValidation.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AMF.Common;
using AMF.BizControl;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.ViewModel;
using HSUCF.WPF.Core;
using T.EquityCommon.Entity;
using T.EquityCommon.Qn;
using O.EquityCommon;
using T.Menu.Trade.FutureIns.Entity;
using O.Menu.MenuCommon;
using ValidationRuleCollection = HSUCF.WPF.Controls.ValidationRuleCollection;


namespace T.Menu.Trade.FutureIns.View
{
    /// <summary>
    /// 证券买卖委托主页
    /// </summary>
    public partial class DeEntrustView : UserControl, IHandle<SubscribeItem>
    {
        #region 构造函数

        /// <summary>
        /// WPF raises Loaded each time the control enters a visual tree, so this flag keeps the
        /// validation rules from being recreated on later loads.
        /// </summary>
        private bool isFirstLoaded = true;

        public DeEntrustView(int sourceTag = 0)
        {
            InitializeComponent();

            // The constructor argument, default 0, is kept in Tag.
            this.Tag = sourceTag;
            // This needs InitializeComponent to have already set DataContext to a
            // DeEntrustViewModel; otherwise ViewModel is null and this line throws
            // NullReferenceException.
            this.ViewModel.View = this;
        }

        #endregion

        #region 刷新

        /// <summary>
        /// 动态刷新委托框内容
        /// </summary>
        /// <param name="tempSendInsEntity"></param>
        public void RefreshMsg(SendFutureInsEntity tempSendInsEntity)
        {
            // Only the first entry of InsModelList is used, and an empty list throws here before
            // the view model is touched. Reset runs before ViewType is assigned and SetValue loads
            // the model with the double-click flag.
            quotationSub(tempSendInsEntity.InsModelList[0]);
            this.ViewModel.Reset();
            this.ViewModel.ViewType = tempSendInsEntity.ViewType;
            this.ViewModel.SetValue(tempSendInsEntity.InsModelList[0], tempSendInsEntity.IsDoubleClick);
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(SubscribeItem value, string srcHandleID = null)
        {
        }

        /// <summary>
        /// 刷新                           
        /// </summary>
        public void RefreshData()
        {
            this.ViewModel.RefreshData();
        }


        private void quotationSub(FutureInsModel tempInsModel)
        {
        }

        #endregion

        #region 属性

        /// <summary>
        /// A typed wrapper over DataContext. The getter returns null when DataContext holds any
        /// other type, and the setter replaces DataContext for every binding in the control.
        /// </summary>
        public DeEntrustViewModel ViewModel
        {
            get { return this.DataContext as DeEntrustViewModel; }
            set { this.DataContext = value; }
        }

        #endregion

        #region 快捷键
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //如果是最后一个控件，则转到第一个控件
            if (((e.Key == Key.Tab && (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift) || e.Key == Key.Down) && BtnReset.IsFocused)
            {
                MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                e.Handled = true;
            }
        }

        #endregion
        #region 界面变化
        public void scvIns_SizeChanged(double width)
        {
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (isFirstLoaded)
            {
                isFirstLoaded = false;
                // Every rule captures the view model present at first load. If DataContext is
                // replaced later, the rules keep referring to the old instance.
                cboStock.ValidationRules = new ValidationRuleCollection() { new CboStock_Validation(this.ViewModel) };
                cboEntrustDirection.ValidationRules = new ValidationRuleCollection() { new cboEntrustDirection_Validation(this.ViewModel) };
                cboClosedEntrustDirection.ValidationRules = new ValidationRuleCollection() { new cboClosedEntrustDirection_Validation(this.ViewModel) };
                cboInvestType.ValidationRules = new ValidationRuleCollection() { new cboInvestType_Validation(this.ViewModel) };
                cboFund.ValidationRules = new ValidationRuleCollection() { new cboFund_Validation(this.ViewModel) };
                cboCombi.ValidationRules = new ValidationRuleCollection() { new cboCombi_Validation(this.ViewModel) };
                cmbPriceType.ValidationRules = new ValidationRuleCollection() { new cmbPriceType_Validation(this.ViewModel) };
                nudEntrustPrice.ValidationRules = new ValidationRuleCollection() { new nudEntrustPrice_Validation(this.ViewModel) };
                nudEntrustAmount.ValidationRules = new ValidationRuleCollection() { new nudEntrustAmount_Validation(this.ViewModel) };
                nudMinDealAmount.ValidationRules = new ValidationRuleCollection() { new nudMinDealAmount_Validation(this.ViewModel) };
            }
            // Runs on every Loaded, unlike the rule setup above.
            this.ViewModel.InitSetFocus();
        }

        private void nudEntrustAmount_GotFocus(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the work, so it runs after the current focus event has finished.
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                // The switch uses the sender's Name, so the handler serves any control it is
                // attached to. Each case lists, in order, the controls before that one. For
                // example, focusing nudEntrustPrice stores the seven names cboStock through
                // cmbPriceType. A name not listed leaves ControlName unchanged.
                switch ((sender as Control).Name)
                    {
                    case "cboEntrustDirection":
                        this.ViewModel.ControlName = "cboStock";
                        break;
                    case "cboClosedEntrustDirection":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection";
                        break;
                    case "cboInvestType":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection";
                        break;
                    case "cboFund":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType";
                        break;
                    case "cboCombi":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund";
                        break;
                    case "cmbPriceType":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund,cboCombi";
                        break;
                    case "nudEntrustPrice":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund,cboCombi,cmbPriceType";
                        break;
                    case "nudEntrustAmount":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund,cboCombi,cmbPriceType,nudEntrustPrice";
                        break;
                    case "nudMinDealAmount":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund,cboCombi,cmbPriceType,nudEntrustPrice,nudEntrustAmount";
                        break;
                    case "btnOrder":
                        this.ViewModel.ControlName = "cboStock,cboEntrustDirection,cboClosedEntrustDirection,cboInvestType,cboFund,cboCombi,cmbPriceType,nudEntrustPrice,nudEntrustAmount,nudMinDealAmount";
                        break;
                    
                }
                // Set after ControlName on every call, including for unlisted controls.
                this.ViewModel.IsStartValidation = true;
            }));
        }

    }
}
