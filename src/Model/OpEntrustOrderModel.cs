/*
 * Holds the editable state of an order-entry form as bindable properties, most of them kept by the
 * base class's GetValue/SetValue. Several selection properties (fund, portfolio, inbound
 * portfolio, stock, direction, price type, pay kind, cash group, agreement) call a private update
 * method before storing themselves. That method copies the chosen item's codes into the plain
 * scalar properties that other code reads. Choosing a different fund clears both portfolio
 * selections, which in turn zeroes their ids. EntrustAmount and EntrustAmountView are kept in step
 * through PerHandAmount, and DeepClone copies the declared publicly settable properties into a new
 * instance through their setters.
 */
using System;
using System.Windows;

using HSUCF.WPF.Core;
using AMF.Common;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.BizControl.GridControls;
using AMF.BizControl;
using T.EquityCommon.Entity;
using T.EquityCommon.InterFace;
using O.Menu.MenuCommon;

namespace T.Menu.Trade.FutureIns.Model
{
    /// <summary>
    /// Setters that take a selected item run their update method first and store the item second,
    /// so the derived scalars already hold their new values when the item itself is stored.
    /// </summary>
    public class OpEntrustOrderModel : ViewModelBase
    {

        public OpEntrustOrderModel()
            : base()
        {
            // Starts the agreement list empty so a bound list control has a collection from
            // construction onward.
            CompactIdDataSource = new System.Collections.ObjectModel.ObservableCollection<IComboxItem>();
        }


        /// <summary>
        /// Written by both fund selection paths; assigning it directly does not clear the portfolio
        /// selections, unlike going through FundIdCheckedItem or FundIdValue.
        /// </summary>
        public int FundId
        {
            get { return this.GetValue(() => FundId); }
            set { this.SetValue(() => FundId, value); }
        }

        /// <summary>
        /// Selected fund item; updateFundIdCheckedItem derives FundId from it and may reset both
        /// portfolio selections.
        /// </summary>
        public Ijc_fundCache FundIdCheckedItem
        {
            get { return this.GetValue(() => FundIdCheckedItem); }
            set { updateFundIdCheckedItem(value); this.SetValue(() => FundIdCheckedItem, value); }
        }

        /// <summary>
        /// Fund typed as text; updateFundIdValue parses it into FundId.
        /// </summary>
        public string FundIdValue
        {
            get { return this.GetValue(() => FundIdValue); }
            set { updateFundIdValue(value); this.SetValue(() => FundIdValue, value); }
        }

        public string FundMarketLimit
        {
            get { return this.GetValue(() => FundMarketLimit); }
            set { this.SetValue(() => FundMarketLimit, value); }
        }


        /// <summary>
        /// Asset id of the selected portfolio, written only as a side effect of CombiIdCheckedItem.
        /// </summary>
        public int AssetId
        {
            get { return this.GetValue(() => AssetId); }
            set { this.SetValue(() => AssetId, value); }
        }

        public int CombiId
        {
            get { return this.GetValue(() => CombiId); }
            set { this.SetValue(() => CombiId, value); }
        }

        /// <summary>
        /// Selected portfolio; updateCombiIdCheckedItem copies its CombiId and AssetId, and a fund
        /// change sets this back to null.
        /// </summary>
        public AssetCombo CombiIdCheckedItem
        {
            get { return this.GetValue(() => CombiIdCheckedItem); }
            set { updateCombiIdCheckedItem(value); this.SetValue(() => CombiIdCheckedItem, value); }
        }

        public string CombiIdValue
        {
            get { return this.GetValue(() => CombiIdValue); }
            set { this.SetValue(() => CombiIdValue, value); }
        }

        /// <summary>
        /// InCombiId and InAssetId mirror CombiId and AssetId for the second portfolio, filled from
        /// InCombiIdCheckedItem.
        /// </summary>
        public int InCombiId
        {
            get { return this.GetValue(() => InCombiId); }
            set { this.SetValue(() => InCombiId, value); }
        }
        public int InAssetId
        {
            get { return this.GetValue(() => InAssetId); }
            set { this.SetValue(() => InAssetId, value); }
        }

