// Stand-in for the client's T.EquityCommon controls: the futures contract combo and the quote events.
using System;
using AMF.BizControl;
using AMF.Cache.Basic;

namespace T.EquityCommon.Control
{
    /// <summary>
    /// 期货合约下拉框：期货信息里有的合约
    /// </summary>
    public class ComboStockHorizontalFuture : ComboStockHorizontal
    {
        protected override bool Accepts(jc_stockRow stock)
        {
            return !Cache.FuturesInfos.GetPK(stock.MarketNo, stock.ReportCode).IsNull();
        }

        /// <summary>
        /// 清除筛选，重新从缓存读取合约
        /// </summary>
        public void ClearFilterCache()
        {
            Reload();
        }
    }
}

namespace T.EquityCommon.View
{
    public class NumClickEventArgs : EventArgs
    {
        public double Number { get; set; }
    }

    public class QuotationChangeEventArgs : EventArgs
    {
        public string StockCode { get; set; }
        public int MarketNo { get; set; }
        public double Price { get; set; }
    }
}

namespace T.EquityCommon.Qn
{
    /// <summary>
    /// The module imports this namespace without using anything in it.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}

namespace T.EquityCommon.Base
{
    /// <summary>
    /// The module imports this namespace without using anything in it.
    /// </summary>
    internal static class NamespaceHolder
    {
    }
}
