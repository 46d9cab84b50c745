/*
 * Keeps one shared instance, created on first request, that answers three questions from the
 * client caches registered in GContext. It tells whether a contract is in the basic stock cache,
 * which position side an entrust direction maps to, and what futures details a contract has. Each
 * lookup passes refresh false and asks GContext for the reader at call time.
 */
using AMF.Cache.Basic;
using AMF.Cache.DerCache;
using AMF.GlobalContext;

namespace T.Menu.Trade.FutureIns.Service
{
    /// <summary>
    /// 期货公共服务：合约校验、持仓类型、期货信息
    /// </summary>
    public class FutureCommonService
    {
        #region 单例属性
        static FutureCommonService instance;
        static object singleLock = new object();

        /// <summary>
        /// Every call takes the lock, so concurrent first callers still create only one instance,
        /// and later calls return that same object.
        /// </summary>
        public static FutureCommonService GetService()
        {
            lock (singleLock)
            {
                if (instance == null)
                {
                    instance = new FutureCommonService();
                }
            }
            return instance;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 合约是否有效：证券缓存中存在该合约
        /// </summary>
        /// <param name="stockCache"></param>
        /// <returns></returns>
        public bool CheckStockValidNS(Ijc_stockCache stockCache)
        {
            // A null argument or an empty code returns false without touching the cache.
            if (stockCache == null || string.IsNullOrEmpty(stockCache.ReportCode))
            {
                return false;
            }
            // The cached row counts only if its ReportCode equals the one asked for. With the
            // host's in-memory cache, IF2601 on market 7 gives true, while IF2601 on market 1
            // finds no row, gets an empty row with a null code, and so gives false.
            Ijc_stockCache held = GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_stock.GetPK(stockCache.ReportCode, stockCache.MarketNo, false);
            return held.ReportCode == stockCache.ReportCode;
        }

        /// <summary>
        /// 委托方向对应的持仓类型：买入开仓32、卖出平仓33为多头'1'，卖出开仓34、买入平仓35为空头'2'
        /// </summary>
        /// <param name="entrustDirection"></param>
        /// <param name="stockType"></param>
        /// <returns></returns>
        public char GetPositionType(int entrustDirection, int stockType)
        {
            // Any direction outside 32 to 35, such as exercise 28 or covered lock 63 in the host's
            // table, returns '\0'.
            switch (entrustDirection)
            {
                case 32:
                case 33:
                    return '1';
                case 34:
                case 35:
                    return '2';
                default:
                    return '\0';
            }
        }

        /// <summary>
        /// 期货信息 ys_futuresinfo
        /// </summary>
        /// <param name="reportCode"></param>
        /// <param name="marketNo"></param>
        /// <returns></returns>
        public Iys_futuresinfoCache GetFutureInfo(string reportCode, int marketNo)
        {
            // The cache key takes the market first and the code second, the reverse of this
            // method's parameters. With the host's cache, an unknown contract comes back as an
            // empty row whose IsNull() is true rather than as null.
            return GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(marketNo, reportCode, false);
        }
        #endregion
    }
}