        /// <summary>
        /// Second portfolio selection, cleared together with CombiIdCheckedItem whenever the fund
        /// changes.
        /// </summary>
        public AssetCombo InCombiIdCheckedItem
        {
            get { return this.GetValue(() => InCombiIdCheckedItem); }
            set { updateInCombiIdCheckedItem(value); this.SetValue(() => InCombiIdCheckedItem, value); }
        }

        public string InCombiIdValue
        {
            get { return this.GetValue(() => InCombiIdValue); }
            set { this.SetValue(() => InCombiIdValue, value); }
        }

        public string CombiMarketLimit
        {
            get { return this.GetValue(() => CombiMarketLimit); }
            set { this.SetValue(() => CombiMarketLimit, value); }
        }

        public string CombiEntrustDirectionLimit
        {
            get { return this.GetValue(() => CombiEntrustDirectionLimit); }
            set { this.SetValue(() => CombiEntrustDirectionLimit, value); }
        }

        public string CombiTradePlatFormLimit
        {
            get { return this.GetValue(() => CombiTradePlatFormLimit); }
            set { this.SetValue(() => CombiTradePlatFormLimit, value); }
        }

        public string CombiStockTypeLimit
        {
            get { return this.GetValue(() => CombiStockTypeLimit); }
            set { this.SetValue(() => CombiStockTypeLimit, value); }
        }

        /// <summary>
        /// Selected security; updateStockCache copies its code, market, name and type, and derives
        /// TradePlatformId from the EntrustDirection current at the moment of selection.
        /// </summary>
        public Ijc_stockCache SelectedStockCache
        {
            get { return this.GetValue(() => SelectedStockCache); }
            set { updateStockCache(value); this.SetValue(() => SelectedStockCache, value); }
        }
        public int MarketNo
        {
            get { return this.GetValue(() => MarketNo); }
            set { this.SetValue(() => MarketNo, value); }
        }

        public string ReportCode
        {
            get { return this.GetValue(() => ReportCode); }
            set { this.SetValue(() => ReportCode, value); }
        }

        public string StockName
        {
            get { return this.GetValue(() => StockName); }
            set { this.SetValue(() => StockName, value); }
        }
        public int StockType
        {
            get { return this.GetValue(() => StockType); }
            set { this.SetValue(() => StockType, value); }
        }

        public int TradePlatformId
        {
            get { return this.GetValue(() => TradePlatformId); }
            set { this.SetValue(() => TradePlatformId, value); }
        }

        /// <summary>
        /// Read by updateStockCache when the platform is derived, so its value at stock-selection
        /// time matters.
        /// </summary>
        public int EntrustDirection
        {
            get { return this.GetValue(() => EntrustDirection); }
            set { this.SetValue(() => EntrustDirection, value); }
        }

        /// <summary>
        /// Selected direction item; updateEntrustDirectionCheckItem copies its EntrustDirection
        /// value, or 0 when cleared.
        /// </summary>
        public EntrustDirectionModel EntrustDirectionCheckItem
        {
            get { return this.GetValue(() => EntrustDirectionCheckItem); }
            set { updateEntrustDirectionCheckItem(value); this.SetValue(() => EntrustDirectionCheckItem, value); }
        }
        public int EntrustDirectionValue
        {
            get { return this.GetValue(() => EntrustDirectionValue); }
            set { this.SetValue(() => EntrustDirectionValue, value); }
        }

        public string PriceType
        {
            get { return this.GetValue(() => PriceType); }
            set { this.SetValue(() => PriceType, value); }
        }

        public string PriceTypeValue
        {
            get { return this.GetValue(() => PriceTypeValue); }
            set { this.SetValue(() => PriceTypeValue, value); }

        }

        /// <summary>
        /// Selected price-type dictionary entry; its SubDicNo becomes PriceType, or an empty string
        /// when cleared.
        /// </summary>
        public IDictionaryCache PriceTypeCheckedItem
        {
            get { return this.GetValue(() => PriceTypeCheckedItem); }
            set { updatePriceTypeCheckedItem(value); this.SetValue(() => PriceTypeCheckedItem, value); }
        }

        public double EntrustPrice
        {
            get { return this.GetValue(() => EntrustPrice); }
            set { this.SetValue(() => EntrustPrice, value); }
        }

        public double InsPrice
        {
            get { return this.GetValue(() => InsPrice); }
            set { this.SetValue(() => InsPrice, value); }
        }

