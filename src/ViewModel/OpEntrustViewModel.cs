/*
 * Drives a WPF order-entry form that turns a chosen instruction on an option contract into an
 * order. Init copies the instruction into OpEntrustOrderModel, and the model's PropertyChanged
 * handler then carries each field change into the fields that depend on it. EntrustOrderCommand
 * checks, confirms and sends the order through OpService. Changes of contract, direction, fund or
 * combination reload stockholders, seats, price tick, amount step, margin and balance, and publish
 * SubscribeItem messages through UcfContext.EventAggregator, tagged with the view's Tag. Shared
 * state lives in the current order model, tempInsModel and SendSubHQEntity; Reset replaces all
 * three and clears the order-button guard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AMF.BaseControl;
using AMF.Cache.Basic;
using AMF.Cache.EquityCache;
using AMF.Common;
using AMF.GlobalContext;
using AMF.QuotationService;
using AMF.SyncService;
using HSUCF.WPF.Core;
using O.EquityCommon;
using O.Menu.MenuCommon;
using T.EquityCommon;
using T.EquityCommon.Entity;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.View;
using T.Common.LanguageDePub.Properties;
using T.Menu.Trade.FutureIns.Service;

namespace T.Menu.Trade.FutureIns.ViewModel
{
    /// <summary>
    /// View model behind OpEntrustView. It derives from AsyncViewModelBase, so the order service
    /// reports back through CallServiceFinished, and it declares IHandle&lt;SubscribeItem&gt;
    /// through MsgHandle.
    /// </summary>
    public class OpEntrustViewModel :
        AMF.BizControl.AsyncViewModelBase,
        IHandle<SubscribeItem>
    {
        /// <summary>
        /// Re-entry guard for EntrustOrderCommand. It is set before the checks and cleared on each
        /// branch that stops. While an order is in flight it stays set until CallServiceFinished
        /// handles the result; on success Reset clears it.
        /// </summary>
        private bool disable_EntrustButton = false;
        /// <summary>
        /// Holds whether the user config value read in Init equals "1". When true, Init pre-fills
        /// the amount and balance from the instruction's unentrusted values.
        /// </summary>
        private bool OpConfig_300020_33350003 = false;

        /// <summary>
        /// Instruction being filled, kept from Init until Reset sets it to null. Methods that read
        /// it test for null first, because after a reset the form runs with no instruction.
        /// </summary>
        private FutureInsModel tempInsModel;
        /// <summary>
        /// Quote-panel payload. SetPankouInfo updates and republishes this same instance on each
        /// change, and Reset replaces it with a new one.
        /// </summary>
        public SendSubHQEntity SendSubHQEntity;

        /// <summary>
        /// Builds an empty order model and stockholder list. Outside the designer it reads the
        /// personal setting "FundCombiVis" to show or collapse the fund and combination controls,
        /// and attaches both PropertyChanged handlers; Init detaches and reattaches them around its
        /// own setup.
        /// </summary>
        public OpEntrustViewModel()
        {
            this.OpEntrustOrderModel = new OpEntrustOrderModel();
            this.StockHolderDataSource = new ObservableCollection<ComboxItem>();
            this.SendSubHQEntity = new SendSubHQEntity();

            if (!AMF.Common.FormHelper.IsDesignMode())
            {
                this.FundCombiVisible = CommonFunc.GetPersonParams("T.Menu.Trade.SpotIns", "FundCombiVis") ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                this.PropertyChanged += OpEntrustViewModel_PropertyChanged;

                this.OpEntrustOrderModel.PropertyChanged += OpEntrustOrderModel_PropertyChanged;
                UcfContext.EventAggregator.Unsubscribe(this);
            }
        }
        /// <summary>
        /// Removes this instance from the event aggregator.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }


        #region 初始化

        /// <summary>
        /// Loads an instruction into the form. Both handlers are detached while contract,
        /// direction, fund and combination are written, so their chains don't run on a half-filled
        /// model; StockChange and EntrustDirectionChange are called by hand instead.
        /// EntrustDirectionChange zeroes price, amount and balance, so the instruction's price and
        /// amounts must be written after it, as below. When isDoubleClick is true, the contract,
        /// fund, combination and direction boxes are locked.
        /// </summary>
        public void Init(FutureInsModel entrustParam, bool isDoubleClick)
        {
            this.SetControlInfo(isDoubleClick);

            //找个变量，把要下单的指令勾兑的值记着
            this.tempInsModel = entrustParam;

            this.OpEntrustOrderModel.PropertyChanged -= this.OpEntrustOrderModel_PropertyChanged;
            this.PropertyChanged -= this.OpEntrustViewModel_PropertyChanged;

            // The contract record is read from the stock cache by the instruction's report code
            // and market. StartValidation then checks the combo box's new value.
            this.OpEntrustOrderModel.SelectedStockCache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(this.tempInsModel.ReportCode, this.tempInsModel.MarketNo);
            this.View.cboStock.StartValidation();

            this.StockChange();

            this.OpEntrustOrderModel.EntrustDirectionValue = this.tempInsModel.EntrustDirection;
            this.EntrustDirectionChange();

            // These are written while the handlers are detached, so no query or stockholder reload
            // fires from them; the stockholder lookup and query run explicitly once the handlers
            // are back.
            this.OpEntrustOrderModel.FundIdValue = this.tempInsModel.FundId.ToString();
            this.OpEntrustOrderModel.CombiIdValue = this.tempInsModel.CombiId.ToString();

            this.OpEntrustOrderModel.PropertyChanged += OpEntrustOrderModel_PropertyChanged;
            this.PropertyChanged += this.OpEntrustViewModel_PropertyChanged;

            // The handlers are attached again before this line. Selecting the default stockholder
            // therefore fills StockholderId, TradeSeat and BindSeat, and the quote panel is then
            // sent with a complete contract, direction, fund and combination.
            this.getStockHolderData();
            this.sendStockHolderList();
            this.SetPankouInfo();


            // Directions that pass CheckEdIsBD carry no price. Otherwise the instruction price is
            // rounded through the quotation format for the tick that SetPriceInterval set during
            // EntrustDirectionChange. Setting EntrustPrice now runs the handler's price branch,
            // which recomputes the balance.
            if (!this.tempInsModel.EntrustDirection.CheckEdIsBD())
            {
                this.OpEntrustOrderModel.EntrustPrice = this.tempInsModel.InsPrice.ToString(EquityFunc.SpotStockTypeQuotationFormat(this.View.nudEntrustPrice.Interval.ToString())).ToDouble();
                this.View.nudEntrustPrice.StartValidation();
            }

            // The two parts that GetColEx takes from "300020|33350003" are passed to GetOpConfig
            // with -1 as the third argument. Only the result "1" sets the flag.
            OpConfig_300020_33350003 = (GContext.Get<IUserConfig>().GetOpConfig(CommonFunc.GetColEx("300020|33350003", 0), CommonFunc.GetColEx("300020|33350003", 1), -1).Equals("1"));
            if (OpConfig_300020_33350003)
            {
                // The balance is written before the amount. The amount change then runs
                // SetBalance, which recomputes the balance from amount, contract unit and price.
                // At this point the amount equals UnEntrustAmount, so entrustAmountChange raises
                // no over-limit prompt.
                this.OpEntrustOrderModel.EntrustBalance = this.tempInsModel.UnEntrustBalance;
                this.OpEntrustOrderModel.EntrustAmount = this.tempInsModel.UnEntrustAmount;
                this.View.nudEntrustAmount.StartValidation();
            }

            // EntrustOrderCommand later uses these instruction keys to fetch the instruction stock
            // record and compare it with the form before sending.
            this.OpEntrustOrderModel.InsId = this.tempInsModel.InsId;
            this.OpEntrustOrderModel.InsModifyIndex = this.tempInsModel.InsModifyIndex;
            this.OpEntrustOrderModel.InsStockID = this.tempInsModel.InsStockId;
            this.OpEntrustOrderModel.InvestType = this.tempInsModel.InvestType;  // 投资类型取指令投资类型的值

            this.OpEntrustOrderModel.TradeOperator = this.tempInsModel.TradeOperator;
            this.OpEntrustOrderModel.DirectOperator = this.tempInsModel.DirectOperator;

            // Focus goes to the first usable control in AutoSetFocus's order, starting after the
            // fields that a double-click entry locks.
            this.AutoSetFocus();           
        }
        #endregion

        #region 操作公用类及方法属性
        /// <summary>
        /// 股东代码选中项修改，设置股东、席位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OpEntrustViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Reacts only to this view model's own changes. A new stockholder sets StockholderId
            // from DisplayCode and takes the first trade seat for the current platform, fund,
            // combination and market, or null when there is none. The bound seat is then resolved
            // from the same keys plus the stockholder id and an empty last argument. StockholderId
            // and TradeSeat both gate SetEntrustMargin.
            if (!(sender is OpEntrustViewModel)) return;
            if (e.PropertyName == "StockHolderCheckItem" && this.StockHolderCheckItem != null)
            {
                this.OpEntrustOrderModel.StockholderId = this.StockHolderCheckItem.DisplayCode;

                List<ComboxItem> tradeSeatCollection = TEquityFunc.GetTradeSeatCollection(this.OpEntrustOrderModel.TradePlatformId, this.OpEntrustOrderModel.FundId,
                                                                        this.OpEntrustOrderModel.CombiId,
                                                                        this.OpEntrustOrderModel.MarketNo).ToList();
                this.OpEntrustOrderModel.TradeSeat = (tradeSeatCollection != null && tradeSeatCollection.Count > 0) ? tradeSeatCollection[0].DisplayCode : null;

                this.OpEntrustOrderModel.BindSeat = TEquityFunc.GetBindSeat(this.OpEntrustOrderModel.FundId,
                                                                this.OpEntrustOrderModel.CombiId,
                                                                this.OpEntrustOrderModel.MarketNo,
                                                                this.OpEntrustOrderModel.TradePlatformId,
                                                                this.OpEntrustOrderModel.StockholderId,
                                                                "");
            }
        }


        /// <summary>
        /// Central chain for the order model. A new contract refreshes the quote panel,
        /// stockholders, underlying, direction list and margin. A new direction reruns
        /// EntrustDirectionChange and republishes the query, margin and quote panel. A non-blank
        /// FundIdValue republishes the query; otherwise a combination change reloads stockholders,
        /// quote panel, query and margin. Price and amount changes recompute the balance. Branches
        /// set further model properties, so the method can re-enter itself.
        /// </summary>
        public void OpEntrustOrderModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is OpEntrustOrderModel))
            {
                return;
            }

            // SetPankouInfo runs before StockChange, so the quote panel is published for the new
            // contract before its underlying and direction list are refreshed.
            if (e.PropertyName == "SelectedStockCache" && this.OpEntrustOrderModel.SelectedStockCache != null)
            {
                this.SetPankouInfo();
                this.getStockHolderData();

                this.StockChange();

                this.SetEntrustMargin();
            }

            if (e.PropertyName == "EntrustDirectionCheckItem" && this.OpEntrustOrderModel.EntrustDirectionCheckItem != null)
            {
                this.EntrustDirectionChange();
                this.sendInsQueryEntity();
                this.SetEntrustMargin();

                this.SetPankouInfo();
            }

            if (e.PropertyName == "FundIdValue" && !string.IsNullOrWhiteSpace(this.OpEntrustOrderModel.FundIdValue))
            {
                this.sendInsQueryEntity();
            }
            else if (e.PropertyName == "CombiIdCheckedItem" && this.OpEntrustOrderModel.CombiIdCheckedItem != null)
            {
                this.getStockHolderData();
                this.SetPankouInfo();
                this.sendInsQueryEntity();
                this.SetEntrustMargin();
            }

            if (e.PropertyName == "EntrustPrice")
            {
                entrustPriceChange();
            }

            if (e.PropertyName == "EntrustAmount")
            {
                // entrustAmountChange may set EntrustAmount back to the instruction's remaining
                // amount, which re-enters this handler. On that pass the amount no longer exceeds
                // the limit, so no second prompt appears, and the margin is recomputed for the
                // final amount.
                this.entrustAmountChange();
                SetEntrustMargin();
            }

            if (e.PropertyName == "IsCoveredY" || e.PropertyName == "IsCoveredN")
            {
                // Keeps the character flag in step with the two radio buttons: '1' when IsCoveredY
                // is set, otherwise '0'.
                this.OpEntrustOrderModel.OptionCoveredFlag = this.OpEntrustOrderModel.IsCoveredY ? '1' : '0';
            }
        }

        /// <summary>
        /// 合约委托Model
        /// </summary>
        public OpEntrustOrderModel OpEntrustOrderModel
        {
            // Reset replaces this model. Whenever it is replaced, the PropertyChanged handler has
            // to move from the old instance to the new one, as Reset does.
            get { return this.GetValue(() => OpEntrustOrderModel); }
            set { this.SetValue(() => OpEntrustOrderModel, value); }
        }

        /// <summary>
        /// 股东代码数据源
        /// </summary>
        public ObservableCollection<ComboxItem> StockHolderDataSource
        {
            // Replaced, not cleared, by getStockHolderData with the list returned by
            // TEquityFunc.LoadStockHolder.
            get { return this.GetValue(() => StockHolderDataSource); }
            set { this.SetValue(() => StockHolderDataSource, value); }
        }

        /// <summary>
        /// 当前选中的股东代码
        /// </summary>
        public ComboxItem StockHolderCheckItem
        {
            // Setting this raises OpEntrustViewModel_PropertyChanged, which copies the item's
            // DisplayCode into the model and reloads the seats. getStockHolderData sets it to null
            // first, then to the default entry.
            get { return this.GetValue(() => StockHolderCheckItem); }
            set { this.SetValue(() => StockHolderCheckItem, value); }
        }

        /// <summary>
        /// 标的市场
        /// </summary>
        public int UnderMarketNo
        {
            // Filled by getUnderlying from the option's underlying instrument. SetUseParam(true)
            // uses it with UnderReportCode to fetch the underlying quote for the margin.
            get { return this.GetValue(() => UnderMarketNo); }
            set { this.SetValue(() => UnderMarketNo, value); }
        }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderReportCode
        {
            get { return this.GetValue(() => UnderReportCode); }
            set { this.SetValue(() => UnderReportCode, value); }
        }

        /// <summary>
        /// 产品组合显示隐藏
        /// </summary>
        public Visibility FundCombiVisible
        {
            // Set once in the constructor from the "FundCombiVis" personal setting.
            get { return this.GetValue(() => FundCombiVisible); }
            set { this.SetValue(() => FundCombiVisible, value); }
        }

        /// <summary>
        /// 委托ViewType
        /// </summary>
        public EntrustViewType ViewType
        {
            // Passed through unchanged to the instruction-list query in sendInsQueryEntity.
            get { return this.GetValue(() => ViewType); }
            set { this.SetValue(() => ViewType, value); }
        }

        #endregion


        /// <summary>
        /// 开始校验
        /// </summary>
        public bool IsStartValidation
        {
            // EntrustOrderCommand sets this to true on every order attempt.
            get
            {
                return this.GetValue(() => IsStartValidation);
            }
            set
            {
                this.SetValue(() => IsStartValidation, value);
            }
        }

        /// <summary>
        /// 是否存在错误输入
        /// </summary>
        public bool HasErrors
        {
            // Checked by EntrustOrderCommand: when true the order is dropped and the guard
            // released, with no message from this class.
            get
            {
                return this.GetValue(() => HasErrors);
            }
            set
            {
                this.SetValue(() => HasErrors, value);
            }
        }

        public string ControlName
        {
            get
            {
                return this.GetValue(() => ControlName);
            }
            set
            {
                this.SetValue(() => ControlName, value);
            }
        }
        /// <summary>
        /// Nearly every method reads or writes this view's controls and casts its Tag to int. It
        /// must therefore be set, with a boxed int Tag, before Init or any handler runs.
        /// </summary>
        public OpEntrustView View
        {
            get;
            set;
        }

        #region 消息处理

        public void MsgHandle(SubscribeItem value, string srcHandleID = null)
        {
        }

        #endregion

        /// <summary>
        /// CallServie 结果
        /// </summary>
        /// <param name="successFlag"></param>
        /// <param name="obj"></param>
        public override void CallServiceFinished(bool successFlag, object obj)
        {
            // Success clears the form through Reset, which also releases the order guard. On
            // failure the guard is released here only when the result object is the marker string
            // "disable_EntrustButton".
            if (successFlag)
            {
                this.Reset();
            }
            else
            {
                if (obj == (object)"disable_EntrustButton")
                {
                    this.disable_EntrustButton = false;
                }
            }
        }

        #region 方法

        /// <summary>
        /// 合约改变后，重置此数据
        /// </summary>
        private void StockChange()
        {
            // The underlying is refreshed first. setEntrustDirection then narrows the direction
            // list for the new stock type and publishes the matching visibility message.
            this.getUnderlying();

            this.setEntrustDirection();
        }

        /// <summary>
        /// 查询基础资产
        /// </summary>
        private void getUnderlying()
        {
            // GetOptionInfo gives the option record for the current market and code. Its
            // UnderlyingInterCode is looked up through jc_stock.Get2, and the underlying's market
            // and code are copied out.
            Ijc_stockCache unCache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.Get2(this.GetOptionInfo().UnderlyingInterCode);
            UnderMarketNo = unCache.MarketNo;
            UnderReportCode = unCache.ReportCode;
        }

        /// <summary>
        /// 校验证券是否为期权标的券
        /// </summary>
        /// <returns></returns>
        public bool CheckStock()
        {
            // The condition holds for stock types 1, 55, 58 and 60. For those, the inter code must
            // have option-info records; the lookup is retried with the extra true argument when
            // the first one is empty. Example: type 55 with no records in either lookup shows the
            // tip and returns false. Every other stock type returns true with no lookup.
            if (!(this.OpEntrustOrderModel.StockType != 1 && this.OpEntrustOrderModel.StockType != 55 && this.OpEntrustOrderModel.StockType != 58) || this.OpEntrustOrderModel.StockType == 60)
            {
                int interCode = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(this.OpEntrustOrderModel.ReportCode, this.OpEntrustOrderModel.MarketNo).InterCode;
                var optCol = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_optioninfo.Get1(interCode);
                if (optCol == null || optCol.Count == 0)
                {
                    optCol = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_optioninfo.Get1(interCode, true);
                }
                if (optCol == null || optCol.Count == 0)
                {
                    TMessageBox.ShowTips("该证券代码不属于期权标的券");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 合约改变后，重置委托方向
        /// </summary>
        private void setEntrustDirection()
        {
            // Stock types 60 and 61 get the six-code direction list; any other type gets "63,64".
            // Includes limits the codes the direction box offers.
            if (this.OpEntrustOrderModel.StockType == 60 || this.OpEntrustOrderModel.StockType == 61)
            {
                this.View.cboEntrustDirection.Includes = "28,29,32,33,34,35";
            }
            else
            {
                this.View.cboEntrustDirection.Includes = "63,64";
            }

            sendMsg();
        }

        /// <summary>
        /// 股票类型改变发送消息通知改变委托方向下拉框值
        /// </summary>
        private void sendMsg()
        {
            // Publishes "Collapsed" to NormalEntrustMainView for stock types 60 and 61 and
            // "Visible" for any other type, tagged with the view's Tag.
            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)this.View.Tag;
            if (this.OpEntrustOrderModel.StockType == 60
                || this.OpEntrustOrderModel.StockType == 61)
            {
                item.Entity = "Collapsed";
            }
            else
            {
                item.Entity = "Visible";
            }
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// 委托方向变化调用
        /// </summary>
        private void EntrustDirectionChange()
        {
            // Steps run in this order: fund and combination limits; zeroing of price, amount and
            // balance; covered buttons and price types for directions passing
            // CheckEdIsBuySaleOpenClose; tick and price label unless CheckEdIsBD; then amount step
            // and unit. Because of SetParamValue, every direction change discards a typed price
            // and amount.
            SetFundCombiControl();
            SetParamValue();

            if (OpEntrustOrderModel.EntrustDirection.CheckEdIsBuySaleOpenClose())
            {
                this.SetCoveredInfo();
                this.SetPriceType();
            }
            if (!OpEntrustOrderModel.EntrustDirection.CheckEdIsBD())
            {
                SetPriceInterval();
                SetPriceName();
            }
            SetEntrustAmount();
            sendMsg();
        }

        /// <summary>
        /// 根据所选的合约动态变换产品组合可选范围
        /// </summary>
        private void SetFundCombiControl()
        {
            // Skipped when the direction is 0 or no contract is chosen. Otherwise the fund and
            // combination boxes are limited to the contract's market, the model's platform, the
            // contract's stock type and the direction, all as strings.
            if (this.OpEntrustOrderModel.EntrustDirection != 0 && this.OpEntrustOrderModel.SelectedStockCache != null)
            {
                this.OpEntrustOrderModel.FundMarketLimit = this.OpEntrustOrderModel.SelectedStockCache.MarketNo.ToString();
                this.OpEntrustOrderModel.CombiMarketLimit = this.OpEntrustOrderModel.SelectedStockCache.MarketNo.ToString();
                this.OpEntrustOrderModel.CombiTradePlatFormLimit = this.OpEntrustOrderModel.TradePlatformId.ToString();
                this.OpEntrustOrderModel.CombiStockTypeLimit = this.OpEntrustOrderModel.SelectedStockCache.StockType.ToString();
                this.OpEntrustOrderModel.CombiEntrustDirectionLimit = this.OpEntrustOrderModel.EntrustDirection.ToString();
            }
        }

        private void SetParamValue()
        {
            // Once the handlers are attached, these assignments run the price and amount branches,
            // so balance and margin follow the zeroed values.
            OpEntrustOrderModel.EntrustPrice = 0;
            OpEntrustOrderModel.EntrustAmount = 0;
            OpEntrustOrderModel.EntrustBalance = 0;
        }

        private void SetPriceType()
        {
            // Markets 1 and 2 each get their own price-type list, narrowed when the instruction's
            // price type passes CheckInsPriceTypeIsLimited; other markets keep the previous list.
            // SelectedItem is set to 0 in every case.
            if (OpEntrustOrderModel.MarketNo == 1)
            {
                if (this.tempInsModel != null && this.tempInsModel.InsPriceType.CheckInsPriceTypeIsLimited())
                    View.cmbPriceType.Includes = "0,4";
                else
                    View.cmbPriceType.Includes = "0,2,3,4,5";
            }
            else if (OpEntrustOrderModel.MarketNo == 2)
            {
                if (this.tempInsModel != null && this.tempInsModel.InsPriceType.CheckInsPriceTypeIsLimited())
                    View.cmbPriceType.Includes = "0,4,a,E";
                else
                    View.cmbPriceType.Includes = "0,4,5,9,a,A,E";
            }
            View.cmbPriceType.SelectedItem = 0;
        }

        private void SetPriceName()
        {
            // Direction 0, or a direction passing CheckEdIsBuySaleOpenClose, gets the "委托价格" label
            // and an editable price box. A direction passing CheckEdIsXQ gets "行权价格" and a
            // disabled box, so priceValidate skips its checks. Any other direction leaves both
            // unchanged.
            if (OpEntrustOrderModel.EntrustDirection == 0
                || OpEntrustOrderModel.EntrustDirection.CheckEdIsBuySaleOpenClose())
            {
                OpEntrustOrderModel.EntrustPriceName = "委托价格";
                View.nudEntrustPrice.IsEnabled = true;
            }
            else if (OpEntrustOrderModel.EntrustDirection.CheckEdIsXQ())
            {
                OpEntrustOrderModel.EntrustPriceName = "行权价格";
                View.nudEntrustPrice.IsEnabled = false;
            }
        }

        private void SetPriceInterval()
        {
            // The tick from PriceIntervalsService becomes the box's step, and the decimal count is
            // the length of the text after its first two characters. Example: 0.0005 prints as
            // "0.0005", Substring(2) gives "0005", so the format is "N4" with 4 decimals. A tick
            // of 1 has no point and gives "N0".
            double entrustPriceInterval = PriceIntervalsService.GetOpPriceInterval(OpEntrustOrderModel.MarketNo, OpEntrustOrderModel.EntrustDirection,
                                                                                   OpEntrustOrderModel.StockType,
                                                                                   OpEntrustOrderModel.ReportCode);
            View.nudEntrustPrice.Interval = Convert.ToDecimal(entrustPriceInterval);
            int decLength = 0;
            if (View.nudEntrustPrice.Interval.ToString().Contains("."))
            {
                decLength = View.nudEntrustPrice.Interval.ToString().Substring(2).Length;
            }
            View.nudEntrustPrice.StringFormat = "N" + decLength;
            View.nudEntrustPrice.DecimalCount = decLength;
            View.nudEntrustPrice.LabelUnit = "元";
        }

        private void SetEntrustAmount()
        {
            // Unit text is "股" for stock type 1, "份" for types 55 and 58, and "张" for all others.
            // The step is minVolume from BusinessComm unless it is 0 or the direction passes
            // CheckEdIsBD, in which case it is 1. Example: minVolume 10 on a non-BD direction
            // gives step 10, so amountValidate rejects 15.
            if (OpEntrustOrderModel.StockType == 1)
            {
                this.View.nudEntrustAmount.LabelUnit = "股";
            }
            else if (OpEntrustOrderModel.StockType == 55 || OpEntrustOrderModel.StockType == 58)
            {
                this.View.nudEntrustAmount.LabelUnit = "份";
            }
            else
            {
                this.View.nudEntrustAmount.LabelUnit = "张";
            }

            int minVolume = BusinessComm.GetInstance().GetminVolume(OpEntrustOrderModel.StockType, OpEntrustOrderModel.EntrustDirection,
                                                                    OpEntrustOrderModel.MarketNo,
                                                                    OpEntrustOrderModel.ReportCode, false, 0);

            View.nudEntrustAmount.Interval = (minVolume != 0 && !OpEntrustOrderModel.EntrustDirection.CheckEdIsBD() ? (decimal)minVolume : 1);
        }

        private void SetEntrustMargin()
        {
            // Margin is computed only for direction 34, and only once a stockholder and a trade
            // seat are known. Otherwise EntrustMargin keeps whatever value it held.
            if (OpEntrustOrderModel.StockholderId != null && OpEntrustOrderModel.TradeSeat != null
                && OpEntrustOrderModel.EntrustDirection == 34)
            {
                AvailableInParam param = SetUseParam(true);
                OpEntrustOrderModel.EntrustMargin = OptionAvailable.GetOptionMarginUse(param);
            }
        }

        /// <summary>
        /// Builds the availability input in two shapes. With isMargin true it takes snapshots of
        /// the contract and of the underlying, so getUnderlying must have run, and passes TradeSeat
        /// as BindSeat. Otherwise it resolves fund, asset and combination codes from the caches by
        /// id, uses the model's BindSeat, and fixes invest type '1', position type '1' and clear
        /// speed 0. SetPankouInfo sends this second shape for CheckEdIsBD directions.
        /// </summary>
        public AvailableInParam SetUseParam(bool isMargin = false)
        {
            AvailableInParam param = new AvailableInParam();
            if (isMargin)
            {
                IQuotationCache qcurrent = AMF.GlobalContext.GContext.Get<IQuotationService>().GetSnapShot(OpEntrustOrderModel.ReportCode, OpEntrustOrderModel.MarketNo,
                     true, ProxyQuotationType.Instrustment, true);

                IQuotationCache underlyingQuotation = AMF.GlobalContext.GContext.Get<IQuotationService>().GetSnapShot(UnderReportCode, UnderMarketNo,
                     true, ProxyQuotationType.Instrustment, true);

                param.ReportCode = OpEntrustOrderModel.ReportCode;
                param.MarketNo = OpEntrustOrderModel.MarketNo;
                param.YesterdayClosePrice = qcurrent.PreClosePrice;
                param.LastPrice = qcurrent.LastPrice;
                param.InsAmount = OpEntrustOrderModel.EntrustAmount;
                param.StockholderId = OpEntrustOrderModel.StockholderId;
                param.BindSeat = OpEntrustOrderModel.TradeSeat;
                param.EndLastPrice = underlyingQuotation.LastPrice;
                param.UnderlyingSettlePrice = underlyingQuotation.PreSettlePrice;

            }
            else
            {
                param.FundCode = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_fund.GetPK(OpEntrustOrderModel.FundId).FundCode;
                param.AssetCode = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_asset.GetPK(OpEntrustOrderModel.AssetId).AssetCode;
                param.CombiCode = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_combi.GetPK(OpEntrustOrderModel.CombiId).CombiCode;
                param.MarketNo = OpEntrustOrderModel.MarketNo;
                param.TradePlatformId = OpEntrustOrderModel.TradePlatformId;
                param.EntrustDirection = OpEntrustOrderModel.EntrustDirection;
                param.ReportCode = OpEntrustOrderModel.ReportCode;
                param.InvestType = '1';
                param.PositionType = '1';
                param.StockholderId = OpEntrustOrderModel.StockholderId;
                param.BindSeat = OpEntrustOrderModel.BindSeat;
                param.ClearSpeed = 0;
            }

            return param;
        }

        private void SetCoveredInfo()
        {
            // The radio buttons are enabled only when a contract of stock type 60 is chosen with
            // direction 34 or 35. The selection comes from the instruction: no instruction or flag
            // '0' sets IsCoveredN, any other flag sets IsCoveredY. The handler then mirrors the
            // choice into OptionCoveredFlag.
            if (OpEntrustOrderModel.SelectedStockCache != null && OpEntrustOrderModel.StockType == 60
                && (OpEntrustOrderModel.EntrustDirection == 34 || OpEntrustOrderModel.EntrustDirection == 35))
            {
                View.rdbtnCoveredY.IsEnabled = View.rdbtnCoveredN.IsEnabled = true;
            }
            else
            {
                View.rdbtnCoveredY.IsEnabled = View.rdbtnCoveredN.IsEnabled = false;
            }

            if (tempInsModel == null || tempInsModel.OptionCoveredFlag == '0')
            {
                OpEntrustOrderModel.IsCoveredN = true;
            }
            else
            {
                OpEntrustOrderModel.IsCoveredY = true;
            }
        }

        private void SetPankouInfo()
        {
            // The fund and combination can be chosen before a contract, as after a reset, so the
            // code and market are read from the model, which holds no code and market 0 until then.
            SendSubHQEntity.ReportCode = OpEntrustOrderModel.ReportCode;
            SendSubHQEntity.MarketNo = OpEntrustOrderModel.MarketNo;
            SendSubHQEntity.EntrustDirection = OpEntrustOrderModel.EntrustDirection;
            AvailableInParam useparam = null;

            // "0.00" is only the starting value. It is always replaced by the format derived from
            // the same tick that SetPriceInterval gives the price box.
            string quotaFormat = "0.00";

            double priceInterval = PriceIntervalsService.GetOpPriceInterval(OpEntrustOrderModel.MarketNo, OpEntrustOrderModel.EntrustDirection,
                                                                            OpEntrustOrderModel.StockType,
                                                                            OpEntrustOrderModel.ReportCode);
            quotaFormat = EquityFunc.SpotStockTypeQuotationFormat(priceInterval);

            SendSubHQEntity.QuotationFormat = quotaFormat;
            // UseParam is filled only for directions passing CheckEdIsBD; for all others it is
            // sent as null, so no earlier input is left on the shared entity.
            if (OpEntrustOrderModel.EntrustDirection.CheckEdIsBD())
            {
                useparam = SetUseParam();
            }
            SendSubHQEntity.UseParam = useparam;

            // Sends the field's current SendSubHQEntity instance to the main view. Reset later
            // swaps in a new instance rather than clearing this one.
            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)this.View.Tag;
            item.Entity = SendSubHQEntity;
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
        }

        private void entrustPriceChange()
        {
            // A price change only affects the balance.
            SetBalance();

        }

        private void entrustAmountChange()
        {
            // The balance is recomputed first. Only with company parameter 100013 equal to "1" and
            // an instruction loaded, an amount above the instruction's unentrusted amount brings
            // up a yes/no prompt (M5220028 with the limit and unit). Yes caps the amount at that
            // limit. Example: remaining 20, typed 30, Yes sets 20.
            SetBalance();

            if (tempInsModel == null || PubSysParamHelper.Company_Param_100013 != "1") return;

            if (OpEntrustOrderModel.EntrustAmount > tempInsModel.UnEntrustAmount)
            {
                if (TMessageBox.ShowConfirmYesNo(string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220028, tempInsModel.UnEntrustAmount, View.nudEntrustAmount.LabelUnit)) == MessageBoxResult.Yes)
                {
                    OpEntrustOrderModel.EntrustAmount = tempInsModel.UnEntrustAmount;
                }
            }
        }

        private void SetBalance()
        {
            // Balance is amount times contract unit times price, with 2 passed as DoubleMultiply's
            // last argument. Example: 3 contracts with unit 10000 at price 0.125 give 30000 ×
            // 0.125 = 3750. The contract unit comes from GetOptionInfo for the current contract.
            OpEntrustOrderModel.EntrustBalance = (OpEntrustOrderModel.EntrustAmount * this.GetOptionInfo().ContractUnit).DoubleMultiply(OpEntrustOrderModel.EntrustPrice, 2);
        }

        #endregion

        #region 私有

        private void SetControlInfo(bool isDoubleClick)
        {
            // A double-click entry locks the contract, fund, combination and direction boxes;
            // Reset enables them again.
            this.View.cboStock.IsEnabled = !isDoubleClick;
            this.View.cboFund.IsEnabled = !isDoubleClick;
            this.View.cboCombi.IsEnabled = !isDoubleClick;
            this.View.cboEntrustDirection.IsEnabled = !isDoubleClick;
        }

        /// <summary>
        /// 发送 合约查询需要的条件
        /// </summary>
        private void sendInsQueryEntity()
        {
            // Publishes the current filters to InsListViewModel. It always goes on to resend the
            // stockholder query, so each caller refreshes both.
            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.ViewModel.InsListViewModel" };

            InsQueryEntity query = new InsQueryEntity();
            query.MarketNo = OpEntrustOrderModel.MarketNo;
            // ReportCode is empty until a contract is chosen, as after a reset.
            query.ReportCode = OpEntrustOrderModel.ReportCode;
            query.EntrustDirection = OpEntrustOrderModel.EntrustDirection;
            query.FundId = OpEntrustOrderModel.FundId;
            query.CombiId = OpEntrustOrderModel.CombiId;
            query.InvestType = OpEntrustOrderModel.InvestType;
            query.TradePlatformId = OpEntrustOrderModel.TradePlatformId;
            query.StockType = OpEntrustOrderModel.StockType;
            query.ViewType = this.ViewType;
            // SourceSysNo is fixed at "0" here and in sendStockHolderList.
            query.SourceSysNo = "0";           

            item.Entity = query;
            item.Tag = (int)this.View.Tag;
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());

            sendStockHolderList();
        }

        /// <summary>
        /// 发送 股东列表需要的查询条件
        /// 修改产品组合、市场、合约时，重新发送查询股东对话框列表树服务
        /// </summary>
        private void sendStockHolderList()
        {
            // Sent only when market, fund and combination are all nonzero. Unlike the instruction
            // query, this query carries no report code.
            if (OpEntrustOrderModel.MarketNo != 0 && OpEntrustOrderModel.FundId != 0 && OpEntrustOrderModel.CombiId != 0)
            {
                SubscribeItem item = new SubscribeItem();
                item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
                item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
                item.Tag = (int)this.View.Tag;
                InsQueryEntity query = new InsQueryEntity();

                query.MarketNo = OpEntrustOrderModel.MarketNo;
                query.FundId = OpEntrustOrderModel.FundId;
                query.CombiId = OpEntrustOrderModel.CombiId;
                query.InvestType = OpEntrustOrderModel.InvestType;
                query.EntrustDirection = OpEntrustOrderModel.EntrustDirection;
                query.StockType = OpEntrustOrderModel.StockType;
                query.TradePlatformId = OpEntrustOrderModel.TradePlatformId;
                query.SourceSysNo = "0";

                item.Entity = query;

                UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
            }
        }

        private void sendResetHighLight()
        {
            // Publishes the text entity "重置高亮" to the main view; ReSetCommand is the only caller.
            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)this.View.Tag;
            item.Entity = "重置高亮";
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// 查询股东代码
        /// </summary>
        private void getStockHolderData()
        {
            // Runs only when fund, combination and market are all set. The selection is cleared
            // first, so no old stockholder stays selected while the list is replaced.
            // LoadStockHolder returns the list and sets idx to the default entry, which is used
            // only when the list is non-empty.
            if (this.OpEntrustOrderModel.FundId != 0 && this.OpEntrustOrderModel.CombiId != 0
                && this.OpEntrustOrderModel.MarketNo != 0)
            {
                lock (this.StockHolderDataSource)
                {
                    this.StockHolderCheckItem = null;
                    int idx = -1;
                    this.StockHolderDataSource = TEquityFunc.LoadStockHolder(this.OpEntrustOrderModel.FundId, this.OpEntrustOrderModel.CombiId,
                        this.OpEntrustOrderModel.MarketNo, ref idx);
                    if (this.StockHolderDataSource.Count > 0)
                    {
                        this.StockHolderCheckItem = this.StockHolderDataSource[idx];
                    }
                }
            }
        }

        /// <summary>
        ///  重置
        /// </summary>
        public void Reset()
        {
            // Undoes SetControlInfo and empties the direction and price-type lists with "-1". The
            // handler is detached from the old model before the new one is created, so the dropped
            // model no longer drives this view model, and the new model gets the handler. Clearing
            // tempInsModel stops the amount cap and price-type narrowing. The "重置" message goes to
            // the main view, then the quote entity and the order guard are reset.
            this.View.cboStock.IsEnabled = true;
            this.View.cboFund.IsEnabled = true;
            this.View.cboCombi.IsEnabled = true;
            this.View.cmbPriceType.IsEnabled = true;
            this.View.cboEntrustDirection.IsEnabled = true;

            this.View.cboEntrustDirection.Includes = "-1";
            this.View.cmbPriceType.Includes = "-1";

            this.View.nudEntrustPrice.LabelContent = "委托价格";
            this.View.nudEntrustAmount.LabelUnit = "张";
            this.OpEntrustOrderModel.PropertyChanged -= this.OpEntrustOrderModel_PropertyChanged;
            this.OpEntrustOrderModel = new OpEntrustOrderModel();
            this.OpEntrustOrderModel.PropertyChanged += this.OpEntrustOrderModel_PropertyChanged;
            this.tempInsModel = null;

            SubscribeItem item = new SubscribeItem();
            item.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
            item.TargetHandleIdList = new List<string>() { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            item.Tag = (int)this.View.Tag;
            item.Entity = "重置";
            UcfContext.EventAggregator.Publish(item, false, item.SrcHandleId, item.TargetHandleIdList.ToArray());

            //重置清空
            this.SendSubHQEntity = new SendSubHQEntity();
            this.disable_EntrustButton = false;
        }

        public bool priceIntervalCheck()
        {
            // A price is on the tick when the remainder is zero, or equals the tick within
            // DoubleEqualZero, because floating-point remainders can land just under the tick.
            // Example: 0.3 % 0.1 gives 0.09999999999999998, which the second test accepts.
            double priceInterval = View.nudEntrustPrice.Interval.ToDouble();
            return (OpEntrustOrderModel.EntrustPrice % priceInterval).DoubleEqualZero() ||
                   (OpEntrustOrderModel.EntrustPrice % priceInterval - priceInterval).DoubleEqualZero();
        }

        /// <summary>
        /// 合约委托价格有效校验信息
        /// </summary>
        /// <returns></returns>
        public string priceValidate()
        {
            // Returns no message unless company parameter 100013 is "1", the price box is enabled
            // and a contract is chosen. Then a zero price, an off-tick price, and a price outside
            // the snapshot limits each return their message. An invalid quote, or a limit that is
            // zero after rounding, skips the limit check. Example: tick 0.0001, upper limit
            // 0.2500, price 0.2501 returns M5220211 with 0.25.
            if ("1" != PubSysParamHelper.Company_Param_100013)
                return string.Empty;

            if (!this.View.nudEntrustPrice.IsEnabled)
                return string.Empty;

            if (string.IsNullOrEmpty(OpEntrustOrderModel.ReportCode))
                return string.Empty;

            double entrustPrice = OpEntrustOrderModel.EntrustPrice;
            if (entrustPrice.DoubleEqualZero())
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220064, "价格");

            if (!priceIntervalCheck())
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220052, View.nudEntrustPrice.Interval);

            var quotation = AMF.GlobalContext.GContext.Get<AMF.QuotationService.IQuotationService>()
                .GetSnapShot(OpEntrustOrderModel.ReportCode, OpEntrustOrderModel.MarketNo, true, ProxyQuotationType.Instrustment,
                true);

            if (!quotation.Valid)
                return string.Empty;

            string priceFormat = EquityFunc.SpotStockTypeQuotationFormat(this.View.nudEntrustPrice.Interval.ToString());
            double uplimitprice = quotation.UplimitedPrice.ToString(priceFormat).ToDouble();
            double downlimitprice = quotation.DownlimitedPrice.ToString(priceFormat).ToDouble();
            if (uplimitprice.DoubleEqualZero() || downlimitprice.DoubleEqualZero())
                return string.Empty;
            else if (entrustPrice > uplimitprice)
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220211, uplimitprice);
            else if (entrustPrice < downlimitprice)
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220212, downlimitprice);

            return string.Empty;
        }

        public string amountValidate()
        {
            // Uses the same company-parameter gate. A zero amount returns M5220064; an amount that
            // is not a multiple of the step returns M5220048 with the step and unit. Example: step
            // 10 and amount 25 leave 25 % 10 = 5, so the message shows "10张".
            if (PubSysParamHelper.Company_Param_100013 != "1")
                return string.Empty;

            // 委托数量
            if (this.OpEntrustOrderModel.EntrustAmount.DoubleEqualZero())
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220064, "委托数量");

            if (this.OpEntrustOrderModel.EntrustAmount % this.View.nudEntrustAmount.Interval.ToDouble() != 0)
                return string.Format(T.Common.LanguageDe.Properties.LanguageDe.M5220048, View.nudEntrustAmount.Interval.ToString() + View.nudEntrustAmount.LabelUnit);

            return string.Empty;
        }

        private string confirmMessageGet()
        {
            // Builds the confirmation text one line at a time. It shows the fund, then the
            // combination when the operator has CombiEnable or the asset otherwise, then contract
            // and direction. Price and balance appear only for directions not passing CheckEdIsBD,
            // with "-" for a zero balance. The amount shows "-" when zero, and the margin appears
            // only for direction 34, shown as "-" when the amount is zero.
            StringBuilder sbInfos = new StringBuilder();
            sbInfos.AppendFormat("产品：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_fund.GetPK(OpEntrustOrderModel.FundId).FundName,
                Environment.NewLine);

            if (GContext.Get<IAppSession>().OperatorInfo.CombiEnable)
            {
                sbInfos.AppendFormat("组合：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_combi.GetPK(OpEntrustOrderModel.CombiId).CombiName,
                    Environment.NewLine);
            }
            else
            {
                sbInfos.AppendFormat("单元：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_asset.GetPK(OpEntrustOrderModel.AssetId).AssetName,
                    Environment.NewLine);
            }

            sbInfos.AppendFormat("合约：{0} {1}{2}", OpEntrustOrderModel.ReportCode, OpEntrustOrderModel.StockName,
                Environment.NewLine);
            sbInfos.AppendFormat("方向：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_entrustdirectiondefine.GetPK(OpEntrustOrderModel.EntrustDirection).EntrustDirectionName,
                Environment.NewLine);
            if (!OpEntrustOrderModel.EntrustDirection.CheckEdIsBD())
            {
                sbInfos.AppendFormat("{0}{1}{2}"
                                        , View.nudEntrustPrice.LabelContent + "："
                                        , OpEntrustOrderModel.EntrustPrice.ToString() + " 元"
                    , Environment.NewLine);

                sbInfos.AppendFormat("金额：{0}{1}",
                                        OpEntrustOrderModel.EntrustBalance.DoubleEqualZero() ? "-" : OpEntrustOrderModel.EntrustBalance.DisplayMoney(2) + View.nudEntrustBalance.LabelUnit,
                    Environment.NewLine);
            }

            sbInfos.AppendFormat("数量：{0}{1}",
                                    OpEntrustOrderModel.EntrustAmount.DoubleEqualZero() ? "-" : OpEntrustOrderModel.EntrustAmount.DisplayMoney(0) + " " + View.nudEntrustAmount.LabelUnit,
                Environment.NewLine);

            if (this.OpEntrustOrderModel.EntrustDirection == 34)
            {
                sbInfos.AppendFormat("指令保证金：{0}{1}", OpEntrustOrderModel.EntrustAmount.DoubleEqualZero() ? "-" : OpEntrustOrderModel.EntrustMargin.DisplayMoney(2) + " 元", Environment.NewLine);
            }

            return sbInfos.ToString();
        }

        private void confirmEntrustOrder()
        {
            // The three checks run in turn, so if a direction passed more than one, the last
            // matching value would stand. Launch type '1' and the covered flag are then set from
            // the radio buttons.
            if (OpEntrustOrderModel.EntrustDirection.CheckEdIsBD())
                OpEntrustOrderModel.TradeInterfaceType = 35;
            if (OpEntrustOrderModel.EntrustDirection.CheckEdIsXQ())
                OpEntrustOrderModel.TradeInterfaceType = 36;
            if (OpEntrustOrderModel.EntrustDirection.CheckEdIsBuySaleOpenClose())
                OpEntrustOrderModel.TradeInterfaceType = 30;

            OpEntrustOrderModel.EntrustLaunchType = '1'; // 指令委托方式
            OpEntrustOrderModel.OptionCoveredFlag = OpEntrustOrderModel.IsCoveredY ? '1' : '0';
        }

        private Iqy_optioninfoCache GetOptionInfo()
        {
            // A first result with StockType 0 is treated as not found, and the lookup is repeated
            // with the extra true argument. The second result is returned as is. Callers read
            // ContractUnit and UnderlyingInterCode from it.
            Iqy_optioninfoCache optInfo = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_optioninfo.GetPK(OpEntrustOrderModel.MarketNo, OpEntrustOrderModel.ReportCode);
            if (optInfo.StockType == 0)
            {
                optInfo = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_optioninfo.GetPK(OpEntrustOrderModel.MarketNo, OpEntrustOrderModel.ReportCode, true);
            }

            return optInfo;
        }

        public void InitSetFocus()
        {
            // Picks the first control that is both visible and enabled, in the order contract,
            // direction, fund, price type, and hands over to AutoSetFocus when none is. Focus is
            // queued with BeginInvokeUI rather than set directly.
            if (this.View.cboStock.Visibility == Visibility.Visible && this.View.cboStock.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.cboStock.SetFocus()));
            }
            else if (this.View.cboEntrustDirection.Visibility == Visibility.Visible && this.View.cboEntrustDirection.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.cboEntrustDirection.Focus()));
            }
            else if (this.View.cboFund.Visibility == Visibility.Visible && this.View.cboFund.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.cboFund.Focus()));
            }
            else if (this.View.cmbPriceType.Visibility == Visibility.Visible && this.View.cmbPriceType.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.cmbPriceType.Focus()));
            }
            else
            {
                AutoSetFocus();
            }
        }

        public void AutoSetFocus()
        {
            // Priority runs covered radio buttons, then price type, price, amount, and finally the
            // order button. For the radio buttons, IsCoveredN is read when the queued action runs,
            // not when it is queued.
            if (this.View.radioBtnList.Visibility == Visibility.Visible && (this.View.rdbtnCoveredN.IsEnabled || this.View.rdbtnCoveredY.IsEnabled))
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() =>
                {
                    if (OpEntrustOrderModel.IsCoveredN)
                        this.View.rdbtnCoveredN.Focus();
                    else
                        this.View.rdbtnCoveredY.Focus();
                }));
            }
            else if (this.View.cmbPriceType.Visibility == Visibility.Visible && this.View.cmbPriceType.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.cmbPriceType.Focus()));
            }
            else if (this.View.nudEntrustPrice.Visibility == Visibility.Visible && this.View.nudEntrustPrice.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.nudEntrustPrice.Focus()));
            }
            else if (this.View.nudEntrustAmount.Visibility == Visibility.Visible && this.View.nudEntrustAmount.IsEnabled)
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.nudEntrustAmount.Focus()));
            }
            else
            {
                this.AsyncManagerBase.BeginInvokeUI(new Action(() => this.View.btnOrder.Focus()));
            }
        }

        /// <summary>
        /// Each read builds a new RelayCommand. The guard field, not the command, is what blocks
        /// repeated presses.
        /// </summary>
        public ICommand EntrustOrderCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // A press while the guard is set does nothing.
                    if (disable_EntrustButton) return;

                    disable_EntrustButton = true;
                    IsStartValidation = true;
                    GContext.Get<IDataService>().TraderInfo.UpdateFreeEntrustFlag();

                    // The instruction stock record is fetched again and must match the form's
                    // code, market, fund, combination and direction. A missing or different record
                    // shows M5720090, releases the guard and stops.
                    Iqy_InsStockCache insStock = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_InsStock.GetPK(OpEntrustOrderModel.InsId, OpEntrustOrderModel.InsModifyIndex, OpEntrustOrderModel.InsStockID, "0", false);
                    if (insStock == null || insStock.ReportCode != OpEntrustOrderModel.ReportCode || insStock.MarketNo != OpEntrustOrderModel.MarketNo
                        || insStock.FundId != OpEntrustOrderModel.FundId || insStock.CombiId != OpEntrustOrderModel.CombiId
                        || insStock.EntrustDirection != OpEntrustOrderModel.EntrustDirection)
                    {
                        TMessageBox.ShowTips(LanguageDePub.M5720090);
                        disable_EntrustButton = false;
                    }
                    else if (HasErrors)
                    {
                        // Validation errors stop the order with no message and release the guard.
                        disable_EntrustButton = false;
                    }
                    else
                    {
                        // confirmEntrustOrder fills interface type, launch type and covered flag
                        // before the text is built. The dialog focuses Yes and receives the two
                        // parts of "300020|33350021" split at '|'. Only Yes sends: the current
                        // model goes in a one-item list with '1' and this view model, which later
                        // receives CallServiceFinished.
                        confirmEntrustOrder();
                        if (TMessageBox.ShowConfirmYesNo(confirmMessageGet(), FocusedBoxButton.Yes, "300020|33350021".Split('|')[0], "300020|33350021".Split('|')[1]) != MessageBoxResult.Yes)
                        {
                            disable_EntrustButton = false;
                        }
                        else
                        {
                            List<OpEntrustOrderModel> orderList = new List<OpEntrustOrderModel>();
                            orderList.Add(OpEntrustOrderModel);
                            if (orderList.Count > 0)
                            {
                                OpService.GetInstance().Order(null, new CallServiceParamCustom(orderList, '1', this));
                            }
                        }
                    }
                });
            }
        }

        public ICommand ReSetCommand
        {
            get
            {
                // Clears the form through Reset, then tells the main view to reset its highlight.
                return new RelayCommand(() =>
                {
                    Reset();
                    sendResetHighLight();
                });
            }
        }

        #endregion
    }
}
