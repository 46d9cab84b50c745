/*
 * Drives a futures rollover order form: the user picks an out contract to close and an in contract
 * to open, and the fund, combination, direction, invest type, prices and target quantity are held
 * in RolloverOrderMode. Changes to that model reach RolloverOrderMode_PropertyChanged, which
 * refreshes quotation snapshots, control limits and display formats, and publishes SubscribeItem
 * messages through UcfContext.EventAggregator to the main entrust view and the instruction list.
 * SetValue loads an existing instruction into the form with the handlers detached, so loading
 * sends no intermediate queries. EntrustOrderCommand checks that the form still matches that
 * instruction, asks for confirmation, splits the order into an out leg and an in leg, and submits
 * them asynchronously. CallServiceFinished resets the form on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using T.EquityCommon.Entity;
using HSUCF.WPF.Core;
using AMF.GlobalContext;
using AMF.Cache.Basic;
using AMF.Common;
using AMF.Cache.DerCache;
using AMF.Cache;
using AMF.BaseControl;
using O.EquityCommon;
using T.Common.LanguageDe.Properties;
using AMF.Task;
using T.Common.LanguageDePub.Properties;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.Service;
using AMF.QuotationService;
using T.Menu.Trade.FutureIns.View;
using O.Menu.MenuCommon;
using AMF.BizControl;
using AMF.SyncService;

namespace T.Menu.Trade.FutureIns.ViewModel
{
    /// <summary>
    /// The constructor subscribes this view model to the aggregator under its own handle id, and
    /// Dispose removes that subscription. MsgHandle returns at once when Flag is false or when Tag
    /// differs from the view's Tag.
    /// </summary>
    public class DeRolloverEntrustViewModel : AsyncViewModelBase, IHandle<SubscribeItem>
    {
        /// <summary>
        /// Entrust direction codes. A rollover starts from a close direction on the out contract
        /// (33 or 35). updateInEntrustDirection pairs it with the matching open direction on the in
        /// contract.
        /// </summary>
        private const int DirectionBuyOpen = 32;
        private const int DirectionSellClose = 33;
        private const int DirectionSellOpen = 34;
        private const int DirectionBuyClose = 35;
        /// <summary>
        /// Stock type codes. Index futures show prices in points. Both index and commodity futures
        /// get the third invest type in setInvestTypeControl.
        /// </summary>
        private const int StockTypeIndexFuture = 23;
        private const int StockTypeCommodityFuture = 28;
        /// <summary>
        /// Trade interface type that confirmEntrustOrder stamps on the order model and that
        /// setCombiOrderParam copies into each leg.
        /// </summary>
        private const int TradeInterfaceExchange = 30;

        Iys_futureentrustdetailqueryCacheTable ysfutureentrustdetailqueryCacheTable;
        Iys_futuresinfoCacheTable ysfutresinfocacheTable;
        /// <summary>
        /// Instruction last loaded by SetValue. checkIsFreeEntrust compares the form against it,
        /// and setPriceMax reads its InsId and dealt totals. Reset replaces it with an empty model,
        /// so until SetValue runs again the check compares against default values.
        /// </summary>
        private FutureInsModel tempInsModel = new FutureInsModel();
        /// <summary>
        /// Guard against double submission. It is set when the order command starts and cleared on
        /// each early exit, by Reset, or by CallServiceFinished.
        /// </summary>
        private bool disable_EntrustButton = false;
        /// <summary>
        /// Snapshot of the out contract, fetched by getOutStockQuotation. InsPriceValidation reads
        /// its limit prices for the out price.
        /// </summary>
        private IQuotationCache quotation = null;
        /// <summary>
        /// Snapshot of the in contract, fetched by getInStockQuotation and used for the in price
        /// limits.
        /// </summary>
        private IQuotationCache rollQuotation = null;


        #region 构造方法

        /// <summary>
        /// The order model is created before the design-mode check, so it exists in both modes;
        /// everything else runs only at run time. The model's change handler is hooked before
        /// RefreshData, so model changes made during the refresh already reach it.
        /// </summary>
        public DeRolloverEntrustViewModel()
        {
            RolloverOrderMode = new DeEntrustOrderModel();            
            if (!FormHelper.IsDesignMode())
            {
                // The fund-combination row is shown only when the personal parameter is true.
                FundCombiVisible = CommonFunc.GetPersonParams("T.Menu.Trade.SpotIns", "FundCombiVis") ? Visibility.Visible : Visibility.Collapsed;
                Symbol = "≤";

                SendSubHQEntity = new SendSubHQEntity();                
                // This handle id is the same SrcHandleId used by every publish in this class.
                UcfContext.EventAggregator.Subscribe(this, "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel");

                PropertyChanged += DeRolloverEntrustViewModel_PropertyChanged;
                RolloverOrderMode.PropertyChanged += RolloverOrderMode_PropertyChanged;


                ysfutureentrustdetailqueryCacheTable = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futureentrustdetailquery;
                ysfutresinfocacheTable = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo;
                RefreshData();
            }
        }

        /// <summary>
        /// Must be called to drop the aggregator subscription made in the constructor.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }
        #endregion

        #region " 私有事件 "
        private void DeRolloverEntrustViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is DeEntrustViewModel)
                return;
        }
        /// <summary>
        /// Central reaction to order-model changes; events from any sender that is not a
        /// DeEntrustOrderModel are ignored. The first if sends a fresh instruction query when a
        /// non-blank fund or a non-null combination is chosen. The second chain handles contract,
        /// direction, price, amount and invest type changes.
        /// </summary>
        private void RolloverOrderMode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is DeEntrustOrderModel == false)
                return;
            if (e.PropertyName == "FundIdValue" && string.IsNullOrWhiteSpace(RolloverOrderMode.FundIdValue) == false)
            {
                sendInsQueryEntity();
            }
            else if (e.PropertyName == "CombiIdCheckedItem" && RolloverOrderMode.CombiIdCheckedItem != null)
            {
                sendInsQueryEntity();
            }
            if (e.PropertyName == "SelectedStockCache")
            {
                // Clearing the out contract also clears the in contract and the rollover cache,
                // empties the rollover code, and tells the main view to reset the out-leg
                // quotation (isRoll false).
                if (RolloverOrderMode.SelectedStockCache == null)
                {
                    RolloverOrderMode.SelectedInStockCache = null;
                    RolloverOrderMode.RolloverStockCache = null;
                    setRolloverCode();
                    sendReset(new SubHQEntity { isRoll = false, Object = "重置" });                    
                }
                else
                {
                    // Order matters here. outStockChange clears the in contract and republishes
                    // the quotation before invest types are reset and the query is sent.
                    outStockChange();
                    setInvestTypeControl();
                    sendInsQueryEntity();
                }
            }
            else if (e.PropertyName == "SelectedInStockCache")
            {
                if (RolloverOrderMode.SelectedInStockCache == null)
                {
                    // Only the in leg is reset here (isRoll true); the out contract stays
                    // selected.
                    setRolloverCode();
                    sendReset(new SubHQEntity { isRoll = true, Object = "重置" });
                }
                else
                {
                    inStockChange();
                    sendInsQueryEntity();
                }
            }
            else if (e.PropertyName == "EntrustDirection" && RolloverOrderMode.EntrustDirection != 0)
            {
                EntrustDirectionChange();
                sendInsQueryEntity();
            }
            else if (e.PropertyName == "EntrustPrice")
            {
                // Every price edit recomputes OutPriceMax and InPriceMax.
                setPriceMax();
            }
            else if (e.PropertyName == "EntrustAmount")
            {
                // Each leg amount is the target minus what the instruction has already entrusted
                // on that leg. Example: target 10, InsOutEntrustAmount 4 and InsInEntrustAmount 3
                // give OutEntrustAmount 6 and InEntrustAmount 7.
                RolloverOrderMode.OutEntrustAmount = RolloverOrderMode.EntrustAmount - RolloverOrderMode.InsOutEntrustAmount;
                RolloverOrderMode.InEntrustAmount = RolloverOrderMode.EntrustAmount - RolloverOrderMode.InsInEntrustAmount; 
            }
            else if (e.PropertyName == "InvestTypeCheckedItem")
            {
                if (RolloverOrderMode.InvestTypeCheckedItem != null)
                {
                    // The dictionary item number is converted with Convert.ToChar into the
                    // one-character invest type. Clearing the selection stores the null character,
                    // which setInsQueryEntity later sends as 'a'.
                    RolloverOrderMode.InvestType = Convert.ToChar(RolloverOrderMode.InvestTypeCheckedItem.SubDicNo);
                    sendInsQueryEntity();
                }
                else
                {
                    RolloverOrderMode.InvestType = '\0';
                }
            }
        }
        public void MsgHandle(SubscribeItem value, string srcHandleID = null)
        {
            if (!(value.Flag && value.Tag == (int)View.Tag))
                return;
        }

        /// <summary>
        /// Publishes a quotation subscription for one contract to the main entrust view. The same
        /// SendSubHQEntity instance is updated and sent for both legs, wrapped in a RollSubHQEntity
        /// whose isRollover flag tells them apart (false for the out contract, true for the in
        /// contract). The display format comes from the contract's minimum price step and replaces
        /// the initial "0.000".
        /// </summary>
        private void quotationSub(Ijc_stockCache selectedStockCache, bool isRoll)
        {
            SendSubHQEntity.ReportCode = selectedStockCache.ReportCode;
            SendSubHQEntity.MarketNo = selectedStockCache.MarketNo;
            string unitFormat = "0.000";
            //股票报价小数位数不足3位用户预期不符 考虑从系统参数取或按照最小报价单位位数保持一致            
            double interval = CommonFunc.GetFuturesInterval(selectedStockCache.MarketNo, selectedStockCache.ReportCode);
            unitFormat = EquityFunc.SpotStockTypeQuotationFormat(interval);
            SendSubHQEntity.QuotationFormat = unitFormat;

            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            e.Tag = (int)View.Tag;
            e.Entity = new RollSubHQEntity()
            {
                subHQEntity = SendSubHQEntity,
                isRollover = isRoll
            };
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// Sends the current query to the instruction list view model, then, through
        /// sendStockHolderList, the same kind of query to the main view.
        /// </summary>
        private void sendInsQueryEntity()
        {
            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.ViewModel.InsListViewModel" };
            e.Entity = setInsQueryEntity();
            e.Tag = (int)View.Tag;
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());

            sendStockHolderList();
        }

        private void sendStockHolderList()
        {
            // The main view is told only once market, fund and combination are all non-zero.
            if (RolloverOrderMode.MarketNo == 0 || RolloverOrderMode.FundId == 0 ||
                RolloverOrderMode.CombiId == 0)
                return;
            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            e.Tag = (int)View.Tag;
            e.Entity = setInsQueryEntity();
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// Builds a fresh query from the order model on each call. An unset invest type (zero) is
        /// sent as 'a', and FutureCommonService derives the position type from the out direction
        /// and stock type.
        /// </summary>
        private InsQueryEntity setInsQueryEntity()
        {
            InsQueryEntity insentity = new InsQueryEntity();
            insentity.MarketNo = RolloverOrderMode.MarketNo;
            insentity.ReportCode = RolloverOrderMode.ReportCode;
            // Either the joined out&in code from setRolloverCode or, after SetValue, the
            // instruction's own ReportCode.
            insentity.RolloverReportCode = RolloverOrderMode.RolloverStockCode;
            insentity.EntrustDirection = RolloverOrderMode.EntrustDirection;
            insentity.FundId = RolloverOrderMode.FundId;
            insentity.CombiId = RolloverOrderMode.CombiId;
            insentity.InvestType = RolloverOrderMode.InvestType == 0 ? 'a' : RolloverOrderMode.InvestType;
            insentity.PositionType = FutureCommonService.GetService().GetPositionType(RolloverOrderMode.EntrustDirection, RolloverOrderMode.StockType);
            insentity.ViewType = ViewType;
            insentity.SourceSysNo = "0";
            return insentity;
        }
        //重置高亮
        private void sendResetHighLight()
        {
            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            e.Tag = (int)View.Tag;
            e.Entity = "重置高亮";
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());
        }
        //重置
        private void sendReset(object message)
        {
            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            e.Tag = (int)View.Tag;
            e.Entity = message;
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());
        }
        #endregion

        // 异步方法
        public override void CallServiceFinished(bool successFlag, object obj)
        {
            // On success the whole form is cleared through Reset, which also clears the submission
            // guard. On failure the guard is cleared only in the branch comparing obj with
            // "disable_EntrustButton"; because obj is typed object, that comparison is by
            // reference.
            if (successFlag)
            {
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
        
        /// <summary>
        /// Loads an instruction chosen from the list into the form; isDoubleClick decides whether
        /// the identifying combos are locked.
        /// </summary>
        public void SetValue(FutureInsModel insModel, bool isDoubleClick)//双击事件
        {
            tempInsModel = insModel;

            // A double click locks the identifying fields. Changing any of them would make
            // checkIsFreeEntrust reject the order.
            if (isDoubleClick)
            {
                View.cboFund.IsEnabled = false;
                View.cboCombi.IsEnabled = false;
                View.cboInStock.IsEnabled = false;
                View.cboOutStock.IsEnabled = false;
                View.cboInvestType.IsEnabled = false;
                View.cboEntrustDirection.IsEnabled = false;
            }
            else
            {
                View.cboFund.IsEnabled = true;
                View.cboCombi.IsEnabled = true;
                View.cboInStock.IsEnabled = true;
                View.cboOutStock.IsEnabled = true;
                View.cboInvestType.IsEnabled = true;
                View.cboEntrustDirection.IsEnabled = true;
            }

            // 阻止PropertyChange事件，防止修改属性时重复触发事件
            RolloverOrderMode.PropertyChanged -= RolloverOrderMode_PropertyChanged;
            PropertyChanged -= DeRolloverEntrustViewModel_PropertyChanged;

            // Each contract is reloaded only when its code or the market differs from the current
            // form. The out contract goes first because outStockChange clears the in contract,
            // which is then set afresh.
            if (tempInsModel.OutReportCode != RolloverOrderMode.ReportCode || tempInsModel.MarketNo != RolloverOrderMode.MarketNo)
            {
                RolloverOrderMode.SelectedStockCache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(tempInsModel.OutReportCode, tempInsModel.MarketNo);
                outStockChange();
            }
            if (tempInsModel.InReportCode != RolloverOrderMode.InReportCode || tempInsModel.MarketNo != RolloverOrderMode.MarketNo)
            {
                RolloverOrderMode.SelectedInStockCache = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(tempInsModel.InReportCode, tempInsModel.MarketNo);
                inStockChange();
            }

            // These assignments happen with both handlers detached, so none of them sends a query
            // or recomputes leg amounts. EntrustDirectionChange is called directly instead, to
            // apply the direction-dependent limits, formats and button style.
            RolloverOrderMode.RolloverStockCode = tempInsModel.ReportCode;
            RolloverOrderMode.FundId = tempInsModel.FundId;
            RolloverOrderMode.FundIdValue = tempInsModel.FundId.ToString();
            RolloverOrderMode.CombiId = tempInsModel.CombiId;
            RolloverOrderMode.AssetId = tempInsModel.AssetId;
            RolloverOrderMode.CombiIdValue = tempInsModel.CombiId.ToString();
            RolloverOrderMode.InsPrice = tempInsModel.InsPrice;
            RolloverOrderMode.InsPriceType = tempInsModel.InsPriceType;
            RolloverOrderMode.EntrustDirection = tempInsModel.EntrustDirection;
            RolloverOrderMode.EntrustDirectionValue = tempInsModel.EntrustDirection;
            RolloverOrderMode.InvestTypeValue = tempInsModel.InvestType.ToString();
            RolloverOrderMode.InvestType = tempInsModel.InvestType;
            RolloverOrderMode.InsAmount = tempInsModel.InsAmount;
            // The already-entrusted totals must be in place before EntrustAmount is set below,
            // because the handler subtracts them.
            RolloverOrderMode.InsOutEntrustAmount = tempInsModel.InsTotalOutEntrustAmount;
            RolloverOrderMode.InsInEntrustAmount = tempInsModel.InsTotalInEntrustAmount;
            EntrustDirectionChange();
            RolloverOrderMode.PropertyChanged += RolloverOrderMode_PropertyChanged;
            PropertyChanged += DeRolloverEntrustViewModel_PropertyChanged;
            // Set after the handlers are reattached, so RolloverOrderMode_PropertyChanged can
            // derive OutEntrustAmount and InEntrustAmount from it.
            RolloverOrderMode.EntrustAmount = tempInsModel.InsAmount;
            RolloverOrderMode.InsId = tempInsModel.InsId;
            RolloverOrderMode.InsModifyIndex = tempInsModel.InsModifyIndex;
            RolloverOrderMode.TradeOperator = tempInsModel.TradeOperator;
            RolloverOrderMode.DirectOperator = tempInsModel.DirectOperator;
            // Only the main view gets the query here, and only when market, fund and combination
            // are all set.
            sendStockHolderList();
            InitSetFocus();
        }

        /// <summary>
        /// Reacts to a new out contract. It refreshes the out snapshot, drops the previous in
        /// contract, copies the out contract into RolloverStockCache, clears the in-contract filter
        /// cache, and limits the direction list to sell-close and buy-close. SelectedStockCache
        /// must be non-null.
        /// </summary>
        private void outStockChange()
        {
            getOutStockQuotation();
            RolloverOrderMode.SelectedInStockCache = null;
            RolloverOrderMode.RolloverStockCache = RolloverOrderMode.SelectedStockCache;

            View.cboInStock.ClearFilterCache();
            PriceUnitStr = RolloverOrderMode.SelectedStockCache.StockType == StockTypeIndexFuture ? "点" : "元";
            View.cboEntrustDirection.Includes = DirectionSellClose.ToString() + "," + DirectionBuyClose.ToString();
            setRolloverCode();

            quotationSub(RolloverOrderMode.SelectedStockCache, false);
        }
        private void getOutStockQuotation()
        {
            // The snapshot is fetched by the order model's ReportCode and MarketNo, so the model
            // must already reflect the selected out contract.
            quotation = GContext.Get<IQuotationService>().GetSnapShot(RolloverOrderMode.ReportCode, RolloverOrderMode.MarketNo, true, ProxyQuotationType.ViewModel, true);
        }

        private void getInStockQuotation()
        {
            rollQuotation = GContext.Get<IQuotationService>().GetSnapShot(RolloverOrderMode.InReportCode, RolloverOrderMode.MarketNo, true, ProxyQuotationType.ViewModel, true);
        }

        private void inStockChange()
        {
            getInStockQuotation();
            setRolloverCode();
            quotationSub(RolloverOrderMode.SelectedInStockCache, true);
        }
        /// <summary>
        /// Joins the out and in codes with '&amp;'; for example, out A1 and in A2 give "A1&amp;A2".
        /// The code stays empty while either contract is missing.
        /// </summary>
        private void setRolloverCode()
        {
            if (RolloverOrderMode.SelectedStockCache == null || RolloverOrderMode.SelectedInStockCache == null)
            {
                RolloverOrderMode.RolloverStockCode = "";
                return;
            }
            RolloverOrderMode.RolloverStockCode = RolloverOrderMode.ReportCode + "&" + RolloverOrderMode.InReportCode;
        }
        /// <summary>
        /// Updates the in direction first because setFundCombiControl reads it, then applies
        /// limits, price format and amount step. Buy directions show ≥ and the buy button style,
        /// and sell directions show ≤ and the confirm style. Zero or any other code falls back to
        /// the default button style and keeps the current symbol.
        /// </summary>
        private void EntrustDirectionChange()
        {
            updateInEntrustDirection();
            setFundCombiControl();
            setEntrustPrice();
            setEntrustAmount();

            if (RolloverOrderMode.EntrustDirection == DirectionBuyOpen || RolloverOrderMode.EntrustDirection == DirectionBuyClose)
            {
                Symbol = "≥";
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "BuyButtonStyle");
            }
            else if (RolloverOrderMode.EntrustDirection == DirectionSellClose || RolloverOrderMode.EntrustDirection == DirectionSellOpen)
            {
                Symbol = "≤";
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "ConfirmButtonStyle");
            }
            else
            {
                View.btnOrder.SetResourceReference(FrameworkElement.StyleProperty, "DefaultButton");
            }
        }

        /// <summary>
        /// Restricts the fund and combination lists to the out contract's market, trading platform,
        /// stock type and both leg directions; for example, "33,32" when the out leg is sell-close.
        /// It is skipped while the direction or out contract is unset, which leaves the earlier
        /// limits in place.
        /// </summary>
        private void setFundCombiControl()
        {
            if (RolloverOrderMode.EntrustDirection != 0 && RolloverOrderMode.SelectedStockCache != null)
            {
                RolloverOrderMode.FundMarketLimit = RolloverOrderMode.SelectedStockCache.MarketNo.ToString();
                RolloverOrderMode.CombiMarketLimit = RolloverOrderMode.SelectedStockCache.MarketNo.ToString();
                RolloverOrderMode.CombiTradePlatFormLimit = RolloverOrderMode.TradePlatformId.ToString();
                RolloverOrderMode.CombiStockTypeLimit = RolloverOrderMode.SelectedStockCache.StockType.ToString();
                RolloverOrderMode.CombiEntrustDirectionLimit = RolloverOrderMode.EntrustDirection.ToString() + "," + RolloverOrderMode.InEntrustDirection.ToString();
            }  
        }

        /// <summary>
        /// Pairs the close on the out contract with the opposite open on the in contract:
        /// sell-close gets buy-open and buy-close gets sell-open. Any other direction leaves the in
        /// direction at 0.
        /// </summary>
        private void updateInEntrustDirection()
        {
            if (RolloverOrderMode.EntrustDirection == DirectionSellClose)
                RolloverOrderMode.InEntrustDirection = DirectionBuyOpen;
            else if (RolloverOrderMode.EntrustDirection == DirectionBuyClose)
                RolloverOrderMode.InEntrustDirection = DirectionSellOpen;
            else
                RolloverOrderMode.InEntrustDirection = 0;
        }

        /// <summary>
        /// The condition yields "a,b,c" for no stock, for index futures and for commodity futures,
        /// and "a,b" for any other type. The invest type is then reset to 'a' with the handler
        /// detached, so the reset itself sends no extra query.
        /// </summary>
        private void setInvestTypeControl()
        {
            if (!(RolloverOrderMode.SelectedStockCache != null && RolloverOrderMode.SelectedStockCache.StockType != StockTypeCommodityFuture) || RolloverOrderMode.SelectedStockCache.StockType == StockTypeIndexFuture)
            {
                View.cboInvestType.Includes = "a,b,c";
            }
            else
            {
                View.cboInvestType.Includes = "a,b";
            }
            RolloverOrderMode.PropertyChanged -= RolloverOrderMode_PropertyChanged;
            RolloverOrderMode.InvestType = 'a';
            RolloverOrderMode.InvestTypeValue = "a";
            RolloverOrderMode.PropertyChanged += RolloverOrderMode_PropertyChanged;
        }

        /// <summary>
        /// Derives the price display from the out contract's minimum step. The decimal count is the
        /// length of the step's text after its first two characters. For example, a step of 0.2
        /// leaves "2", so one decimal and format N1, while a whole step such as 1 gives N0. The
        /// unit label is 24 wide per character.
        /// </summary>
        private void setEntrustPrice()
        {
            PriceInterval = (decimal)CommonFunc.GetFuturesInterval(RolloverOrderMode.MarketNo, RolloverOrderMode.ReportCode);
            int decNum = 0;
            if (PriceInterval.ToString().Contains("."))
            {
                decNum = PriceInterval.ToString().Substring(2).Length;
            }
            PriceFormat = "N" + decNum.ToString();
            PriceDecimalCount = decNum;

            PriceUnitStr = (RolloverOrderMode.SelectedStockCache!=null && RolloverOrderMode.SelectedStockCache.StockType == StockTypeIndexFuture) ? "点" : "元";
            PriceUnitWidth = PriceUnitStr.Length * 24;
        }
        /// <summary>
        /// Applies the same decimal-count rule as setEntrustPrice to the amount step set by
        /// UpdateAmountInterval. The width is taken from the amount box's own label unit, not from
        /// AmountUnitStr.
        /// </summary>
        private void setEntrustAmount()
        {
            UpdateAmountInterval();
            int decNum = 0;
            if (AmountInterval.ToString().Contains("."))
            {
                decNum = AmountInterval.ToString().Substring(2).Length;
            }
            AmountFormat = "N" + decNum.ToString();
            AmountDecimalCount = decNum;

            AmountUnitStr = "手";
            AmountUnitWidth = View.nudEntrustAmount.LabelUnit.Length * 24;
        }

        /// <summary>
        /// Sets the in-price box step to the out contract's minimum price step. An invalid contract
        /// gives a step of 1 and any exception a step of 0; design mode leaves the step untouched.
        /// </summary>
        private bool UpdatePriceInterval()
        {
            if (FormHelper.IsDesignMode())
                return false;
            try
            {
                Ijc_stockCache stockCache = RolloverOrderMode.SelectedStockCache;
                if (!FutureCommonService.GetService().CheckStockValidNS(stockCache))
                {
                    View.nudInPrice.Interval = 1;
                    return false;
                }
                decimal tempInterval = (decimal)CommonFunc.GetFuturesInterval(RolloverOrderMode.SelectedStockCache.MarketNo, RolloverOrderMode.SelectedStockCache.ReportCode);
                View.nudInPrice.Interval = tempInterval;
                return true;
            }
            catch (Exception)
            {
                View.nudInPrice.Interval = 0;
                return false;
            }
        }

        /// <summary>
        /// The amount step is the contract's buy unit for buy directions and its sale unit for sell
        /// directions; with no direction the previous value stays. An invalid contract sets 1, and
        /// any exception sets 0.
        /// </summary>
        private bool UpdateAmountInterval()
        {
            if (FormHelper.IsDesignMode())
                return false;
            try
            {
                Ijc_stockCache stockcache = RolloverOrderMode.SelectedStockCache;
                if (!FutureCommonService.GetService().CheckStockValidNS(stockcache))
                {
                    AmountInterval = 1;
                    return false;
                }
                var futureinfocache = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(RolloverOrderMode.SelectedStockCache.MarketNo, RolloverOrderMode.SelectedStockCache.ReportCode);

                if (RolloverOrderMode.EntrustDirection == DirectionBuyOpen || RolloverOrderMode.EntrustDirection == DirectionBuyClose)
                {
                    AmountInterval = (decimal)futureinfocache.BuyUnit;
                }

                if (RolloverOrderMode.EntrustDirection == DirectionSellClose || RolloverOrderMode.EntrustDirection == DirectionSellOpen)
                {
                    AmountInterval = (decimal)futureinfocache.SaleUnit;
                }

                return true;
            }
            catch (Exception)
            {
                AmountInterval = 0;
                return false;
            }
        }

        /// <summary>
        /// Computes OutPriceMax as the balance-weighted average out price over the quoted out
        /// entrust, the dealt out total and the current entry, and InPriceMax as that average minus
        /// InsPrice. Example: multiple 10, 2 lots quoted at 100, 3 lots dealt for 3000, and an
        /// entry of 5 lots at 110 give (2000 + 3000 + 5500) / (10 × 10) = 105. SelectedStockCache
        /// must be set.
        /// </summary>
        private void setPriceMax()
        {
            // Instructions with an unlimited price type keep the previous maxima.
            if (CommonFunc.CheckInsPriceTypeIsUnLimited(RolloverOrderMode.InsPriceType))
                return;
            getOutStockQuotation();
            var future = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(RolloverOrderMode.SelectedStockCache.MarketNo, RolloverOrderMode.SelectedStockCache.ReportCode);
            // Missing futures info, a zero multiple or a zero total amount leave both maxima
            // unchanged, which also keeps the division away from zero.
            if (future == null || future.IsNull())
                return;
            if (NumberHelper.DoubleEqualZero(future.Multiple))
                return;
            double amount = 0.0;
            double outbalance = 0;
            double outQuoteBalance = 0;
            //委托指令拆指令 方向OO 或 CC时的最高价
            var entrustdetail = GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_ftrentrust.Find(x => x.InsId == tempInsModel.InsId && x.InsStockId == 1);
            if ((entrustdetail == null || entrustdetail.IsNull()) == false)
            {
                var eprice = entrustdetail.EntrustPrice;
                outQuoteBalance = NumberHelper.DoubleMultiply(eprice, tempInsModel.OutQuoteAmount * future.Multiple);
                if (!NumberHelper.DoubleEqualZero(outQuoteBalance))
                    amount += tempInsModel.OutQuoteAmount;
            }
            outbalance = tempInsModel.InsTotalOutDealBalance;
            if (!NumberHelper.DoubleEqualZero(outbalance))
                amount += tempInsModel.InsTotalOutDealAmount;
            // Each part adds its amount only when its balance is non-zero, so a zero price
            // contributes neither balance nor amount.
            double entrustBalance = NumberHelper.DoubleMultiply(RolloverOrderMode.EntrustPrice, RolloverOrderMode.OutEntrustAmount * future.Multiple);
            if (!NumberHelper.DoubleEqualZero(entrustBalance))
                amount += RolloverOrderMode.OutEntrustAmount;

            if (NumberHelper.DoubleEqualZero(amount))
                return;
            // PriceDecimalCount is passed as the decimal count for the division.
            OutPriceMax = NumberHelper.DoubleDivision(outQuoteBalance + outbalance + entrustBalance, amount * future.Multiple, PriceDecimalCount);
            InPriceMax = OutPriceMax - RolloverOrderMode.InsPrice;
        }

        /// <summary>
        /// Returns the form to its empty state. A new order model replaces the old one, and the
        /// handler moves to it so the old model no longer drives this view model. The instruction,
        /// snapshots, maxima, combo locks and submission guard are all cleared, and the method ends
        /// by telling the main view to reset.
        /// </summary>
        public void Reset()
        {
            View.cboEntrustDirection.Includes = "-1";

            // 委托重置
            RolloverOrderMode.PropertyChanged -= RolloverOrderMode_PropertyChanged;
            RolloverOrderMode = new DeEntrustOrderModel();
            RolloverOrderMode.PropertyChanged += RolloverOrderMode_PropertyChanged;
            tempInsModel = new FutureInsModel();

            View.cboFund.IsEnabled = true;
            View.cboCombi.IsEnabled = true;
            View.cboInStock.IsEnabled = true;
            View.cboOutStock.IsEnabled = true;
            View.cboEntrustDirection.IsEnabled = true;
            View.cboInvestType.IsEnabled = true;
            disable_EntrustButton = false;
            quotation = null;
            rollQuotation = null;
            Symbol = "≤";
            OutPriceMax = 0;
            InPriceMax = 0;
            InitSetFocus();

            SubscribeItem e = new SubscribeItem();
            e.SrcHandleId = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
            e.TargetHandleIdList = new List<string> { "T.Menu.Trade.SpotIns.View.NormalEntrustMainView" };
            e.Tag = (int)View.Tag;
            e.Entity = "重置";            
            UcfContext.EventAggregator.Publish<SubscribeItem>(e, false, e.SrcHandleId, e.TargetHandleIdList.ToArray());
        }

        /// <summary>
        /// Focuses the first control that is both visible and enabled, in the fixed order out
        /// contract, in contract, direction, invest type, fund, combination, amount, out price, in
        /// price. After a double-click load the combos are disabled, so focus moves on to the
        /// amount box if it is visible and enabled. The focus call is queued on the UI thread
        /// through BeginInvokeUI.
        /// </summary>
        public void InitSetFocus()
        {
            if (View.cboOutStock.Visibility == Visibility.Visible && View.cboOutStock.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboOutStock.SetFocus()));
            else if (View.cboInStock.Visibility == Visibility.Visible && View.cboInStock.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboInStock.SetFocus()));
            else if (View.cboEntrustDirection.Visibility == Visibility.Visible && View.cboEntrustDirection.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboEntrustDirection.Focus()));
            else if (View.cboInvestType.Visibility == Visibility.Visible && View.cboInvestType.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboInvestType.Focus()));
            else if (View.cboFund.Visibility == Visibility.Visible && View.cboFund.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboFund.Focus()));
            else if (View.cboCombi.Visibility == Visibility.Visible && View.cboCombi.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.cboCombi.Focus()));
            else if (View.nudEntrustAmount.Visibility == Visibility.Visible && View.nudEntrustAmount.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.nudEntrustAmount.Focus()));
            else if (View.nudOutPrice.Visibility == Visibility.Visible && View.nudOutPrice.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.nudOutPrice.Focus()));
            else if (View.nudInPrice.Visibility == Visibility.Visible && View.nudInPrice.IsEnabled)
                AsyncManagerBase.BeginInvokeUI(new Action(() => View.nudInPrice.Focus()));
        }

        /// <summary>
        /// Returns true when the form no longer matches the loaded instruction: any difference in
        /// out code, in code, market, fund, combination or direction. The invest-type test sits
        /// outside the negated group, so a different invest type alone also makes the result true.
        /// </summary>
        private bool checkIsFreeEntrust()
        {
            return !(tempInsModel != null && tempInsModel.OutReportCode == RolloverOrderMode.ReportCode && tempInsModel.InReportCode == RolloverOrderMode.InReportCode && tempInsModel.MarketNo == RolloverOrderMode.MarketNo && tempInsModel.FundId == RolloverOrderMode.FundId && tempInsModel.CombiId == RolloverOrderMode.CombiId && tempInsModel.EntrustDirection == RolloverOrderMode.EntrustDirection) || tempInsModel.InvestType != RolloverOrderMode.InvestType;
        }
        /// <summary>
        /// Stamps the exchange trade interface type so that setCombiOrderParam copies it into both
        /// legs.
        /// </summary>
        private void confirmEntrustOrder()
        {
            RolloverOrderMode.TradeInterfaceType = TradeInterfaceExchange;
        }

        /// <summary>
        /// Builds the multi-line confirmation text. It reads SelectedInStockCache directly, so an
        /// in contract must be selected, and it looks up the direction name in the dictionary by
        /// direction code.
        /// </summary>
        private string confirmMessageGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("产品：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_fund.GetPK(RolloverOrderMode.FundId, false).FundName, Environment.NewLine);
            sb.AppendFormat("组合：{0}{1}", GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_combi.GetPK(RolloverOrderMode.CombiId, false).CombiName, Environment.NewLine);
            sb.AppendFormat("调出合约代码：{0}{1}", RolloverOrderMode.ReportCode, Environment.NewLine);
            sb.AppendFormat("调出合约名称：{0}{1}", RolloverOrderMode.StockName, Environment.NewLine);
            sb.AppendFormat("调入合约代码：{0}{1}", RolloverOrderMode.SelectedInStockCache.ReportCode, Environment.NewLine);
            sb.AppendFormat("调入合约名称：{0}{1}", RolloverOrderMode.SelectedInStockCache.StockName, Environment.NewLine);
            sb.AppendFormat("委托方向：{0}{1}", GContext.Get<AMF.Cache.IClientCacheReader>().Dictionary.GetPK(610403, RolloverOrderMode.EntrustDirection.ToString(), false).SubDicName, Environment.NewLine);
            sb.AppendFormat("调出价格：{0}{1}{2}", RolloverOrderMode.EntrustPrice.ToString(), PriceUnitStr, Environment.NewLine);
            sb.AppendFormat("调入价格：{0}{1}{2}", RolloverOrderMode.InEntrustPrice.ToString(), PriceUnitStr, Environment.NewLine);
            sb.AppendFormat("展期目标数量：{0}{1}{2}", NumberHelper.DisplayMoney(RolloverOrderMode.EntrustAmount, 0), AmountUnitStr, Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Adds up to two legs that share fund, combination, asset, instruction id and modify
        /// index. The out leg (InsStockID 1) uses the out direction and price, and the in leg
        /// (InsStockID 2) uses InEntrustDirection and the in price. A leg whose amount is zero or
        /// negative is left out, so the list may end up empty.
        /// </summary>
        private void setCombiOrderParam(List<DeEntrustOrderModel> orderList)
        {
            if (RolloverOrderMode.OutEntrustAmount > 0)
            {
                orderList.Add(new DeEntrustOrderModel
                {
                    AssetId = RolloverOrderMode.AssetId,
                    CombiId = RolloverOrderMode.CombiId,
                    EntrustAmount = RolloverOrderMode.OutEntrustAmount,
                    EntrustDirection = RolloverOrderMode.EntrustDirection,
                    EntrustPrice = RolloverOrderMode.EntrustPrice,
                    PriceType = "0",
                    FundId = RolloverOrderMode.FundId,
                    InsId = RolloverOrderMode.InsId,
                    InsModifyIndex = RolloverOrderMode.InsModifyIndex,
                    InsStockID = 1,
                    InvestType = RolloverOrderMode.InvestType,
                    MarketNo = RolloverOrderMode.MarketNo,
                    ReportCode = RolloverOrderMode.ReportCode,
                    StockName = RolloverOrderMode.StockName,
                    TradeInterfaceType = RolloverOrderMode.TradeInterfaceType
                });
            }

            if (RolloverOrderMode.InEntrustAmount > 0)
            {
                orderList.Add(new DeEntrustOrderModel
                {
                    AssetId = RolloverOrderMode.AssetId,
                    CombiId = RolloverOrderMode.CombiId,
                    EntrustAmount = RolloverOrderMode.InEntrustAmount,
                    EntrustDirection = RolloverOrderMode.InEntrustDirection,
                    EntrustPrice = RolloverOrderMode.InEntrustPrice,
                    PriceType = "0",
                    FundId = RolloverOrderMode.FundId,
                    InsId = RolloverOrderMode.InsId,
                    InsModifyIndex = RolloverOrderMode.InsModifyIndex,
                    InsStockID = 2,
                    InvestType = RolloverOrderMode.InvestType,
                    MarketNo = RolloverOrderMode.MarketNo,
                    ReportCode = RolloverOrderMode.InReportCode,
                    StockName = RolloverOrderMode.InStockName,
                    TradeInterfaceType = RolloverOrderMode.TradeInterfaceType
                });
            }
        }
        /// <summary>
        /// Validates the out price when priceName is 调出价格 and the in price for any other name. It
        /// checks, in order: a non-zero price, an exact multiple of PriceInterval for both prices
        /// (for example, a step of 0.2 rejects 3000.3), then the limit range. The range check is
        /// skipped when either snapshot is invalid or a limit is zero. Both quotation and
        /// rollQuotation must be set.
        /// </summary>
        public ValidationResult InsPriceValidation(string priceName)
        {
            double price = 0;
            double up = 0;
            double down = 0;
            if (priceName == "调出价格")
            {
                price = RolloverOrderMode.EntrustPrice;
                up = quotation.UplimitedPrice;
                down = quotation.DownlimitedPrice;
            }
            else // 调入价格
            {
                price = RolloverOrderMode.InEntrustPrice;
                up = rollQuotation.UplimitedPrice;
                down = rollQuotation.DownlimitedPrice;
            }

            if (NumberHelper.DoubleEqualZero(price))
                return new ValidationResult(false, string.Format(LanguageDe.M5220064, priceName));
            //价格是否整数倍
            //商品期货 超长整数问题解决 调整格式控制 转化为decimal类型 
            if (PriceInterval != 0 && (decimal)price % PriceInterval != 0) return new ValidationResult(false, string.Format(LanguageDe.M5220052, PriceInterval.ToString() + PriceUnitStr));
            //是否在涨跌停板范围
            if (!quotation.Valid || !rollQuotation.Valid)
                return new ValidationResult(true, null);
            if (NumberHelper.DoubleEqualZero(up) || NumberHelper.DoubleEqualZero(down))
                return new ValidationResult(true, null);
            if (price < down)
                return new ValidationResult(false, string.Format(LanguageDe.M5740097, priceName, price.ToString(), down.ToString()));
            if (price > up)
                return new ValidationResult(false, string.Format(LanguageDe.M5740098, priceName, price.ToString(), up.ToString()));
            return new ValidationResult(true, null);
        }

        #region " 绑定属性 "

        /// <summary>
        /// Each read returns a new RelayCommand, but the submission guard is the shared field. The
        /// command refuses while a submission is pending, refreshes the free-entrust flag, refuses
        /// orders that no longer match the instruction, asks for confirmation, then builds the legs
        /// and submits them in a background call that completes in CallServiceFinished. Every exit
        /// before submission clears the guard.
        /// </summary>
        public ICommand EntrustOrderCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        if (disable_EntrustButton)
                        {
                            GContext.OutTime("交易所委托-指令执行，DeRolloverEntrustViewModel-EntrustOrderCommand：disable_EntrustButton=true");
                            return;
                        }
                        disable_EntrustButton = true;
                        IsStartValidation = true;
                        GContext.Get<IDataService>().TraderInfo.UpdateFreeEntrustFlag();
                        bool isFreeEntrust = checkIsFreeEntrust();
                        if (isFreeEntrust)
                        {
                            TMessageBox.ShowTips(LanguageDePub.M5740063);
                            disable_EntrustButton = false;
                            return;
                        }
                        confirmEntrustOrder();
                        string inString = confirmMessageGet();
                        string[] confirmCodes = "300020|33350021".Split('|');
                        if (TMessageBox.ShowConfirmYesNo(inString, FocusedBoxButton.No, confirmCodes[0], confirmCodes[1]) != MessageBoxResult.Yes)
                        {
                            disable_EntrustButton = false;
                            return;
                        }
                        List<DeEntrustOrderModel> orderList = new List<DeEntrustOrderModel>();
                        setCombiOrderParam(orderList);
                        // With no leg to send, nothing is submitted and the guard is cleared.
                        if (orderList.Count > 0)
                            AsyncManagerBase.BeginInvoke<object>(DerivativeService.GetInstance().Order,
                                            new CallServiceParamCustom(orderList, '1', this));
                        else
                            disable_EntrustButton = false;
                    });
            }
        }

        /// <summary>
        /// Resets the form, then clears the highlighting in the main view.
        /// </summary>
        public ICommand ReSetCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        Reset();
                        sendResetHighLight();
                    });
            }
        }

        /// <summary>
        /// Reset replaces this model, so any code that attaches to the model's events must reattach
        /// after a reset.
        /// </summary>
        public DeEntrustOrderModel RolloverOrderMode
        {
            get { return GetValue(() => RolloverOrderMode); }
            set { SetValue(() => RolloverOrderMode, value); }
        }

        public Visibility FundCombiVisible
        {
            get { return GetValue(() => FundCombiVisible); }
            set { SetValue(() => FundCombiVisible, value); }
        }

        public bool HasErrors
        {
            get { return GetValue(() => HasErrors); }
            set { SetValue(() => HasErrors, value); }
        }

        public bool IsStartValidation
        {
            get
            {
                return GetValue(() => IsStartValidation);
            }
            set
            {
                SetValue(() => IsStartValidation, value);
            }
        }

        public string ControlName
        {
            get
            {
                return GetValue(() => ControlName);
            }
            set
            {
                SetValue(() => ControlName, value);
            }
        }

        /// <summary>
        /// Copied into every instruction query built by setInsQueryEntity.
        /// </summary>
        public EntrustViewType ViewType
        {
            get { return GetValue(() => ViewType); }
            set { SetValue(() => ViewType, value); }
        }

        /// <summary>
        /// Step of the amount box, set by UpdateAmountInterval: 1 for an invalid contract and 0
        /// after an error.
        /// </summary>
        public decimal AmountInterval
        {
            get { return GetValue(() => AmountInterval); }
            set { SetValue(() => AmountInterval, value); }
        }
        public string AmountFormat
        {
            get { return GetValue(() => AmountFormat); }
            set
            {
                SetValue(() => AmountFormat, value);
            }
        }
        public int AmountDecimalCount
        {
            get { return GetValue(() => AmountDecimalCount); }
            set { SetValue(() => AmountDecimalCount, value); }
        }
        public string AmountUnitStr
        {
            get { return GetValue(() => AmountUnitStr); }
            set { SetValue(() => AmountUnitStr, value); }
        }
        public double AmountUnitWidth
        {
            get { return GetValue(() => AmountUnitWidth); }
            set { SetValue(() => AmountUnitWidth, value); }
        }
        /// <summary>
        /// The out contract's minimum price step. InsPriceValidation also requires both prices to
        /// be exact multiples of it.
        /// </summary>
        public decimal PriceInterval
        {
            get { return GetValue(() => PriceInterval); }
            set { SetValue(() => PriceInterval, value); }
        }
        public string PriceFormat
        {
            get { return GetValue(() => PriceFormat); }
            set { SetValue(() => PriceFormat, value); }
        }
        public int PriceDecimalCount
        {
            get { return GetValue(() => PriceDecimalCount); }
            set { SetValue(() => PriceDecimalCount, value); }
        }
        public string PriceUnitStr
        {
            get { return GetValue(() => PriceUnitStr); }
            set { SetValue(() => PriceUnitStr, value); }
        }
        public double PriceUnitWidth
        {
            get { return GetValue(() => PriceUnitWidth); }
            set { SetValue(() => PriceUnitWidth, value); }
        }
        /// <summary>
        /// Results of setPriceMax; Reset sets both back to 0.
        /// </summary>
        public double OutPriceMax
        {
            get { return GetValue(() => OutPriceMax); }
            set { SetValue(() => OutPriceMax, value); }
        }
        public double InPriceMax
        {
            get { return GetValue(() => InPriceMax); }
            set { SetValue(() => InPriceMax, value); }
        }
        /// <summary>
        /// ≥ for buy directions and ≤ for sell directions; it starts as ≤ and Reset sets it back to
        /// ≤.
        /// </summary>
        public string Symbol
        {
            get { return GetValue(() => Symbol); }
            set { SetValue(() => Symbol, value); }
        }
        #endregion
        #region " 引用变量 "

        /// <summary>
        /// Most methods here read View, so it has to be assigned before they run.
        /// </summary>
        public DeRolloverEntrustView View { get; set; }

        /// <summary>
        /// Shared quotation subscription entity, filled and republished by quotationSub for each
        /// leg.
        /// </summary>
        public SendSubHQEntity SendSubHQEntity;
        #endregion
    }
}