        /// <summary>
        /// Kept in a plain field rather than the base store so UpdateEntrustAmount can change the
        /// amount without re-entering this property's setter.
        /// </summary>
        private Double _entrustAmount = 0;
        /// <summary>
        /// Order quantity in single units. Each real change recomputes EntrustAmountView and then
        /// raises notification for the amount itself.
        /// </summary>
        public double EntrustAmount
        {
            get
            {
                return _entrustAmount;
            }
            set
            {
                // The equality guard stops a repeated assignment of the same value from resyncing
                // the view or raising a change event.
                if (value != _entrustAmount)
                {
                    _entrustAmount = value;
                    UpdateEntrustAmountView();
                    this.OnPropertyChanged(() => EntrustAmount);
                }
            }
        }

        public double UnEntrustAmount
        {
            get { return this.GetValue(() => UnEntrustAmount); }
            set { this.SetValue(() => UnEntrustAmount, value); }
        }

        /// <summary>
        /// These three properties are stored through the base class and read nowhere here: the unit
        /// setting, the unit label, and a digit count. Digits is also handed to the division that
        /// derives EntrustAmountView.
        /// </summary>
        public int OpConfig_EntrustAmountUnit
        {
            get { return this.GetValue(() => OpConfig_EntrustAmountUnit); }
            set { this.SetValue(() => OpConfig_EntrustAmountUnit, value); }
        }

        public string LabelUnit
        {
            get { return this.GetValue(() => LabelUnit); }
            set { this.SetValue(() => LabelUnit, value); }
        }

        public int Digits
        {
            get { return this.GetValue(() => Digits); }
            set { this.SetValue(() => Digits, value); }
        }

        /// <summary>
        /// Same-field technique as _entrustAmount, so UpdateEntrustAmountView can change the hand
        /// count without calling back into UpdateEntrustAmount.
        /// </summary>
        private double _entrustAmountView = 0;
        /// <summary>
        /// Order quantity in hands. Setting it recomputes EntrustAmount as hands times
        /// PerHandAmount, so the two figures always describe the same order.
        /// </summary>
        public double EntrustAmountView
        {
            get
            {
                return _entrustAmountView;
            }
            set
            {
                if (value != _entrustAmountView)
                {
                    _entrustAmountView = value;

                    UpdateEntrustAmount();
                    this.OnPropertyChanged(() => EntrustAmountView);
                }
            }

        }

        /// <summary>
        /// Derives the hand count from the unit amount. It acts only when the stored pair
        /// disagrees, so with PerHandAmount 100 and a view of 3 an amount of 300 leaves the view
        /// alone, while an amount of 250 rewrites the view from 250 and 100 with Digits passed
        /// along.
        /// </summary>
        public void UpdateEntrustAmountView()
        {
            if (_entrustAmount != NumberHelper.DoubleMultiply(_entrustAmountView, PerHandAmount))
            {
                // A zero PerHandAmount yields a view of 0 rather than dividing by zero.
                _entrustAmountView = (PerHandAmount == 0 ? 0d : NumberHelper.DoubleDivision(_entrustAmount, PerHandAmount, Digits));
                this.OnPropertyChanged(() => EntrustAmountView);
            }
        }

        /// <summary>
        /// Derives the unit amount from the hand count, e.g. 4 hands at 100 per hand gives 400.
        /// When PerHandAmount is 0, every view value produces an amount of 0.
        /// </summary>
        public void UpdateEntrustAmount()
        {
            // The check compares the product with the stored amount, so a value already in step
            // raises no event and the two setters cannot ping-pong.
            if (NumberHelper.DoubleMultiply(_entrustAmountView, PerHandAmount) != _entrustAmount)
            {
                _entrustAmount = NumberHelper.DoubleMultiply(_entrustAmountView, PerHandAmount);
                this.OnPropertyChanged(() => EntrustAmount);
            }
        }

        public string InsCheckCode
        {
            get { return this.GetValue(() => InsCheckCode); }
            set { this.SetValue(() => InsCheckCode, value); }
        }



        /// <summary>
        /// Multiplier shared by both conversions. Its setter does not resync EntrustAmount or
        /// EntrustAmountView, so the pair keeps its old values until one of them is written again.
        /// </summary>
        public int PerHandAmount
        {
            get { return this.GetValue(() => PerHandAmount); }
            set { this.SetValue(() => PerHandAmount, value); }
        }

