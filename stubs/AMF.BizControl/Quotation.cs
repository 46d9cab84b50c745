// Stand-in for the client's quotation service: snapshots kept by code and market.
using System.Collections.Generic;

namespace AMF.QuotationService
{
    public enum ProxyQuotationType
    {
        Fund,
        ViewModel,
        Instrustment
    }

    public interface IQuotationCache
    {
        bool Valid { get; }
        double UplimitedPrice { get; }
        double DownlimitedPrice { get; }
        double PreClosePrice { get; }
        double LastPrice { get; }
        double PreSettlePrice { get; }
    }

    public interface IQuotationService
    {
        IQuotationCache GetSnapShot(string reportCode, int marketNo, bool isSubscribe, ProxyQuotationType proxyType, bool isWait);
    }

    public class QuotationSnapshot : IQuotationCache
    {
        public string ReportCode { get; set; }
        public int MarketNo { get; set; }
        public bool Valid { get; set; }
        public double UplimitedPrice { get; set; }
        public double DownlimitedPrice { get; set; }
        public double PreClosePrice { get; set; }
        public double LastPrice { get; set; }
        public double PreSettlePrice { get; set; }
        /// <summary>最新成交量，行情面板点击数量时取用</summary>
        public double Volume { get; set; }
    }

    /// <summary>
    /// 行情快照：一行一个合约，未找到时返回无效快照
    /// </summary>
    public class QuotationService : IQuotationService
    {
        private readonly Dictionary<string, QuotationSnapshot> snapshots = new Dictionary<string, QuotationSnapshot>();

        public void Put(QuotationSnapshot snapshot)
        {
            snapshot.Valid = true;
            snapshots[snapshot.MarketNo + "|" + snapshot.ReportCode] = snapshot;
        }

        public IQuotationCache GetSnapShot(string reportCode, int marketNo, bool isSubscribe, ProxyQuotationType proxyType, bool isWait)
        {
            QuotationSnapshot snapshot;
            if (snapshots.TryGetValue(marketNo + "|" + reportCode, out snapshot))
            {
                return snapshot;
            }
            return new QuotationSnapshot { ReportCode = reportCode, MarketNo = marketNo, Valid = false };
        }
    }
}
