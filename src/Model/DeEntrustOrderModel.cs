/*
 * Holds the state of a futures order-entry form: fund, asset unit, combination, traded security,
 * incoming and rollover securities, buy/sell directions, price types, prices and amounts. Every
 * property reads and writes through the base class's GetValue/SetValue, keyed by the lambda that
 * names the property. Several selection setters first call a private update method that fills
 * related scalar properties, so the derived values change before the selection itself is stored.
 * DeepClone copies each declared property that has a public setter onto a new instance, so those
 * update methods run again while the clone is filled.
 */
using AMF.BizControl;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.Cache.DerCache;
using O.Menu.MenuCommon;
using System;
using System.Reflection;

namespace T.Menu.Trade.FutureIns.Model
{
    /// <summary>
    /// View model for one order entry; most properties only store a value, and derived ones are
    /// kept in step by the update methods in the function region.
    /// </summary>
    public class DeEntrustOrderModel : ViewModelBase
    {
        #region property



        /// <summary>
        /// Written by both the FundIdCheckedItem and FundIdValue setters, so whichever of those ran
        /// last decides the value.
        /// </summary>
        public int FundId
        {
            get { return GetValue(() => FundId); }
            set { SetValue(() => FundId, value); }
        }

        /// <summary>
        /// 选择的基金
        /// </summary>
        public AMF.Cache.Basic.Ijc_fundCache FundIdCheckedItem
        {
            get { return GetValue(() => FundIdCheckedItem); }
            // FundId is refreshed from the chosen fund before the selection is stored; a null
            // selection leaves FundId at 0.
            set { updateFundIdCheckedItem(value); SetValue(() => FundIdCheckedItem, value); }
        }

        /// <summary>
        /// 基金代码模糊查找文本
        /// </summary>
        public string FundIdValue
        {
            get { return GetValue(() => FundIdValue); }
            // The fund text is converted to FundId before it is stored; text that is no number
            // gives FundId 0.
            set { updateFundIdValue(value); SetValue(() => FundIdValue, value); }
        }



        /// <summary>
        /// 基金可交易的市场
        /// </summary>
        public string FundMarketLimit
        {
            // Stored as given; no setter in this class derives it from the chosen fund.
            get { return GetValue(() => FundMarketLimit); }
            set { SetValue(() => FundMarketLimit, value); }
        }

        /// <summary>
        /// 资产单元编号
        /// </summary>
        public int AssetId
        {
            // Set together with CombiId whenever CombiIdCheckedItem is assigned.
            get { return GetValue(() => AssetId); }
            set { SetValue(() => AssetId, value); }
        }


        /// <summary>
        /// 组合代码
        /// </summary>
        public int CombiId
        {
            get { return GetValue(() => CombiId); }
            set { SetValue(() => CombiId, value); }

        }

        /// <summary>
        /// 所选择组合
        /// </summary>
        public AMF.BizControl.AssetCombo CombiIdCheckedItem
        {
            get { return GetValue(() => CombiIdCheckedItem); }
            // CombiId and AssetId are both taken from the combination's CombiCache before the
            // selection is stored; null clears both to 0.
            set { updateCombiIdCheckedItem(value); SetValue(() => CombiIdCheckedItem, value); }
        }

        /// <summary>
        /// 组合代码模糊查找文本
        /// </summary>
        public string CombiIdValue
        {
            get { return GetValue(() => CombiIdValue); }
            // Unlike FundIdValue, this search text does not parse into CombiId; it is stored
            // unchanged.
            set { SetValue(() => CombiIdValue, value); }
        }

        /// <summary>
        /// 投资组合可交易的市场
        /// </summary>
        public string CombiMarketLimit
        {
            get { return GetValue(() => CombiMarketLimit); }
            set { SetValue(() => CombiMarketLimit, value); }
        }

        /// <summary>
        /// 投资组合支持的买卖类型
        /// </summary>
        public string CombiEntrustDirectionLimit
        {
            get { return GetValue(() => CombiEntrustDirectionLimit); }
            set { SetValue(() => CombiEntrustDirectionLimit, value); }
        }

        /// <summary>
        /// 投资组合支持的交易接口
        /// </summary>
        public string CombiTradePlatFormLimit
        {
            get { return GetValue(() => CombiTradePlatFormLimit); }
            set { SetValue(() => CombiTradePlatFormLimit, value); }
        }