        public double EntrustBalance
        {
            get { return this.GetValue(() => EntrustBalance); }
            set { this.SetValue(() => EntrustBalance, value); }
        }

        /// <summary>
        /// InsId, InsModifyIndex and InsStockID are plain stored values with no logic attached
        /// here.
        /// </summary>
        public int InsId
        {
            get { return this.GetValue(() => InsId); }
            set { this.SetValue(() => InsId, value); }
        }
        public int InsModifyIndex
        {
            get { return this.GetValue(() => InsModifyIndex); }
            set { this.SetValue(() => InsModifyIndex, value); }
        }
        public int InsStockID
        {
            get { return this.GetValue(() => InsStockID); }
            set { this.SetValue(() => InsStockID, value); }
        }

        public int TradeInterfaceType
        {
            get { return this.GetValue(() => TradeInterfaceType); }
            set { this.SetValue(() => TradeInterfaceType, value); }
        }

        public char InvestType
        {
            get { return this.GetValue(() => InvestType); }
            set { this.SetValue(() => InvestType, value); }
        }

        public int TradeOperator
        {
            get { return this.GetValue(() => TradeOperator); }
            set { this.SetValue(() => TradeOperator, value); }
        }

        public int DirectOperator
        {
            get { return this.GetValue(() => DirectOperator); }
            set { this.SetValue(() => DirectOperator, value); }
        }

        public char ExecType
        {
            get { return this.GetValue(() => ExecType); }
            set { this.SetValue(() => ExecType, value); }
        }

        public string TradeSeat
        {
            get { return this.GetValue(() => TradeSeat); }
            set { this.SetValue(() => TradeSeat, value); }
        }

        public string StockholderId
        {
            get { return this.GetValue(() => StockholderId); }
            set { this.SetValue(() => StockholderId, value); }
        }

        public string BindSeat
        {
            get { return this.GetValue(() => BindSeat); }
            set { this.SetValue(() => BindSeat, value); }
        }

        public string InstructionSourceNo
        {
            get { return this.GetValue(() => InstructionSourceNo); }
            set { this.SetValue(() => InstructionSourceNo, value); }
        }

        public char EntrustLaunchType
        {
            get { return this.GetValue(() => EntrustLaunchType); }
            set { this.SetValue(() => EntrustLaunchType, value); }
        }

        public char OptionCoveredFlag
        {
            get { return this.GetValue(() => OptionCoveredFlag); }
            set { this.SetValue(() => OptionCoveredFlag, value); }
        }

        /// <summary>
        /// IsCoveredY and IsCoveredN are two independent flags; nothing in this class keeps them
        /// exclusive or ties them to OptionCoveredFlag.
        /// </summary>
        public bool IsCoveredY
        {
            get { return this.GetValue(() => IsCoveredY); }
            set { this.SetValue(() => IsCoveredY, value); }
        }

        public bool IsCoveredN
        {
            get { return this.GetValue(() => IsCoveredN); }
            set { this.SetValue(() => IsCoveredN, value); }
        }

        public double ContractUnit
        {
            get { return this.GetValue(() => ContractUnit); }
            set { this.SetValue(() => ContractUnit, value); }
        }

        public double EntrustMargin
        {
            get { return this.GetValue(() => EntrustMargin); }
            set { this.SetValue(() => EntrustMargin, value); }
        }

        public String EntrustPriceName
        {
            get { return this.GetValue(() => EntrustPriceName); }
            set { this.SetValue(() => EntrustPriceName, value); }
        }

        public string LockAmount
        {
            get { return this.GetValue(() => LockAmount); }
            set { this.SetValue(() => LockAmount, value); }
        }

        public string UnLockAmount
        {
            get { return this.GetValue(() => UnLockAmount); }
            set { this.SetValue(() => UnLockAmount, value); }
        }

        /// <summary>
        /// 子系统编号 
        /// </summary>
        [ColumnVisible(false)]
        public int SubSysNo
        {
            get { return this.GetValue(() => SubSysNo); }
            set { this.SetValue(() => SubSysNo, value); }
        }

