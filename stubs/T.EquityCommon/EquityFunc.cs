// Stand-in for the client's T.EquityCommon helpers: seats, stockholders, lot sizes, option ticks and margin.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AMF.Cache.Basic;
using AMF.GlobalContext;
using T.EquityCommon.Entity;

namespace T.EquityCommon
{
    /// <summary>
    /// The caches hold no seats or stockholder accounts, so the plainest rule is taken: a fund has
    /// one stockholder account per market (fund code + market no) and a market one seat per
    /// platform (market no + platform no).
    /// </summary>
    public static class TEquityFunc
    {
        public static IEnumerable<ComboxItem> GetTradeSeatCollection(int tradePlatformId, int fundId, int combiId, int marketNo)
        {
            string seat = marketNo.ToString("00") + tradePlatformId.ToString("000");
            return new List<ComboxItem> { new ComboxItem { DisplayCode = seat, DisplayName = seat } };
        }

        public static string GetBindSeat(int fundId, int combiId, int marketNo, int tradePlatformId, string stockholderId, string seat)
        {
            return GetTradeSeatCollection(tradePlatformId, fundId, combiId, marketNo).First().DisplayCode;
        }

        public static ObservableCollection<ComboxItem> LoadStockHolder(int fundId, int combiId, int marketNo, ref int selectedIndex)
        {
            ObservableCollection<ComboxItem> holders = new ObservableCollection<ComboxItem>();
            Ijc_fundCache fund = GContext.Get<IClientCacheReader>().jc_fund.GetPK(fundId);
            if (!string.IsNullOrEmpty(fund.FundCode))
            {
                string holder = fund.FundCode + marketNo.ToString("00");
                holders.Add(new ComboxItem { DisplayCode = holder, DisplayName = holder });
                selectedIndex = 0;
            }
            return holders;
        }
    }

    public class BusinessComm
    {
        private static readonly BusinessComm instance = new BusinessComm();

        public static BusinessComm GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 最小委托单位：股票（证券类型 1）100 股，其余 1
        /// </summary>
        public int GetminVolume(int stockType, int entrustDirection, int marketNo, string reportCode, bool isInStock, int tradePlatformId)
        {
            return stockType == 1 ? 100 : 1;
        }
    }

    public static class PriceIntervalsService
    {
        /// <summary>
        /// 最小报价单位：期权（证券类型 60、61）0.0001 元，基金（55、58）0.001 元，其余 0.01 元
        /// </summary>
        public static double GetOpPriceInterval(int marketNo, int entrustDirection, int stockType, string reportCode)
        {
            if (stockType == 60 || stockType == 61)
            {
                return 0.0001;
            }
            return stockType == 55 || stockType == 58 ? 0.001 : 0.01;
        }
    }

    public static class OptionAvailable
    {
        /// <summary>
        /// 卖出开仓保证金，取交易所公式的简化：(期权昨收 + 12% × 标的昨结算) × 合约单位 × 张数
        /// </summary>
        public static double GetOptionMarginUse(AvailableInParam param)
        {
            double contractUnit = GContext.Get<AMF.Cache.EquityCache.IClientCacheReader>().qy_optioninfo.GetPK(param.MarketNo, param.ReportCode).ContractUnit;
            return Math.Round((param.YesterdayClosePrice + 0.12 * param.UnderlyingSettlePrice) * contractUnit * param.InsAmount, 2);
        }
    }
}