        /// <summary>
        /// 投资组合支持的证券类型
        /// </summary>
        public string CombiStockTypeLimit
        {
            get { return GetValue(() => CombiStockTypeLimit); }
            set { SetValue(() => CombiStockTypeLimit, value); }
        }


        /// <summary>
        /// Plain stored value, not derived from any selection here.
        /// </summary>
        public string FuturesInvestTypeLimit
        {
            get { return GetValue(() => FuturesInvestTypeLimit); }
            set { SetValue(() => FuturesInvestTypeLimit, value); }
        }

        /// <summary>
        /// 所选择交易证券信息
        /// </summary>
        public Ijc_stockCache SelectedStockCache
        {
            get { return GetValue(() => SelectedStockCache); }
            // Assigning a security refreshes ReportCode, MarketNo, StockName, StockType and
            // TradePlatformId first, and null resets all five.
            set { updateStockCache(value); SetValue(() => SelectedStockCache, value); }
        }

        /// <summary>
        /// 市场编号
        /// </summary>
        public int MarketNo
        {
            // Overwritten each time SelectedStockCache is assigned, so a direct write lasts only
            // until the next security selection.
            get { return GetValue(() => MarketNo); }
            set { SetValue(() => MarketNo, value); }
        }

        /// <summary>
        /// 上报编号
        /// </summary>
        public string ReportCode
        {
            get { return GetValue(() => ReportCode); }
            set { SetValue(() => ReportCode, value); }
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName
        {
            get { return GetValue(() => StockName); }
            set { SetValue(() => StockName, value); }
        }

        /// <summary>
        /// 入库证券名称
        /// </summary>
        public string InStockName
        {
            get { return GetValue(() => InStockName); }
            set { SetValue(() => InStockName, value); }
        }


        /// <summary>
        /// 证券类型Id
        /// </summary>
        public int StockType
        {
            get { return GetValue(() => StockType); }
            set { SetValue(() => StockType, value); }
        }


        /// <summary>
        /// 交易平台
        /// </summary>
        public int TradePlatformId
        {
            get { return GetValue(() => TradePlatformId); }
            // Derived from MarketNo when a security is selected; it becomes 0 when the selection
            // is cleared.
            set { SetValue(() => TradePlatformId, value); }
        }


        /// <summary>
        /// 买卖方向
        /// </summary>
        public int EntrustDirection
        {
            // Written by three paths: EntrustDirectionCheckItem, EntrustDirectionValue, and direct
            // assignment.
            get { return GetValue(() => EntrustDirection); }
            set { SetValue(() => EntrustDirection, value); }
        }

        /// <summary>
        /// 业务方向对象
        /// </summary>
        public EntrustDirectionModel EntrustDirectionCheckItem
        {
            get { return GetValue(() => EntrustDirectionCheckItem); }
            // EntrustDirection and InEntrustDirection follow the chosen item before it is stored.
            set { updateEntrustDirectionCheckItem(value); SetValue(() => EntrustDirectionCheckItem, value); }
        }


        /// <summary>
        /// 买卖方向UI值
        /// </summary>
        public int EntrustDirectionValue
        {
            get { return GetValue(() => EntrustDirectionValue); }
            // The UI value is copied into EntrustDirection and may also set InEntrustDirection
            // before it is stored.
            set { updateInEntrustDirection(value); SetValue(() => EntrustDirectionValue, value); }
        }

        /// <summary>
        /// 委托价格类型选中值对象
        /// </summary>
        public IDictionaryCache PriceTypeCheckedItem
        {
            get { return GetValue(() => PriceTypeCheckedItem); }
            // PriceType follows the selected dictionary item's SubDicNo, or becomes empty on null.
            set { updatePriceTypeCheckedItem(value); SetValue(() => PriceTypeCheckedItem, value); }
        }

        /// <summary>
        ///委托价格类型
        /// </summary>
        public string PriceType
        {
            get { return GetValue(() => PriceType); }
            // Holds the SubDicNo string of PriceTypeCheckedItem whenever that item is assigned.
            set { SetValue(() => PriceType, value); }

        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return GetValue(() => EntrustPrice); }
            set { SetValue(() => EntrustPrice, value); }
        }