        /// <summary>
        /// 可用数量
        /// </summary>
        [ColumnVisible(false)]
        public double EnableAmount
        {
            get { return this.GetValue(() => EnableAmount); }
            set { this.SetValue(() => EnableAmount, value); }
        }

        /// <summary>
        /// 发送普通委托的 报文包
        /// </summary>
        [ColumnVisible(false)]
        public NormalMainMsgType SendNormalMainMsgType
        {
            get { return this.GetValue(() => SendNormalMainMsgType); }
            set { this.SetValue(() => SendNormalMainMsgType, value); }
        }

        /// <summary>
        /// These auto-properties skip the base store, so writes to them raise no change
        /// notification and a bound view does not refresh on its own.
        /// </summary>
        public double CombiEnableAmount
        {
            get;
            set;
        }

        public double StockholderEnableAmount
        {
            get;
            set;
        }

        public double EnableBalance
        {
            get;
            set;
        }

        public int InsDisplayType
        {
            get;
            set;
        }

        public double MinValue
        {
            get;
            set;
        }

        /// <summary>
        /// 委托来源的委托ID
        /// </summary>
        [ColumnVisible(false)]
        public string SourceSysNo
        {
            get { return this.GetValue(() => SourceSysNo); }
            set { this.SetValue(() => SourceSysNo, value); }
        }

        /// <summary>
        /// 调入的资产单元投资类型
        /// </summary>
        [ColumnVisible(false)]
        public char TransferInInvestType
        {
            get { return this.GetValue(() => TransferInInvestType); }
            set { this.SetValue(() => TransferInInvestType, value); }
        }
        /// <summary>
        /// 调入的资产单元资金账号
        /// </summary>
        [ColumnVisible(false)]
        public int TransferInFundId
        {
            get { return this.GetValue(() => TransferInFundId); }
            set { this.SetValue(() => TransferInFundId, value); }
        }
        /// <summary>
        /// 调入资产单元资产编号 
        /// </summary>
        [ColumnVisible(false)]
        public int TransferInAssetId
        {
            get { return this.GetValue(() => TransferInAssetId); }
            set { this.SetValue(() => TransferInAssetId, value); }
        }
        /// <summary>
        /// 调入资产单元组合编号 
        /// </summary>
        [ColumnVisible(false)]
        public int TransferInCombiId
        {
            get { return this.GetValue(() => TransferInCombiId); }
            set { this.SetValue(() => TransferInCombiId, value); }
        }

        [ColumnVisible(false)]
        public string TransferInCombiMarketLimit
        {
            get { return this.GetValue(() => TransferInCombiMarketLimit); }
            set { this.SetValue(() => TransferInCombiMarketLimit, value); }
        }

        [ColumnVisible(false)]
        public string TransferInCombiTradePlatFormLimit
        {
            get { return this.GetValue(() => TransferInCombiTradePlatFormLimit); }
            set { this.SetValue(() => TransferInCombiTradePlatFormLimit, value); }
        }

        [ColumnVisible(false)]
        public string TransferInCombiEntrustDirectionLimit
        {
            get { return this.GetValue(() => TransferInCombiEntrustDirectionLimit); }
            set { this.SetValue(() => TransferInCombiEntrustDirectionLimit, value); }
        }

        [ColumnVisible(false)]
        public string TransferInCombiStockTypeLimit
        {
            get { return this.GetValue(() => TransferInCombiStockTypeLimit); }
            set { this.SetValue(() => TransferInCombiStockTypeLimit, value); }
        }

        [ColumnVisible(false)]
        public String TransferInInvestTypeValue
        {
            get { return this.GetValue(() => TransferInInvestTypeValue); }
            set { this.SetValue(() => TransferInInvestTypeValue, value); }
        }



        [ColumnVisible(false)]
        public string TransferInCombiIdValue
        {
            get { return this.GetValue(() => TransferInCombiIdValue); }
            set { this.SetValue(() => TransferInCombiIdValue, value); }
        }

        /// <summary>
        /// Unlike the other portfolio selections, this setter stores the item only;
        /// TransferInCombiId and TransferInAssetId are not derived from it.
        /// </summary>
        public AssetCombo TransferInCombiCheckedItem
        {
            get { return this.GetValue(() => TransferInCombiCheckedItem); }
            set { this.SetValue(() => TransferInCombiCheckedItem, value); }
        }

