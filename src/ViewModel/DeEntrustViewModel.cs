/*
 * Drives a futures order-entry form. It listens to a DeEntrustOrderModel, reconfigures the combo
 * boxes and numeric inputs of the bound DeEntrustView, and exchanges SubscribeItem messages
 * through UcfContext.EventAggregator with a main view and an instruction-list view model, matched
 * by the view's Tag. Changes to contract, direction, invest type and price type go through
 * DeEntrustOrderModel_PropertyChanged into helpers that rebuild allowed price types, price and
 * amount steps, and cost figures. SetValue loads an instruction with the change handler detached,
 * the order command validates, confirms and submits asynchronously, and CallServiceFinished resets
 * or unlocks the form. View must be assigned before any handler that touches it runs.
 */
using AMF.BaseControl;
using AMF.BizControl;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.Cache.DerCache;
using AMF.Common;
using AMF.GlobalContext;
using AMF.QuotationService;
using AMF.SyncService;
using AMF.Task;
using HSUCF.WPF.Core;
using O.EquityCommon;
using O.Menu.MenuCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using T.Common.LanguageDe.Properties;
using T.Common.LanguageDePub.Properties;
using T.EquityCommon.Base;
using T.EquityCommon.Entity;
using T.Menu.Trade.FutureIns.Service;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.View;

namespace T.Menu.Trade.FutureIns.ViewModel
{
    /// <summary>
    /// Receives SubscribeItem messages through MsgHandle and sends its own messages tagged with the
    /// view's Tag, so several open forms can tell their traffic apart.
    /// </summary>
    public class DeEntrustViewModel : AsyncViewModelBase, IHandle<SubscribeItem>
    {
        public DeEntrustViewModel()
        {
            // Model and quote entity are created before the design-mode check, so bindings have
            // objects even in a designer where nothing else is wired.
            DeEntrustOrderModel = new DeEntrustOrderModel();
            SendSubHQEntity = new SendSubHQEntity();
            //获取是否显示产品组合参数
            if (!FormHelper.IsDesignMode())
            {
                // Reads a per-user parameter; FundCombiVisible also gates password-free orders in
                // EntrustOrderCommand, which refuses them while it is Collapsed.
                FundCombiVisible = CommonFunc.GetPersonParams("T.Menu.Trade.SpotIns", "FundCombiVis") ? Visibility.Visible : Visibility.Collapsed;
                // The handle id passed here is the same SrcHandleId this class stamps on its
                // outgoing messages; Dispose undoes this subscription.
                UcfContext.EventAggregator.Subscribe(this, "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel");
                PropertyChanged += DeEntrustViewModel_PropertyChanged;
                // From here on, every model property change runs the dispatch in
                // DeEntrustOrderModel_PropertyChanged; SetValue, Reset and setInvestTypeControl
                // temporarily detach it to make bulk assignments without that dispatch.
                DeEntrustOrderModel.PropertyChanged += DeEntrustOrderModel_PropertyChanged;
                // Both cache tables are fetched once and reused; ChangePriceType refreshes the
                // entrust-detail table from the server before each read.
                ysfutureentrustdetailqueryCacheTable = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futureentrustdetailquery;
                ysfutresinfocacheTable = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo;

                // Set after the handler is attached, but ClosedEntrustDirection is not one of the
                // property names the handler reacts to, so no dispatch follows.
                DeEntrustOrderModel.ClosedEntrustDirection = '0';
                RefreshData();
            }
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public void Dispose()
        {
            // Removes this instance from the aggregator so published SubscribeItem messages stop
            // reaching MsgHandle.
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Reset replaces this instance entirely, moving the change handler from the old model to
        /// the new one.
        /// </summary>
        public DeEntrustOrderModel DeEntrustOrderModel
        {
            get { return GetValue(() => DeEntrustOrderModel); }
            set { SetValue(() => DeEntrustOrderModel, value); }
        }
        /// <summary>
        /// 视图种类
        /// </summary>
        public EntrustViewType ViewType
        {
            // Read by confirmEntrustOrder to choose TradeInterfaceType and copied into every
            // InsQueryEntity built by setInsQueryEntity.
            get { return GetValue(() => ViewType); }
            set { SetValue(() => ViewType, value); }
        }

        /// <summary>
        /// Filled by getCostAmount: empty while the position key is incomplete, "0" when no
        /// position rows match, otherwise the computed cost price.
        /// </summary>
        public string OriginalRealCostPriceText
        {
            get { return GetValue(() => OriginalRealCostPriceText); }
            set { SetValue(() => OriginalRealCostPriceText, value); }
        }

        public Visibility FundCombiVisible
        {
            get { return GetValue(() => FundCombiVisible); }
            set { SetValue(() => FundCombiVisible, value); }
        }

        public string CurrentAmountText
        {
            get { return GetValue(() => CurrentAmountText); }
            set { SetValue(() => CurrentAmountText, value); }
        }

        /// <summary>
        /// 成本单价及持仓量提示
        /// </summary>
        public string CostPriceAndCurrentAmountToolTip
        {
            get { return GetValue(() => CostPriceAndCurrentAmountToolTip); }
            set { SetValue(() => CostPriceAndCurrentAmountToolTip, value); }
        }

        public bool HasErrors
        {
            get { return GetValue(() => HasErrors); }
            set { SetValue(() => HasErrors, value); }
        }

        /// <summary>
        /// Set to true when the order command starts, before any validation step runs.
        /// </summary>
        public bool IsStartValidation
        {
            get { return GetValue(() => IsStartValidation); }
            set { SetValue(() => IsStartValidation, value); }
        }

        /// <summary>
        /// keycontrol 控制表
        /// </summary>
        public string ControlName
        {
            get { return GetValue(() => ControlName); }
            set { SetValue(() => ControlName, value); }
        }
        /// <summary>
        /// Queried by market and entrust direction in ChangePriceType to get the price types the
        /// form may offer.
        /// </summary>
        private Iys_futureentrustdetailqueryCacheTable ysfutureentrustdetailqueryCacheTable;//业务代理委托信息（交易所委托明细查询）iys_futureentrustdetailquery
        /// <summary>
        /// Looked up by market and report code in CheckIsForward to read a contract's month.
        /// </summary>
        private Iys_futuresinfoCacheTable ysfutresinfocacheTable;//期货信息 ys_futuresinfo
        /// <summary>
        /// 发送订阅行情相关信息
        /// </summary>
        public SendSubHQEntity SendSubHQEntity;
        /// <summary>
        /// Instruction last loaded by SetValue and compared field by field in checkIsFreeEntrust.
        /// sendInsQueryEntity and Reset replace it with an empty model, so after any contract,
        /// fund, combination, direction or invest-type change the order is treated as
        /// password-free.
        /// </summary>
        private FutureInsModel tempInsModel = new FutureInsModel();
        #region 继承抽象函数
        /// <summary>
        /// Guards against a second submission: set when EntrustOrderCommand starts, cleared on each
        /// early return, by Reset, and by CallServiceFinished on a failure carrying the matching
        /// marker.
        /// </summary>
        private bool disable_EntrustButton;


        /// <summary>
        /// Form对象
        /// </summary>
        public DeEntrustView View { set; get; }
        #endregion
        #region 公共函数

        /// <summary>
        /// 响应合约改变
        /// </summary>
        private void stockChange()
        {
            // Order matters: the quote subscription and direction list are refreshed before
            // PriceType is forced to "0"; with the handler attached, that assignment runs
            // PriceTypeChanged.
            setpankou();
            setEntrustDirection();
            DeEntrustOrderModel.PriceType = "0";

            // Queued on the view's dispatcher, so the unit label reflects SelectedStockCache as it
            // stands when the action runs, not necessarily when it was queued.
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                // StockType 23 gets the unit "点"; every other type gets "元". setEntrustPrice
                // applies the same rule and also handles a null selection.
                View.nudEntrustPrice.LabelUnit = DeEntrustOrderModel.SelectedStockCache.StockType == 23 ? "点" : "元";
            }));
        }