        /// <summary>
        /// 入库价格
        /// </summary>
        public double InsPrice
        {
            get { return GetValue(() => InsPrice); }
            set { SetValue(() => InsPrice, value); }
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public double EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        /// <summary>
        /// 最小交易量
        /// </summary>
        public double MinVolume
        {
            get { return GetValue(() => MinVolume); }
            set { SetValue(() => MinVolume, value); }

        }

        /// <summary>
        /// 委托金额
        /// </summary>
        public double EntrustBalance
        {
            get { return GetValue(() => EntrustBalance); }
            set { SetValue(() => EntrustBalance, value); }
        }

        /// <summary>
        /// 入库Id:修改时需要
        /// </summary>
        public int InsId
        {
            get { return GetValue(() => InsId); }
            set { SetValue(() => InsId, value); }
        }

        /// <summary>
        /// 入库序号
        /// </summary>
        public int InsModifyIndex
        {
            get { return GetValue(() => InsModifyIndex); }
            set { SetValue(() => InsModifyIndex, value); }
        }

        /// <summary>
        /// Plain stored value; nothing in this class sets it.
        /// </summary>
        public int InsStockID
        {
            get { return GetValue(() => InsStockID); }
            set { SetValue(() => InsStockID, value); }

        }


        /// <summary>
        /// 交易接口类型
        /// </summary>
        public int TradeInterfaceType
        {
            get { return GetValue(() => TradeInterfaceType); }
            set { SetValue(() => TradeInterfaceType, value); }

        }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char InvestType
        {
            // Not derived from InvestTypeCheckedItem; callers must set it themselves.
            get { return GetValue(() => InvestType); }
            set { SetValue(() => InvestType, value); }
        }


        /// <summary>
        /// 所选择套保类型字面
        /// </summary>
        public string InvestTypeValue
        {
            get { return GetValue(() => InvestTypeValue); }
            set { SetValue(() => InvestTypeValue, value); }

        }

        /// <summary>
        /// 所选择套保类型
        /// </summary>
        public IDictionaryCache InvestTypeCheckedItem
        {
            get { return GetValue(() => InvestTypeCheckedItem); }
            // Stored only; InvestType and InvestTypeValue are not updated from it.
            set { SetValue(() => InvestTypeCheckedItem, value); }

        }

        /// <summary>
        /// 交易员
        /// </summary>
        public int TradeOperator
        {
            get { return GetValue(() => TradeOperator); }
            set { SetValue(() => TradeOperator, value); }
        }

        /// <summary>
        /// 直接录入人
        /// </summary>
        public int DirectOperator
        {
            get { return GetValue(() => DirectOperator); }
            set { SetValue(() => DirectOperator, value); }
        }

        /// <summary>
        /// 交易席位
        /// </summary>
        public string TradeSeat
        {
            get { return GetValue(() => TradeSeat); }
            set { SetValue(() => TradeSeat, value); }
        }



        /// <summary>
        /// 入库价格类型
        /// </summary>
        public char InsPriceType
        {
            get { return GetValue(() => InsPriceType); }
            set { SetValue(() => InsPriceType, value); }
        }

        /// <summary>
        /// 证券账户
        /// </summary>
        public string StockHolder
        {
            get { return GetValue(() => StockHolder); }
            set { SetValue(() => StockHolder, value); }
        }


        /// <summary>
        /// 委托发起类型:区分手工和自动
        /// </summary>
        public char EntrustLaunchType
        {
            get { return GetValue(() => EntrustLaunchType); }
            set { SetValue(() => EntrustLaunchType, value); }
        }

        /// <summary>
        /// 入库证券上报编号
        /// </summary>
        public string InReportCode
        {
            get { return GetValue(() => InReportCode); }
            set { SetValue(() => InReportCode, value); }
        }

        /// <summary>
        /// 被换券名称
        /// </summary>
        public string RolloverStockName
        {
            get { return GetValue(() => RolloverStockName); }
            set { SetValue(() => RolloverStockName, value); }
        }

        /// <summary>
        /// 被换券代码
        /// </summary>
        public string RolloverStockCode
        {
            get { return GetValue(() => RolloverStockCode); }
            set { SetValue(() => RolloverStockCode, value); }
        }

        /// <summary>
        /// 所选择入库证券
        /// </summary>
        public Ijc_stockCache SelectedInStockCache
        {
            get { return GetValue(() => SelectedInStockCache); }
            // InReportCode and InStockName are refreshed from the incoming security first, and
            // null clears both to empty strings.
            set { updateInStockCache(value); SetValue(() => SelectedInStockCache, value); }
        }


        /// <summary>
        /// 保存所选择的被换券
        /// </summary>
        public Ijc_stockCache RolloverStockCache
        {
            get { return GetValue(() => RolloverStockCache); }
            // Stored only; RolloverStockName and RolloverStockCode are not filled from it.
            set { SetValue(() => RolloverStockCache, value); }
        }


        /// <summary>
        ///入库买卖方向
        /// </summary>
        public int InEntrustDirection
        {
            get { return GetValue(() => InEntrustDirection); }
            // Set from the entrust direction for 33 and 35 only; for other directions it keeps its
            // previous value.
            set { SetValue(() => InEntrustDirection, value); }
        }


        /// <summary>
        /// 入库委托价格
        /// </summary>
        public double InEntrustPrice
        {
            get { return GetValue(() => InEntrustPrice); }
            set { SetValue(() => InEntrustPrice, value); }
        }

        /// <summary>
        /// 入库数量
        /// </summary>
        public double InsAmount
        {
            get { return GetValue(() => InsAmount); }
            set { SetValue(() => InsAmount, value); }
        }

        /// <summary>
        /// 出库出库委托量
        /// </summary>
        public double InsOutEntrustAmount
        {
            get { return GetValue(() => InsOutEntrustAmount); }
            set { SetValue(() => InsOutEntrustAmount, value); }
        }

        /// <summary>
        /// 入库入库委托量
        /// </summary>
        public double InsInEntrustAmount
        {
            get { return GetValue(() => InsInEntrustAmount); }
            set { SetValue(() => InsInEntrustAmount, value); }
        }


        /// <summary>
        /// 入库最大价格
        /// </summary>
        public double InMaxPrice
        {
            get { return GetValue(() => InMaxPrice); }
            set { SetValue(() => InMaxPrice, value); }
        }

        /// <summary>
        /// 被换券最大价格
        /// </summary>
        public double OutMaxPrice
        {
            get { return GetValue(() => OutMaxPrice); }
            set { SetValue(() => OutMaxPrice, value); }
        }

        /// <summary>
        /// 被换券委托量
        /// </summary>
        public double OutEntrustAmount
        {
            get { return GetValue(() => OutEntrustAmount); }
            set { SetValue(() => OutEntrustAmount, value); }
        }


        /// <summary>
        /// 入库证券委托量
        /// </summary>
        public double InEntrustAmount
        {
            get { return GetValue(() => InEntrustAmount); }
            set { SetValue(() => InEntrustAmount, value); }
        }

        /// <summary>
        /// 平仓方向
        /// </summary>
        public char ClosedEntrustDirection
        {
            get { return GetValue(() => ClosedEntrustDirection); }
            set { SetValue(() => ClosedEntrustDirection, value); }
        }


        /// <summary>
        /// 平仓方向UI
        /// </summary>
        public string ClosedEntrustDirectionValue
        {
            get { return GetValue(() => ClosedEntrustDirectionValue); }
            set { SetValue(() => ClosedEntrustDirectionValue, value); }
        }


        /// <summary>
        /// 平仓方向模型数据
        /// </summary>
        public IDictionaryCache ClosedEntrustDirectionCheckedItem
        {
            get { return GetValue(() => ClosedEntrustDirectionCheckedItem); }
            // Stored only; ClosedEntrustDirection and its UI text are not derived from it.
            set { SetValue(() => ClosedEntrustDirectionCheckedItem, value); }
        }


        #endregion

        #region function

        /// <summary>
        /// Copies the selected security's identifying fields into the scalar properties that the
        /// rest of the form binds to.
        /// </summary>
        private void updateStockCache(Ijc_stockCache value)
        {
            if (value != null)
            {
                ReportCode = value.ReportCode;
                MarketNo = value.MarketNo;
                StockName = value.StockName;
                StockType = value.StockType;
                // Reads MarketNo after the line above has set it, so the platform always matches
                // the new security's market.
                TradePlatformId = CommonFunc.GetFutureTradePlatformIdByMarketNo(MarketNo);
            }
            else
            {
                // Clearing uses empty strings and zeros rather than null, so bound text fields
                // show blank.
                ReportCode = "";
                MarketNo = 0;
                StockName = "";
                StockType = 0;
                TradePlatformId = 0;
            }
        }

        /// <summary>
        /// Only the code and name of the incoming security are mirrored; its market and type are
        /// not copied.
        /// </summary>
        private void updateInStockCache(Ijc_stockCache value)
        {
            if (value != null)
            {
                InReportCode = value.ReportCode;
                InStockName = value.StockName;
            }
            else
            {
                InReportCode = "";
                InStockName = "";
            }
        }


        /// <summary>
        /// Maps a price-type dictionary entry to its SubDicNo string.
        /// </summary>
        private void updatePriceTypeCheckedItem(AMF.Cache.IDictionaryCache value)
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
        /// Keeps EntrustDirection equal to the UI value and derives the paired incoming direction:
        /// 33 gives InEntrustDirection 32, 35 gives 34.
        /// </summary>
        private void updateInEntrustDirection(int value)
        {
            EntrustDirection = value;
            // With no default branch, a value such as 40 sets EntrustDirection to 40 and leaves
            // InEntrustDirection as it was.
            switch (value)
            {
                case 33:
                    InEntrustDirection = 32;
                    break;
                case 35:
                    InEntrustDirection = 34;
                    break;
            }
        }

        /// <summary>
        /// 深克隆
        /// </summary>
        /// <returns></returns>
        public DeEntrustOrderModel DeepClone()
        {

            // A fresh model starts with the base class defaults; only the properties copied below
            // carry this instance's values.
            DeEntrustOrderModel cloneObject = new DeEntrustOrderModel();
            Type tp = this.GetType();

            // DeclaredOnly limits the copy to properties declared in this class, so any state held
            // by properties of ViewModelBase is not copied.
            PropertyInfo[] properties =
                tp.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance |
                                 BindingFlags.Public);
            foreach (var pInfo in properties)
            {
                // The getter runs for every property found, including those skipped below for
                // lacking a public setter.
                var pValue = pInfo.GetValue(this, null);
                // GetSetMethod() without arguments returns only a public set accessor, so
                // properties with non-public setters are never copied.
                var pSetMethod = pInfo.GetSetMethod();
                if (pSetMethod != null)
                {
                    // Assigning through the property runs its setter, so selection setters call
                    // their update methods on the clone. For example, copying SelectedStockCache
                    // rewrites the clone's ReportCode and MarketNo. Reference values such as the
                    // cache objects are assigned as references, so the clone and the source point
                    // to the same instances.
                    pInfo.SetValue(cloneObject, pValue, null);
                }
            }
            // The property order from GetProperties is not specified, so a derived property may be
            // copied before or after its source; both come from this instance's values.
            return cloneObject;

        }