        public System.Collections.ObjectModel.ObservableCollection<IComboxItem> CompactIdDataSource
        {
            get { return this.GetValue(() => CompactIdDataSource); }
            set { this.SetValue(() => CompactIdDataSource, value); }
        }

        /// <summary>
        /// Selected agreement; its DisplayName becomes CompactId, or an empty string when cleared.
        /// </summary>
        public IComboxItem CompactIdSelectItem
        {
            get { return this.GetValue(() => CompactIdSelectItem); }
            set { updateCompactIdSelectItem(value); this.SetValue(() => CompactIdSelectItem, value); }
        }

        /** 协议ID */
        public string CompactId
        {
            get { return this.GetValue(() => CompactId); }
            set { this.SetValue(() => CompactId, value); }
        }
        /// <summary>
        /// Selected cash-group option; its DisplayCode is turned into the one-character
        /// CashGroupProp.
        /// </summary>
        public ComboxItem CashGroupPropSelectItem
        {
            get { return this.GetValue(() => CashGroupPropSelectItem); }
            set { updateCashGroupPropSelectItem(value); this.SetValue(() => CashGroupPropSelectItem, value); }
        }

        /// <summary>
        /// Plain auto-property, so a value set by updateCashGroupPropSelectItem raises no
        /// notification of its own.
        /// </summary>
        public Char CashGroupProp
        { get; set; }
        /// <summary>
        /// Selected pay-kind dictionary entry; its SubDicNo is turned into the one-character
        /// PayKind.
        /// </summary>
        public IDictionaryCache PayKindSelectItem
        {
            get { return this.GetValue(() => PayKindSelectItem); }
            set { updatePayKindSelectItem(value); this.SetValue(() => PayKindSelectItem, value); }
        }

        public Char PayKind
        {
            get { return this.GetValue(() => PayKind); }
            set { this.SetValue(() => PayKind, value); }
        }

        public String PayKindValue
        {
            get { return this.GetValue(() => PayKindValue); }
            set { this.SetValue(() => PayKindValue, value); }
        }

        /// <summary>
        /// Plain field behind NewinsFlag; DeepClone copies it through the public setter.
        /// </summary>
        private char localNewinsFlag;
        public char NewinsFlag
        {
            get { return localNewinsFlag; }
            set { localNewinsFlag = value; }
        }

        /// <summary>
        /// Null clears every copied field to an empty string or 0, so a cleared selection leaves no
        /// stale code behind.
        /// </summary>
        private void updateStockCache(Ijc_stockCache value)
        {

            if (value != null)
            {
                ReportCode = value.ReportCode;
                MarketNo = value.MarketNo;
                StockName = value.StockName;
                StockType = value.StockType;
                // Uses the EntrustDirection held at this moment, so changing the direction
                // afterwards does not recompute the platform.
                TradePlatformId = CommonFunc.GetSpotTradePlatformIdByMarketNo(MarketNo,EntrustDirection, StockType);
            }
            else
            {
                ReportCode = "";
                MarketNo = 0;
                StockName = "";
                StockType = 0;
                TradePlatformId = 0;
            }



        }

        private void updateEntrustDirectionCheckItem(EntrustDirectionModel value)
        {
            if (value != null)
            {
                EntrustDirection = value.EntrustDirection;
            }
            else
            {
                EntrustDirection = 0;
            }
        }

        /// <summary>
        /// A missing item or a null DisplayCode stores '\0'. Convert.ToChar on a string throws
        /// FormatException unless the string is exactly one character, and the exception leaves the
        /// setter before the item is stored.
        /// </summary>
        private void updateCashGroupPropSelectItem(ComboxItem value)
        {
            if (value != null && value.DisplayCode != null)
            {
                CashGroupProp = Convert.ToChar(value.DisplayCode);
            }
            else
            {
                CashGroupProp = '\0';
            }
        }

        /// <summary>
        /// Null stores '\0'. Otherwise SubDicNo goes through Convert.ToChar, and any conversion
        /// failure propagates out of PayKindSelectItem's setter before the item is stored.
        /// </summary>
        private void updatePayKindSelectItem(IDictionaryCache value)
        {
            if (value != null)
            {
                PayKind = Convert.ToChar(value.SubDicNo);
            }
            else
            {
                PayKind = '\0';
            }

        }