        /// <summary>
        /// 设置委托方向
        /// </summary>
        private void setEntrustDirection()
        {
            // Clearing the checked item forces a fresh direction choice after each contract
            // change; only the four direction codes below are then offered.
            DeEntrustOrderModel.EntrustDirectionCheckItem = null;
            View.cboEntrustDirection.Includes = "32,33,34,35";
        }

        /// <summary>
        /// set盘口数据
        /// </summary>
        private void setpankou()
        {
            //发送订阅行情，行情发送N， 买一 ：--.-- 卖一：--.--  (标题：买/卖)
            //行情取值：T.Menu.Trade.SpotIns.View.NormalEntrustMainView setpankou
            //委托方向为买入或卖出时，显示买卖一，否则显示：买/卖
            SendSubHQEntity.ReportCode = DeEntrustOrderModel.ReportCode;
            SendSubHQEntity.MarketNo = DeEntrustOrderModel.MarketNo;
            // Initial format is overwritten on the next line by one derived from the contract's
            // futures price step.
            string decimalCount = "0.000";

            double futuresInterval = CommonFunc.GetFuturesInterval(DeEntrustOrderModel.MarketNo, DeEntrustOrderModel.ReportCode);
            decimalCount = EquityFunc.SpotStockTypeQuotationFormat(futuresInterval);

            SendSubHQEntity.QuotationFormat = decimalCount;
            SubscribeItem subscribeItem = new SubscribeItem();
            subscribeItem.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
            subscribeItem.TargetHandleIdList = new System.Collections.Generic.List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            // The Tag lets the main view ignore subscriptions sent by other open instances;
            // MsgHandle applies the same Tag test on receipt.
            subscribeItem.Tag = (int)View.Tag;
            subscribeItem.Entity = SendSubHQEntity;
            UcfContext.EventAggregator.Publish(subscribeItem, false, subscribeItem.SrcHandleId, subscribeItem.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// 设置平仓方向显示控件
        /// </summary>
        private void setClosedEntrustDirectionControl()
        {
            // The closed-direction box is shown only for markets 3 or 34 combined with direction
            // 33 or 35. Any other case, including no contract or direction 0, collapses it.
            if (DeEntrustOrderModel.SelectedStockCache == null || DeEntrustOrderModel.EntrustDirection == 0)
            {
                View.cboClosedEntrustDirection.Visibility = Visibility.Collapsed;
            }
            else if ((DeEntrustOrderModel.MarketNo == 3 || DeEntrustOrderModel.MarketNo == 34)
                && (DeEntrustOrderModel.EntrustDirection == 33 || DeEntrustOrderModel.EntrustDirection == 35))
            {
                View.cboClosedEntrustDirection.Visibility = Visibility.Visible;
            }
            else
            {
                View.cboClosedEntrustDirection.Visibility = Visibility.Collapsed;
            }
            // The value is reset to "0" on every call, whatever the visibility, so a previous
            // close choice never carries over to a new direction.
            DeEntrustOrderModel.ClosedEntrustDirectionValue = "0";
        }

        /// <summary>
        /// 投资类型显示控制
        /// </summary>
        private void setInvestTypeControl()
        {
            if (!(DeEntrustOrderModel.SelectedStockCache != null && DeEntrustOrderModel.SelectedStockCache.StockType != 28) ||
                DeEntrustOrderModel.SelectedStockCache.StockType == 23)
            {
                // The list "a,b,c" is offered for StockType 23 and 28 or when no contract is
                // selected. Any other contract gets "a,b".
                View.cboInvestType.Includes = "a,b,c";
            }
            else
            {
                // Only reached when a contract is selected whose StockType is neither 28 nor 23.
                View.cboInvestType.Includes = "a,b";
            }
            // The handler is detached so the default invest type can be written without running
            // the property-change dispatch; it is reattached right after.
            DeEntrustOrderModel.PropertyChanged -= DeEntrustOrderModel_PropertyChanged;
            DeEntrustOrderModel.InvestType = 'a';
            DeEntrustOrderModel.InvestTypeValue = "a";
            DeEntrustOrderModel.PropertyChanged += DeEntrustOrderModel_PropertyChanged;
        }

        /// <summary>
        /// 委托方向改变时需要改变的东西
        /// </summary>
        private void EntrustDirectionChange()
        {
            // Limits are written before the price and amount setup; ChangePriceType reads MarketNo
            // and EntrustDirection, and the amount step depends on the direction's buy or sale
            // unit.
            setFundCombiControl();
            setCombiControl();
            setClosedEntrustDirectionControl();

            ChangePriceType();
            setEntrustPrice();
            setEntrustAmount();

            //委托方向改变时委托按钮颜色改变
            if (DeEntrustOrderModel.EntrustDirection == 32 || DeEntrustOrderModel.EntrustDirection == 35)
            {
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "BuyButtonStyle");
            }
            else if (DeEntrustOrderModel.EntrustDirection == 33 || DeEntrustOrderModel.EntrustDirection == 34)
            {
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "ConfirmButtonStyle");
            }
            else
            {
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "DefaultButton");
            }

        }

        /// <summary>
        /// 改变产品/组合级别控制
        /// 组合不可用：级别为产品
        /// 组合可用：级别为组合
        /// </summary>
        private void setFundCombiControl()
        {
            // Skipped until both a direction and a contract exist; in that case the limit
            // properties keep whatever values they held before.
            if (DeEntrustOrderModel.EntrustDirection != 0 && DeEntrustOrderModel.SelectedStockCache != null)
            {
                DeEntrustOrderModel.FundMarketLimit = DeEntrustOrderModel.SelectedStockCache.MarketNo.ToString();
                DeEntrustOrderModel.CombiMarketLimit = DeEntrustOrderModel.SelectedStockCache.MarketNo.ToString();
                DeEntrustOrderModel.CombiTradePlatFormLimit = DeEntrustOrderModel.TradePlatformId.ToString();
                DeEntrustOrderModel.CombiStockTypeLimit = DeEntrustOrderModel.SelectedStockCache.StockType.ToString();
                DeEntrustOrderModel.CombiEntrustDirectionLimit = DeEntrustOrderModel.EntrustDirection.ToString();
            }
        }
        private void setCombiControl()
        {
            if (DeEntrustOrderModel.EntrustDirection != 0 && DeEntrustOrderModel.SelectedStockCache != null)
            {
                // '\0' marks that no invest type is chosen (the handler writes it when the
                // selection is cleared); the limit is then left unchanged.
                if (DeEntrustOrderModel.InvestType != '\0')
                {
                    DeEntrustOrderModel.FuturesInvestTypeLimit = DeEntrustOrderModel.InvestType.ToString();
                }
            }
        }

        /// <summary>
        /// 修改价格类型
        /// </summary>
        public void ChangePriceType()
        {
            // Refreshes the cached table from the server before reading it, so the offered list
            // reflects current server data.
            ysfutureentrustdetailqueryCacheTable.RefreshFromServer();
            //在界面加载时报错
            //数组超出范围
            //解决办法  if语句大于0
            string priceType = string.Empty;

            // Two filters. When the instruction price type is unlimited or the order is
            // password-free, all rows are kept except L, O, Y and Z for a forward contract.
            // Otherwise L, O, Y, Z, 1, j and k are always dropped.
            if (CommonFunc.CheckInsPriceTypeIsUnLimited(DeEntrustOrderModel.InsPriceType) || checkIsFreeEntrust())
            {
                List<Iys_futureentrustdetailqueryCache> ysfutureentrustdetailqueryCacheList = ysfutureentrustdetailqueryCacheTable.Get1(DeEntrustOrderModel.MarketNo, DeEntrustOrderModel.EntrustDirection);
                foreach (Iys_futureentrustdetailqueryCache iys_futureentrustdetailqueryCache in ysfutureentrustdetailqueryCacheList)
                {
                    // CheckIsForward ignores the row and checks the selected contract, so every
                    // row of one call gets the same answer.
                    if (CheckIsForward(DeEntrustOrderModel.SelectedStockCache))
                    {
                        if (iys_futureentrustdetailqueryCache.PriceType == 'L'
                        || iys_futureentrustdetailqueryCache.PriceType == 'O'
                        || iys_futureentrustdetailqueryCache.PriceType == 'Y'
                        || iys_futureentrustdetailqueryCache.PriceType == 'Z')
                        {
                            continue;
                        }
                    }
                    // Each code is a single char followed by a comma; rows '0', 'K' and '1' yield
                    // "0,K,1,".
                    priceType += Convert.ToString(iys_futureentrustdetailqueryCache.PriceType) + ",";
                }
            }
            else
            {
                List<Iys_futureentrustdetailqueryCache> ysfutureentrustdetailqueryCacheList = ysfutureentrustdetailqueryCacheTable.Get1(DeEntrustOrderModel.MarketNo, DeEntrustOrderModel.EntrustDirection);
                foreach (Iys_futureentrustdetailqueryCache iys_futureentrustdetailqueryCache in ysfutureentrustdetailqueryCacheList)
                {

                    if (iys_futureentrustdetailqueryCache.PriceType == 'L'
                        || iys_futureentrustdetailqueryCache.PriceType == 'O' || iys_futureentrustdetailqueryCache.PriceType == 'Y'
                        || iys_futureentrustdetailqueryCache.PriceType == 'Z' || iys_futureentrustdetailqueryCache.PriceType == '1' || iys_futureentrustdetailqueryCache.PriceType == 'j'
                        || iys_futureentrustdetailqueryCache.PriceType == 'k')
                    {
                        continue;
                    }
                    priceType += Convert.ToString(iys_futureentrustdetailqueryCache.PriceType) + ",";
                }
            }

            // An empty list leaves both the combo's Includes and the current PriceType untouched.
            if (priceType.Length > 0)
            {
                View.cmbPriceType.Includes = priceType.Substring(0, priceType.Length - 1);
                // The leading comma lets the first entry match as well: for "K,0," the test string
                // ",K,0," contains ",0,", so "0" is chosen; for "K,1," it does not, and the first
                // char 'K' is chosen.
                if (("," + priceType).Contains(",0,"))//限价优先
                {
                    DeEntrustOrderModel.PriceType = "0";
                }
                else
                {
                    DeEntrustOrderModel.PriceType = priceType[0].ToString();
                }
            }
        }

        private bool CheckIsForward(Ijc_stockCache cache)
        {
            bool isForward = false;

            // Only market 7 can be forward; any other market, a missing futures row or a null row
            // returns false.
            if (cache.MarketNo == 7)
            {
                Iys_futuresinfoCache ysfutresinfoCache = ysfutresinfocacheTable.GetPK(DeEntrustOrderModel.SelectedStockCache.MarketNo, DeEntrustOrderModel.SelectedStockCache.ReportCode, false);

                if (ysfutresinfoCache != null && !ysfutresinfoCache.IsNull())
                {
                    //获取当前年和后台
                    int currentYear = DateTime.ParseExact(GContext.Get<IAppSession>().BizDate.ZjBizDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).Year;
                    // Both the business date (yyyyMMdd) and the futures Month field (first four
                    // digits year, next two month) are parsed as numbers for the month comparison
                    // below.
                    int currentMonth = DateTime.ParseExact(GContext.Get<IAppSession>().BizDate.ZjBizDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture).Month;
                    int reportYear = Convert.ToInt32(ysfutresinfoCache.Month.ToString().Substring(0, 4));
                    int reportMonth = Convert.ToInt32(ysfutresinfoCache.Month.ToString().Substring(4, 2));
                    if (CheckMonthIsForward(currentMonth, currentYear, reportMonth, reportYear))
                    {
                        isForward = true;
                    }
                }
            }
            return isForward;
        }

        private bool CheckMonthIsForward(int currMonth, int currYear, int reportMonth, int reportYear)
        {
            bool result = false;
            // Same year: forward only when more than one month ahead, so three months later is
            // forward and one month later is not.
            if (reportYear == currYear)
            {
                result = reportMonth - currMonth > 1 ? true : false;
            }
            else if (reportYear - currYear == 1)
            {
                // Next year: the month distance wraps by 12, so from month 12 to month 1 the
                // distance is 1 and not forward, while from month 11 to month 1 it is 2 and
                // forward. A report year earlier than the current one leaves result false.
                result = (reportMonth + 12 - currMonth) == 1 ? false : true;
            }
            else if (reportYear - currYear > 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 价格类型变化
        /// </summary>
        private void priceTypeChange()
        {
            // Uses the same seven codes that ChangePriceType's restrictive branch never offers; in
            // the unlimited or password-free case those codes zero the price and lock the price
            // box.
            if (CommonFunc.CheckInsPriceTypeIsUnLimited(DeEntrustOrderModel.InsPriceType) || checkIsFreeEntrust())
            {
                if (DeEntrustOrderModel.PriceType == "L"
                || DeEntrustOrderModel.PriceType == "O"
                || DeEntrustOrderModel.PriceType == "Y"
                || DeEntrustOrderModel.PriceType == "Z"
                || DeEntrustOrderModel.PriceType == "1"
                || DeEntrustOrderModel.PriceType == "j"
                || DeEntrustOrderModel.PriceType == "k")
                {
                    DeEntrustOrderModel.EntrustPrice = 0;
                    setEntrustPrice(false);
                }
                else
                {
                    // 改变时可输入价与现阶段的价格类型
                    setEntrustPrice(true);
                }
            }
            else
            {
                // 改变时可输入价与现阶段的价格类型
                setEntrustPrice(true);
            }
        }

        private void setEntrustPrice(bool isNeedEnable = false)
        {
            // Even when enabling is requested, an instruction price type of '6' keeps the price
            // box disabled and out of the tab order.
            View.nudEntrustPrice.IsEnabled = isNeedEnable && DeEntrustOrderModel.InsPriceType != '6';
            View.nudEntrustPrice.IsTabStop = isNeedEnable && DeEntrustOrderModel.InsPriceType != '6';
        }

        private bool UpdatePriceInterval()
        {
            // Returns false without touching the view in a designer. The bool result is not read
            // by setEntrustPrice.
            if (FormHelper.IsDesignMode()) return false;
            try
            {
                Ijc_stockCache stockCache = DeEntrustOrderModel.SelectedStockCache;
                if (!FutureCommonService.GetService().CheckStockValidNS(stockCache))
                {
                    // An invalid contract gets a step of 1. An exception gives a step of 0, which
                    // turns off the price snapping in entrustPriceChange and SetValue because both
                    // skip a zero interval.
                    View.nudEntrustPrice.Interval = 1;
                    return false;
                }
                decimal interval = (decimal)CommonFunc.GetFuturesInterval(DeEntrustOrderModel.SelectedStockCache.MarketNo, DeEntrustOrderModel.SelectedStockCache.ReportCode);
                View.nudEntrustPrice.Interval = interval;
                return true;
            }
            catch (Exception)
            {
                View.nudEntrustPrice.Interval = 0;
                return false;
            }
        }

        private void setEntrustPrice()
        {
            // System parameter 100013 selects the step source: "1" takes the contract's futures
            // interval, any other value uses a fixed 0.001.
            Ijc_sysparamvalueCache cache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_sysparamvalue.GetPK(100013, false);
            if (cache.ParamValue == "1")
            {
                UpdatePriceInterval();
            }
            else
            {
                View.nudEntrustPrice.Interval = 0.001m;
            }

            int dNum = 0;
            // Decimal count comes from the step's text after the first two characters: 0.001 gives
            // "001", so 3 decimals and format "N3"; 0.2 gives 1; 1 has no point and gives 0.
            if (View.nudEntrustPrice.Interval.ToString().Contains("."))
            {
                dNum = View.nudEntrustPrice.Interval.ToString().Substring(2).Length;
            }
            View.nudEntrustPrice.StringFormat = "N" + dNum.ToString();
            View.nudEntrustPrice.DecimalCount = dNum;
            View.nudEntrustPrice.LabelUnit = DeEntrustOrderModel.SelectedStockCache != null && DeEntrustOrderModel.SelectedStockCache.StockType == 23 ? "点" : "元";
            // Width scales at 24 per label character, so a one-character unit gets 24.
            View.nudEntrustPrice.LabelUnitContainerWidth = View.nudEntrustPrice.LabelUnit.Length * 24;
        }

        private bool UpdateAmountInterval()
        {
            if (FormHelper.IsDesignMode()) return false;
            try
            {
                Ijc_stockCache stockCache = DeEntrustOrderModel.SelectedStockCache;
                if (!FutureCommonService.GetService().CheckStockValidNS(stockCache))
                {
                    View.nudEntrustAmount.Interval = 1;
                    return false;
                }

                // Amount step is the futures BuyUnit for directions 32 and 35 and SaleUnit for 33
                // and 34; any other direction leaves the previous step.
                Iys_futuresinfoCache info = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(DeEntrustOrderModel.SelectedStockCache.MarketNo, DeEntrustOrderModel.SelectedStockCache.ReportCode, false);
                if (DeEntrustOrderModel.EntrustDirection == 32 || DeEntrustOrderModel.EntrustDirection == 35)
                {
                    View.nudEntrustAmount.Interval = (decimal)info.BuyUnit;
                }
                if (DeEntrustOrderModel.EntrustDirection == 33 || DeEntrustOrderModel.EntrustDirection == 34)
                {
                    View.nudEntrustAmount.Interval = (decimal)info.SaleUnit;
                }
                return true;
            }
            catch (Exception)
            {
                View.nudEntrustAmount.Interval = 0;
                return false;
            }
        }

        private void setEntrustAmount()
        {
            Ijc_sysparamvalueCache cache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_sysparamvalue.GetPK(100013, false);
            // Same system parameter as for the price: "1" takes the per-contract unit, otherwise
            // lots move in steps of 1.
            if (cache.ParamValue == "1")
            {
                UpdateAmountInterval();
            }
            else
            {
                View.nudEntrustAmount.Interval = 1;
            }

            // Decimal count is derived from the step's text as in setEntrustPrice, so an integer
            // unit gives "N0".
            int dNum = 0;
            if (View.nudEntrustAmount.Interval.ToString().Contains("."))
            {
                dNum = View.nudEntrustAmount.Interval.ToString().Substring(2).Length;
            }
            View.nudEntrustAmount.StringFormat = "N" + dNum.ToString();
            View.nudEntrustAmount.DecimalCount = dNum;
            View.nudEntrustAmount.LabelUnit = "手";
            View.nudEntrustAmount.LabelUnitContainerWidth = View.nudEntrustPrice.LabelUnit.Length * 24;

        }
        /// <summary>
        /// 价格类型变更
        /// </summary>
        private void PriceTypeChanged()
        {
            // Guards the early period before a view is attached, when model changes can already
            // arrive.
            if (View == null)
            {
                return;
            }
            // Minimum-deal-amount input appears only for price type "K" outside market 4. Hidden,
            // unlike Collapsed, keeps its layout space.
            if (DeEntrustOrderModel.PriceType == "K" && DeEntrustOrderModel.MarketNo != 4)
            {
                View.nudMinDealAmount.Visibility = Visibility.Visible;
            }
            else
            {
                View.nudMinDealAmount.Visibility = Visibility.Hidden;
            }
            priceTypeChange();
        }

        /// <summary>
        /// 委托价格变更
        /// </summary>
        private void entrustPriceChange()
        {
            // Rounds down to the step. Price 3001.3 with step 0.2 leaves a remainder of 0.1, so it
            // becomes floor(15006.5) × 0.2 = 3001.2. A zero step skips the adjustment.
            if (View.nudEntrustPrice.Interval != 0 && (decimal)DeEntrustOrderModel.EntrustPrice % View.nudEntrustPrice.Interval != 0m)
            {
                DeEntrustOrderModel.EntrustPrice = Math.Floor(DeEntrustOrderModel.EntrustPrice / (double)View.nudEntrustPrice.Interval) * (double)View.nudEntrustPrice.Interval;
            }
        }

        /// <summary>
        /// 委托数量变更
        /// </summary>
        private void entrustAmountChange()
        {

        }

        /// <summary>
        /// 设置交易接口类型
        /// </summary>
        private void confirmEntrustOrder()
        {
            // Maps each view kind to an interface code (4, 12, 30 or 3); any other ViewType leaves
            // TradeInterfaceType as it was.
            switch (ViewType)
            {
                case EntrustViewType.EntrustView:
                    DeEntrustOrderModel.TradeInterfaceType = 4;
                    break;
                case EntrustViewType.EntrustWindow:
                    DeEntrustOrderModel.TradeInterfaceType = 12;
                    break;
                case EntrustViewType.EntrustBatch:
                    DeEntrustOrderModel.TradeInterfaceType = 30;
                    break;
                case EntrustViewType.EntrustQuick:
                    DeEntrustOrderModel.TradeInterfaceType = 3;
                    break;
            }
        }

        #endregion

        #region 处理事件
        /// <summary>
        /// DeEntrustViewModel改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeEntrustViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only checks the sender type; no view-model property currently triggers further work.
            if (!(sender is DeEntrustViewModel))
            {
                return;
            }
        }

        /// <summary>
        /// DeEntrustOrderModel改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeEntrustOrderModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is DeEntrustOrderModel))
            {
                return;
            }

            // Two independent chains: the first reacts to fund or combination selection, the
            // second to the other properties, so one event runs at most one branch from each.
            if (e.PropertyName == "FundIdValue" && !string.IsNullOrWhiteSpace(DeEntrustOrderModel.FundIdValue))
            {
                sendInsQueryEntity();
                setCombiControl();
            }
            else if (e.PropertyName == "CombiIdCheckedItem" && DeEntrustOrderModel.CombiIdCheckedItem != null)
            {
                sendInsQueryEntity();
                getCostAmount();
            }

            // Order matters: stockChange resets direction and price type, sendInsQueryEntity
            // clears the instruction fields and tempInsModel, then invest types, price types and
            // cost are rebuilt for the new contract.
            if (e.PropertyName == "SelectedStockCache" && DeEntrustOrderModel.SelectedStockCache != null)
            {
                stockChange();
                sendInsQueryEntity();
                setInvestTypeControl();
                ChangePriceType();
                getCostAmount();
            }
            else if (e.PropertyName == "EntrustDirection" && DeEntrustOrderModel.EntrustDirection != 0)
            {
                sendInsQueryEntity();
                EntrustDirectionChange();
                getCostAmount();
            }
            else if (e.PropertyName == "PriceType" && !string.IsNullOrWhiteSpace(DeEntrustOrderModel.PriceType))
            {
                // Blank price types are ignored, so clearing the combo does not reset the price
                // box.
                PriceTypeChanged();
            }
            else if (e.PropertyName == "EntrustPrice")
            {
                // Each price change is snapped down to the current step.
                entrustPriceChange();
            }
            else if (e.PropertyName == "EntrustAmount")
            {
                entrustAmountChange();
            }
            else if (e.PropertyName == "InvestTypeCheckedItem")
            {
                if (DeEntrustOrderModel.InvestTypeCheckedItem != null)
                {
                    // The selected dictionary item's SubDicNo becomes the single-char invest type
                    // used by limits, queries and cost lookup.
                    DeEntrustOrderModel.InvestType = Convert.ToChar(DeEntrustOrderModel.InvestTypeCheckedItem.SubDicNo);
                    setCombiControl();
                    sendInsQueryEntity();
                }
                else
                {
                    DeEntrustOrderModel.InvestType = '\0';
                }
                // Runs whether the selection was set or cleared; a cleared type ('\0') makes
                // getCostAmount blank the cost texts.
                getCostAmount();
            }
            else if (e.PropertyName == "ClosedEntrustDirectionCheckedItem")
            {
                if (DeEntrustOrderModel.ClosedEntrustDirectionCheckedItem != null)
                {
                    // A cleared selection stores '\0'; confirmMessageGet reads this value when the
                    // closed-direction box is visible.
                    DeEntrustOrderModel.ClosedEntrustDirection = Convert.ToChar(DeEntrustOrderModel.ClosedEntrustDirectionCheckedItem.SubDicNo);
                }
                else
                {
                    DeEntrustOrderModel.ClosedEntrustDirection = '\0';
                }
            }
        }
        #endregion
        #region 处理消息
        /// <summary>
        /// 消息处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(SubscribeItem value, string srcHandleID = null)
        {
            // Drops messages already consumed (Flag false) and those tagged for a different view
            // instance.
            if (!value.Flag || value.Tag != (int)View.Tag)
            {
                return;
            }
            // 1.收到选中报价信息后
            if (value.SrcHandleId == "T.Menu.Trade.SpotIns.ViewModel.InsListViewModel" && value.Entity is FutureInsModel)
            {
                // Clearing Flag marks the item as consumed, so this handler's own first check
                // skips it on any later delivery.
                value.Flag = false;
                // The loading mask is shown only for a non-empty report code with a nonzero
                // direction.
                if ((value.Entity as FutureInsModel).ReportCode != "" && (value.Entity as FutureInsModel).EntrustDirection != 0)
                {
                    GContext.OutTime("DeEntrustOrderModel old=" + DeEntrustOrderModel.ReportCode
                        + ";new=" + (value.Entity as FutureInsModel).ReportCode.ToString());
                    base.LoadingMask(true);
                }
            }
        }
        #endregion

        #region 成交查询
        /// <summary>
        /// 发送查询成交
        /// </summary>
        private void sendInsQueryEntity()
        {
            if (View == null) return;
            // Clearing the instruction ids and price type detaches the form from any loaded
            // instruction; together with the new tempInsModel below, checkIsFreeEntrust then
            // reports password-free.
            DeEntrustOrderModel.InsId = 0;
            DeEntrustOrderModel.InsModifyIndex = 0;
            DeEntrustOrderModel.InsStockID = 0;
            DeEntrustOrderModel.InsPriceType = '\0';
            DeEntrustOrderModel.InsPrice = 0;
            // Re-enables the price box, unless the price type is '6' (just cleared to '\0' here,
            // so the box is enabled).
            setEntrustPrice(true);
            tempInsModel = new FutureInsModel();
            SubscribeItem subscribeItem = new SubscribeItem();
            subscribeItem.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
            subscribeItem.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.ViewModel.InsListViewModel" };
            subscribeItem.Entity = setInsQueryEntity();
            subscribeItem.Tag = (int)View.Tag;
            // The instruction-list view model receives the query built from the current model; the
            // same query then goes to the main view.
            UcfContext.EventAggregator.Publish(subscribeItem, false, subscribeItem.SrcHandleId, subscribeItem.TargetHandleIdList.ToArray());
            sendStockHolderList();
        }

        /// <summary>
        /// 已委托但尚未成交的数据
        /// </summary>
        private void sendStockHolderList()
        {
            // Sent only once market, fund and combination are all nonzero.
            if (DeEntrustOrderModel.MarketNo != 0 && DeEntrustOrderModel.FundId != 0 && DeEntrustOrderModel.CombiId != 0)
            {
                SubscribeItem item = new SubscribeItem();
                item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
                item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
                item.Tag = (int)View.Tag;
                item.Entity = setInsQueryEntity();
                UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
            }
        }

        private InsQueryEntity setInsQueryEntity()
        {
            InsQueryEntity entity = new InsQueryEntity();
            entity.MarketNo = DeEntrustOrderModel.MarketNo;
            entity.ReportCode = DeEntrustOrderModel.ReportCode;
            entity.EntrustDirection = DeEntrustOrderModel.EntrustDirection;
            entity.FundId = DeEntrustOrderModel.FundId;
            entity.CombiId = DeEntrustOrderModel.CombiId;
            // A missing invest type defaults to 'a' here. getCostAmount does not default, and
            // skips the lookup instead.
            entity.InvestType = DeEntrustOrderModel.InvestType == '\0' ? 'a' : DeEntrustOrderModel.InvestType;
            // Position type is derived from direction and stock type; getCostAmount uses the same
            // call to filter position rows.
            entity.PositionType = FutureCommonService.GetService().GetPositionType(DeEntrustOrderModel.EntrustDirection, DeEntrustOrderModel.StockType);
            entity.ViewType = ViewType;
            entity.SourceSysNo = "0";
            return entity;
        }
        #endregion 成交查询
        /// <summary>
        /// 发送高亮被重置消息
        /// </summary>
        private void sendResetHighLight()
        {
            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)View.Tag;
            // The main view receives a plain string entity as the reset-highlight signal; Reset
            // sends a different string for a full reset.
            item.Entity = "重置高亮";
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
        }

        #region 委托验证
        /// <summary>
        /// 检查是否满足委托
        /// </summary>
        /// <returns></returns>
        private string checkEntrustOrder()
        {
            #region 元素验证
            return "";
            #endregion 元素验证
        }

        /// <summary>
        /// 判断委托价格是否越界
        /// </summary>
        /// <returns></returns>
        private bool priceValidate()
        {
            double entrustPrice = DeEntrustOrderModel.EntrustPrice;
            // The snapshot is fetched before the empty-code check below, so the service is called
            // even without a contract.
            IQuotationCache cache = GContext.Get<IQuotationService>().GetSnapShot(DeEntrustOrderModel.ReportCode, DeEntrustOrderModel.MarketNo
                                                                                    , true, ProxyQuotationType.Fund, true);

            //行情为无效行情时，表示行情价格未取到
            if (!cache.Valid)
            {
                // Each early true lets the order through unchecked: invalid quote, empty code, a
                // zero limit price, or a disabled price box.
                return true;
            }
            double uplimitedPrice = cache.UplimitedPrice;
            double downlimitedPrice = cache.DownlimitedPrice;
            if (string.IsNullOrEmpty(DeEntrustOrderModel.ReportCode))
            {
                return true;
            }
            if (NumberHelper.DoubleEqualZero(uplimitedPrice) || NumberHelper.DoubleEqualZero(downlimitedPrice))
            {
                return true; //如果上下限其中一个价格为0，不判断是否越界 LM-148737
            }
            if (View.nudEntrustPrice.IsEnabled == false)
            {
                return true;
            }
            bool ret = true;
            // Outside the limits the user decides. With limits 90 and 110, a price of 115 asks the
            // confirmation with 115 and 110; answering No returns false and stops the order.
            if (entrustPrice > uplimitedPrice)
            {
                ret = TMessageBox.ShowConfirmYesNo(string.Format(LanguageDe.M5210018, entrustPrice, uplimitedPrice)) == MessageBoxResult.Yes;
            }
            else if (entrustPrice < downlimitedPrice)
            {
                ret = TMessageBox.ShowConfirmYesNo(string.Format(LanguageDe.M5210019, entrustPrice, downlimitedPrice)) == MessageBoxResult.Yes;
            }
            return ret;
        }

        /// <summary>
        /// 判断委托价格是否符合委托价格单位,委托价格是最小变动价位或精确单位的偶数倍
        /// </summary>
        /// <returns></returns>
        public bool priceIntervalCheck()
        {
            // The second test accepts floating-point remainders just below the step: 0.3 % 0.1 in
            // double gives about 0.09999999999999998, which minus 0.1 is about zero, so 0.3 counts
            // as a multiple.
            return NumberHelper.DoubleEqualZero(DeEntrustOrderModel.EntrustPrice % (double)View.nudEntrustPrice.Interval)
                   || NumberHelper.DoubleEqualZero(DeEntrustOrderModel.EntrustPrice % (double)View.nudEntrustPrice.Interval - (double)View.nudEntrustPrice.Interval);
        }

        /// <summary>
        /// 从界面的元素获取要确认信息
        /// </summary>
        /// <returns></returns>
        private string confirmMessageGet()
        {
            // Builds the confirmation text line by line from cache lookups by fund, combination or
            // asset, contract, direction and dictionary 610405, each ending in a newline.
            StringBuilder outStore = new StringBuilder();
            outStore.AppendFormat("产品名称：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_fund.GetPK(DeEntrustOrderModel.FundId, false).FundName, Environment.NewLine);
            // The operator's combination setting decides whether the second line names the
            // combination or the asset unit.
            if (GContext.Get<IAppSession>().OperatorInfo.CombiEnable)
            {
                outStore.AppendFormat("组合名称：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_combi.GetPK(DeEntrustOrderModel.CombiId, false).CombiName, Environment.NewLine);
            }
            else
            {
                outStore.AppendFormat("单元名称：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_asset.GetPK(DeEntrustOrderModel.AssetId, false).AssetName, Environment.NewLine);
            }
            outStore.AppendFormat("合约代码：{0}{1}", DeEntrustOrderModel.ReportCode, Environment.NewLine);
            outStore.AppendFormat("合约名称：{0}{1}", GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(DeEntrustOrderModel.MarketNo, DeEntrustOrderModel.ReportCode, false).StockName, Environment.NewLine);
            outStore.AppendFormat("委托方向：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_entrustdirectiondefine.GetPK(DeEntrustOrderModel.EntrustDirection, false).EntrustDirectionName, Environment.NewLine);
            // The closed direction is listed only when its combo box is currently visible,
            // matching setClosedEntrustDirectionControl's rule.
            if (View.cboClosedEntrustDirection.Visibility == Visibility.Visible)
            {
                outStore.AppendFormat("平仓方向：{0}{1}", GContext.Get<AMF.Cache.IClientCacheReader>().Dictionary.GetPK(610405, DeEntrustOrderModel.ClosedEntrustDirection.ToString(), false).SubDicName, Environment.NewLine);
            }
            outStore.AppendFormat("委托价格：{0}{1}", DeEntrustOrderModel.EntrustPrice.ToString() + " " + View.nudEntrustPrice.LabelUnit, Environment.NewLine);
            outStore.AppendFormat("委托手数：{0}{1}", DeEntrustOrderModel.EntrustAmount.ToString() + " 手", Environment.NewLine);
            return outStore.ToString();
        }

        /// <summary>
        /// 免密委托验证
        /// </summary>
        /// <returns></returns>
        private bool checkIsFreeEntrust()
        {
            // Returns false only when all six key fields equal the loaded instruction; any
            // difference, or an instruction reset to an empty model, counts as password-free.
            if (tempInsModel != null
              && tempInsModel.ReportCode == DeEntrustOrderModel.ReportCode
              && tempInsModel.MarketNo == DeEntrustOrderModel.MarketNo
              && tempInsModel.FundId == DeEntrustOrderModel.FundId
              && tempInsModel.CombiId == DeEntrustOrderModel.CombiId
              && tempInsModel.EntrustDirection == DeEntrustOrderModel.EntrustDirection
              && tempInsModel.InvestType == DeEntrustOrderModel.InvestType)
            {
                return false;
            }
            return true;
        }
        #endregion 验证
        #region 命令
        /// <summary>
        /// 委托
        /// </summary>
        public ICommand EntrustOrderCommand
        {
            get
            {
                // Each read of the property creates a new RelayCommand; the shared guard field,
                // not the command instance, blocks repeat submissions.
                return new RelayCommand(() =>
                {
                    // A second click while a submission is in flight is only logged.
                    if (disable_EntrustButton)
                    {
                        GContext.OutTime("交易所委托-指令执行，DeEntrustViewModel-EntrustOrderCommand：disable_EntrustButton=true");
                        return;
                    }
                    else
                    {
                        disable_EntrustButton = true;
                    }

                    IsStartValidation = true;
                    // Refreshes the operator's password-free flag before checkIsFreeEntrust and the
                    // jc_operator check read it.
                    GContext.Get<IDataService>().TraderInfo.UpdateFreeEntrustFlag();
                    if (checkIsFreeEntrust())//免密委托
                    {
                        // Password-free orders pass three gates in order: the fund/combination
                        // selector must be visible, company parameter 100034 must be on, and the
                        // operator's FreeEntrustFlag must be '1'.
                        if (FundCombiVisible == Visibility.Collapsed)
                        {
                            TMessageBox.ShowTips(LanguageDePub.M5720087);//"免密委托不允许组合不显示的情况下进行委托操作" 
                            disable_EntrustButton = false;
                            return;
                        }
                        if (!PubSysParamHelper.Company_Param_100034)
                        {
                            TMessageBox.ShowTips(LanguageDePub.M5740062);//"免密委托功能未开启" 
                            disable_EntrustButton = false;
                            return;
                        }
                        if (GContext.Get<AMF.Cache.IClientCacheReader>().jc_operator.GetPK(GContext.Get<IAppSession>().OperatorNo, false).FreeEntrustFlag != '1')
                        {
                            TMessageBox.ShowTips(LanguageDePub.M5740061);//"您未开通免密委托权限" 
                            disable_EntrustButton = false;
                            return;
                        }
                        //免密委托时直接导入后台获取
                        DeEntrustOrderModel.InsId = 0;
                        // Zeroed ids mark the order as carrying no instruction.
                        DeEntrustOrderModel.InsModifyIndex = 0;
                        DeEntrustOrderModel.InsStockID = 0;
                    }
                    // Price-limit check runs before the interface type is set and before the
                    // summary dialog, so a declined limit warning never shows the summary.
                    if (!priceValidate())
                    {
                        disable_EntrustButton = false;
                        return;
                    }

                    confirmEntrustOrder();

                    // The summary confirmation opens with No focused; the two config keys are the
                    // parts of the literal split at '|'.
                    if (TMessageBox.ShowConfirmYesNo(confirmMessageGet(), FocusedBoxButton.No, "300020|33350021".Split('|')[0], "300020|33350021".Split('|')[1]) != MessageBoxResult.Yes)
                    {
                        disable_EntrustButton = false;
                        return;
                    }
                    // Submits a one-item list holding the live model; the service reports back
                    // through CallServiceFinished, which clears or resets the guard.
                    List<DeEntrustOrderModel> list = new List<DeEntrustOrderModel>();
                    list.Add(DeEntrustOrderModel);
                    if (list.Count > 0)
                    {
                        AsyncManagerBase.BeginInvoke((Action<AsyncContext, object>)DerivativeService.GetInstance().Order,
                                               new CallServiceParamCustom(list, '1', this));
                    }
                });
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public ICommand ReSetCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Resets the form and then tells the main view to reset its highlight.
                    Reset();
                    //重置时同时发送高亮重置消息
                    sendResetHighLight();
                });
            }
        }

        #endregion 命令
        #region 基类方法
        /// <summary>
        /// 委托完成后触发
        /// </summary>
        /// <param name="obj"></param>
        public override void CallServiceFinished(bool successFlag, object obj)
        {
            // Success resets the whole form, which also clears the submission guard. A failure
            // unlocks the order button only when the result object matches the guard's marker
            // string; otherwise the guard stays set.
            if (successFlag)
            {
                // 输入框重要;当委托成功后可以将委托价清空;
                Reset();
            }
            else
            {
                if (obj == "disable_EntrustButton")
                {
                    disable_EntrustButton = false;
                }
            }
        }
        #endregion
        #region 公共数据

        public void SetValue(FutureInsModel insModel, bool isDoubleClick)
        {
            // The instruction kept here is what checkIsFreeEntrust compares against. While the
            // model's contract, market, fund, combination, direction and invest type all equal
            // this instruction, the order counts as instruction-based rather than password-free.
            tempInsModel = insModel;
            // A double click locks fund, combination, contract, invest type and direction to the
            // instruction; a single click leaves them editable.
            if (isDoubleClick)
            {
                View.cboFund.IsEnabled = false;
                View.cboCombi.IsEnabled = false;
                View.cboStock.IsEnabled = false;
                View.cboInvestType.IsEnabled = false;
                View.cboEntrustDirection.IsEnabled = false;
            }
            else
            {
                View.cboFund.IsEnabled = true;
                View.cboCombi.IsEnabled = true;
                View.cboStock.IsEnabled = true;
                View.cboInvestType.IsEnabled = true;
                View.cboEntrustDirection.IsEnabled = true;
            }

            // Both handlers are detached for the bulk copy below. With the model handler attached,
            // changing the fund, contract or direction would run sendInsQueryEntity, which
            // replaces tempInsModel and would drop the instruction just stored.
            DeEntrustOrderModel.PropertyChanged -= DeEntrustOrderModel_PropertyChanged;
            PropertyChanged -= DeEntrustViewModel_PropertyChanged;
            // The contract is looked up and stockChange runs only when code or market differ;
            // stockChange's PriceType reset does not run PriceTypeChanged while detached.
            if (tempInsModel.ReportCode != DeEntrustOrderModel.ReportCode
                || tempInsModel.MarketNo != DeEntrustOrderModel.MarketNo)
            {
                DeEntrustOrderModel.SelectedStockCache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(tempInsModel.ReportCode, tempInsModel.MarketNo, false);
                stockChange();
            }
            DeEntrustOrderModel.FundIdValue = tempInsModel.FundId.ToString();
            DeEntrustOrderModel.CombiIdValue = tempInsModel.CombiId.ToString();
            DeEntrustOrderModel.InsPriceType = tempInsModel.InsPriceType;
            DeEntrustOrderModel.EntrustDirectionValue = tempInsModel.EntrustDirection;
            DeEntrustOrderModel.InvestTypeValue = tempInsModel.InvestType.ToString();
            DeEntrustOrderModel.InvestType = tempInsModel.InvestType;
            DeEntrustOrderModel.InsPrice = tempInsModel.InsPrice;

            // Direction-dependent setup is called by hand because the handler that normally
            // triggers it is detached.
            EntrustDirectionChange();
            DeEntrustOrderModel.PropertyChanged += DeEntrustOrderModel_PropertyChanged;
            PropertyChanged += DeEntrustViewModel_PropertyChanged;

            // 处理价格类型问题
            IQuotationCache snapshotCache = GContext.Get<IQuotationService>().GetSnapShot(DeEntrustOrderModel.ReportCode, DeEntrustOrderModel.MarketNo, true, ProxyQuotationType.Fund, true);
            // Price type '6' takes the instruction price as is; any other type asks
            // EquityFunc.GetBestPrice with the quote snapshot, direction and instruction price.
            if (DeEntrustOrderModel.InsPriceType == '6')
            {
                DeEntrustOrderModel.EntrustPrice = tempInsModel.InsPrice;
            }
            else
            {
                DeEntrustOrderModel.EntrustPrice = EquityFunc.GetBestPrice(snapshotCache, -1, 1, DeEntrustOrderModel.EntrustDirection, tempInsModel.InsPrice);
            }
            // The box stays locked for '6' because setEntrustPrice checks the instruction price
            // type.
            setEntrustPrice(true);
            // 处理价格与间价的问题，如果不是间价的倍数对价格进行调整
            if (View.nudEntrustPrice.Interval != 0 && (decimal)DeEntrustOrderModel.EntrustPrice % View.nudEntrustPrice.Interval != 0m)
            {
                DeEntrustOrderModel.EntrustPrice = Math.Floor(DeEntrustOrderModel.EntrustPrice / (double)View.nudEntrustPrice.Interval) * (double)View.nudEntrustPrice.Interval;
            }
            // Price-type enablement is reapplied because the PriceType change during stockChange
            // ran with the handler detached.
            priceTypeChange();
            // A user option (value "1") decides whether the lot field is prefilled with the
            // instruction's remaining amount.
            bool entrustAmountIsSelected = GContext.Get<IUserConfig>().GetOpConfig(CommonFunc.GetColEx("300020|33350003", 0, '|'), CommonFunc.GetColEx("300020|33350003", 1, '|'), -1) == "1";
            if (entrustAmountIsSelected) { DeEntrustOrderModel.EntrustAmount = tempInsModel.UnEntrustAmount; }
            // 此变量用于成交数量的存储
            DeEntrustOrderModel.InsId = tempInsModel.InsId;
            //用于方向按钮的查询；
            DeEntrustOrderModel.InsModifyIndex = tempInsModel.InsModifyIndex;
            //用于修改委托时传给柜台区分
            DeEntrustOrderModel.InsStockID = tempInsModel.InsStockId;
            DeEntrustOrderModel.TradeOperator = tempInsModel.TradeOperator;
            DeEntrustOrderModel.DirectOperator = tempInsModel.DirectOperator;
            //发送已委托消息
            sendStockHolderList();
            getCostAmount();
            View.nudEntrustPrice.Focus();
            // Hidden after the price-type handling above, which can show it for price type "K".
            View.nudMinDealAmount.Visibility = Visibility.Hidden;
        }

        private void getCostAmount()
        {
            // Cost figures need combination, invest type, market, code and direction; if any is
            // missing, both texts become empty rather than "0".
            if (!NumberHelper.DoubleEqualZero(DeEntrustOrderModel.CombiId) && DeEntrustOrderModel.InvestType != '\0'
                && !NumberHelper.DoubleEqualZero(DeEntrustOrderModel.MarketNo) && !string.IsNullOrEmpty(DeEntrustOrderModel.ReportCode) && !NumberHelper.DoubleEqualZero(DeEntrustOrderModel.EntrustDirection))
            {
                // Position rows are matched on combination, invest type, market, code and the
                // position type derived from direction and stock type, then summed.
                List<Iys_ftrunitstockCache> ftrunitstockCaches =
                    GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_ftrunitstock.FindAll(x => x.CombiId == DeEntrustOrderModel.CombiId
                        && x.InvestType == DeEntrustOrderModel.InvestType
                        && x.MarketNo == DeEntrustOrderModel.MarketNo
                        && x.ReportCode == DeEntrustOrderModel.ReportCode
                        && x.PositionType == FutureCommonService.GetService().GetPositionType(DeEntrustOrderModel.EntrustDirection, DeEntrustOrderModel.StockType));
                if (ftrunitstockCaches != null && ftrunitstockCaches.Count > 0)
                {
                    double currentCost = ftrunitstockCaches.Sum(x => x.CurrentCost);
                    double currentAmount = ftrunitstockCaches.Sum(x => x.CurrentAmount);
                    Iys_futuresinfoCache Ys_Futuresinfo = FutureCommonService.GetService().GetFutureInfo(DeEntrustOrderModel.ReportCode, DeEntrustOrderModel.MarketNo);
                    // The summed lot amount is scaled by the contract multiplier before the
                    // cost-price calculation; for example 5 lots with multiple 10 pass 50 together
                    // with the summed cost.
                    OriginalRealCostPriceText = PositionCalculate.GetcostPrice(currentAmount * Ys_Futuresinfo.Multiple, currentCost).ToString();
                    CurrentAmountText = NumberHelper.DisplayMoney(currentAmount, 0);
                }
                else
                {
                    OriginalRealCostPriceText = "0";
                    CurrentAmountText = "0";
                }
            }
            else
            {
                OriginalRealCostPriceText = "";
                CurrentAmountText = "";
            }
            // The tooltip joins both texts, so it shows empty values when the key is incomplete.
            CostPriceAndCurrentAmountToolTip = "成本单价:" + OriginalRealCostPriceText + "库存量:" + CurrentAmountText;
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // "-1" narrows the direction list until a contract is chosen again;
            // setEntrustDirection then restores the four direction codes.
            View.cboEntrustDirection.Includes = "-1";
            OriginalRealCostPriceText = "";
            CurrentAmountText = "";
            CostPriceAndCurrentAmountToolTip = "";
            // The handler moves from the old model to the new one, so edits on the discarded
            // instance no longer drive this view model.
            DeEntrustOrderModel.PropertyChanged -= DeEntrustOrderModel_PropertyChanged;
            DeEntrustOrderModel = new DeEntrustOrderModel();
            DeEntrustOrderModel.PropertyChanged += DeEntrustOrderModel_PropertyChanged;
            // Set after reattaching, but the handler has no branch for this property name, so
            // nothing further runs.
            DeEntrustOrderModel.ClosedEntrustDirectionValue = "0";
            tempInsModel = new FutureInsModel();
            View.cboFund.IsEnabled = true;
            View.cboCombi.IsEnabled = true;
            View.cboStock.IsEnabled = true;
            View.cboEntrustDirection.IsEnabled = true;
            View.cboInvestType.IsEnabled = true;
            View.nudEntrustPrice.IsEnabled = true;
            View.cboClosedEntrustDirection.Visibility = Visibility.Collapsed;
            // Clearing the guard here is what lets a successful order unlock the button through
            // CallServiceFinished.
            disable_EntrustButton = false;

            InitSetFocus();

            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)View.Tag;
            // The main view receives a plain "重置" string as the reset signal.
            item.Entity = "重置";
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
            // The quote entity is replaced last; setpankou fills the new instance on the next
            // contract change.
            SendSubHQEntity = new SendSubHQEntity();
        }

        /// <summary>
        /// 设置光标聚焦
        /// </summary>
        public void InitSetFocus()
        {
            // Focus goes to the first control in this order that is both visible and enabled:
            // contract, direction, closed direction, invest type, fund, price type. If none
            // qualifies, focus stays where it is; each focus call is queued to the UI thread.
            if (View.cboStock.Visibility == Visibility.Visible && View.cboStock.IsEnabled)
            {
                //如果合约输入框可用，把光标定位到输入框内
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboStock.SetFocus()));
            }
            else if (View.cboEntrustDirection.Visibility == Visibility.Visible && View.cboEntrustDirection.IsEnabled)
            {
                //如果方向可用，把光标定位到输入框内
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboEntrustDirection.Focus()));
            }
            else if (View.cboClosedEntrustDirection.Visibility == Visibility.Visible && View.cboClosedEntrustDirection.IsEnabled)
            {
                //如果方向可用，把光标定位到输入框内
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboClosedEntrustDirection.Focus()));
            }
            else if (View.cboInvestType.Visibility == Visibility.Visible && View.cboInvestType.IsEnabled)
            {
                //如果投机套保可用，把光标定位到输入框内
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboInvestType.Focus()));
            }
            else if (View.cboFund.Visibility == Visibility.Visible && View.cboFund.IsEnabled)
            {
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboFund.Focus()));
            }
            else if (View.cmbPriceType.Visibility == Visibility.Visible && View.cmbPriceType.IsEnabled)
            {
                base.AsyncManagerBase.BeginInvokeUI(new Action(() => View.cmbPriceType.Focus()));
            }
        }
        #endregion
    }
}