        /// <summary>
        /// Maps the selected fund to FundId, and null maps to 0.
        /// </summary>
        private void updateFundIdCheckedItem(AMF.Cache.Basic.Ijc_fundCache value)
        {
            if (value != null)
            {
                // Copies the id from the fund cache entry; it is not checked against any list of
                // funds here.
                FundId = value.FundId;
            }
            else
            {
                FundId = 0;
            }
        }

        /// <summary>
        /// Null, empty or whitespace text, and text that is not an Int32, such as a partial search,
        /// clear FundId to 0.
        /// </summary>
        private void updateFundIdValue(string value)
        {
            int fundId;
            // int.TryParse with default styles accepts surrounding spaces, so " 7 " gives FundId
            // 7, while "12a" gives 0.
            if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, out fundId))
                FundId = 0;
            else
                FundId = fundId;
        }

        /// <summary>
        /// 选中的组合
        /// </summary>
        /// <param name="value"></param>
        private void updateCombiIdCheckedItem(AMF.BizControl.AssetCombo value)
        {
            if (value != null)
            {
                // Both ids come from the same CombiCache, so CombiId and AssetId always change
                // together on this path.
                CombiId = value.CombiCache.CombiId;
                AssetId = value.CombiCache.AssetId;
            }
            else
            {
                CombiId = 0;
                AssetId = 0;
            }
        }


        private void updateEntrustDirectionCheckItem(AMF.BizControl.EntrustDirectionModel value)
        {
            if (value != null)
            {
                EntrustDirection = value.EntrustDirection;
                // Uses the same 33→32 and 35→34 pairing as updateInEntrustDirection; any other
                // direction leaves InEntrustDirection unchanged.
                if (value.EntrustDirection == 33)
                    InEntrustDirection = 32;
                else if (value.EntrustDirection == 35)
                    InEntrustDirection = 34;
            }
            else
            {
                // Null clears both directions to 0, while the EntrustDirectionValue path has no
                // such reset because an int is never null.
                EntrustDirection = 0;
                InEntrustDirection = 0;
            }
        }

        #endregion


    }
}