        /// <summary>
        /// The agreement id is taken from the item's DisplayName text.
        /// </summary>
        private void updateCompactIdSelectItem(IComboxItem value)
        {
            if (value != null)
            {
                CompactId = value.DisplayName;
            }
            else
            {
                CompactId = "";
            }
        }

        /// <summary>
        /// The dictionary sub-number is stored unchanged as the price-type code.
        /// </summary>
        private void updatePriceTypeCheckedItem(IDictionaryCache value)
        {
            if (value != null)
            {
                PriceType = value.SubDicNo;
            }
            else
            {
                PriceType = "";
            }
        }

        /// <summary>
        /// Selecting the fund that is already current changes nothing, so the portfolio picks
        /// survive a re-selection of the same fund.
        /// </summary>
        private void updateFundIdCheckedItem(Ijc_fundCache value)
        {
            if (value != null)
            {
                if (this.FundId != value.FundId)
                {
                    // Both portfolio items are cleared before FundId moves, which zeroes CombiId,
                    // AssetId, InCombiId and InAssetId through their own update methods, so ids
                    // from the old fund never sit beside the new FundId.
                    this.CombiIdCheckedItem = null;
                    this.InCombiIdCheckedItem = null;                    
                    this.FundId = value.FundId;
                }
            }
            else
            {
                // A null fund sets FundId to 0 but leaves both portfolio selections as they were.
                FundId = 0;
            }


        }

        /// <summary>
        /// Blank or whitespace text sets FundId to 0 without clearing the portfolios. Text that is
        /// not a valid Int32, such as a partial search, counts as fund 0.
        /// </summary>
        private void updateFundIdValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) this.FundId = 0;
            else
            {
                int fundid;
                // On a parse failure TryParse leaves fundid at 0, so "12a" behaves like fund 0: it
                // clears the portfolios when the current FundId is not 0.
                int.TryParse(value, out fundid);
                // Example: with FundId 5, the text "8" clears both portfolios and sets 8, while
                // the text "5" does nothing.
                if (this.FundId != fundid)
                {
                    this.CombiIdCheckedItem = null;
                    this.InCombiIdCheckedItem = null;
                    this.FundId = fundid; 
                }
            }

        }

        /// <summary>
        /// A non-null item needs a non-null CombiCache, since both ids are read from it without a
        /// check.
        /// </summary>
        private void updateCombiIdCheckedItem(AssetCombo value)
        {
            if (value != null)
            {
                CombiId = value.CombiCache.CombiId;
                AssetId = value.CombiCache.AssetId;
            }
            else
            {
                CombiId = 0;
                AssetId = 0;
            }

        }

        /// <summary>
        /// Same contract as updateCombiIdCheckedItem, applied to the inbound portfolio fields.
        /// </summary>
        private void updateInCombiIdCheckedItem(AssetCombo value)
        {
            if (value != null)
            {
                InCombiId = value.CombiCache.CombiId;
                InAssetId = value.CombiCache.AssetId;
            }
            else
            {
                InCombiId = 0;
                InAssetId = 0;
            }
        }

        /// <summary>
        /// Builds a copy by reading each property declared on this class and writing it to a new
        /// instance through its setter.
        /// </summary>
        public OpEntrustOrderModel DeepClone()
        {
            OpEntrustOrderModel other = new OpEntrustOrderModel();
            Type thisType = this.GetType();
            // DeclaredOnly limits the copy to properties declared here, so state held only by the
            // base class is not copied by this loop.
            System.Reflection.PropertyInfo[] properties = thisType.GetProperties(
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic
                | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
            // Reference-type values such as CompactIdDataSource and the selected items are
            // assigned as the same objects, so the clone shares them with the source.
            foreach (var pi in properties)
            {
                var value = pi.GetValue(this, null);
                // GetSetMethod() without arguments returns only a public setter, so a property
                // without one is skipped.
                var sm = pi.GetSetMethod();
                if (sm != null)
                {
                    // Writing through setters runs their update methods on the clone. For example,
                    // setting CombiIdCheckedItem rewrites CombiId and AssetId, and the
                    // entrust-amount setters resync each other. The final values can therefore
                    // depend on the order GetProperties returns, which .NET does not fix.
                    pi.SetValue(other, value, null);
                }
            }
            return other;
        }
    }
}
