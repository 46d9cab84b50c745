/*
 * Defines string constants that act as named handles: one for a quotation snapshot, and the rest
 * for order-entry views, a condition control and order-entry view models. Each value is a dotted,
 * type-like name under the SpotIns namespace, while the class itself sits in FutureIns. Any code
 * that looks a handle up by string must match the value exactly as written. The split into a
 * general region and an order-entry region is only for grouping, and nothing in the class depends
 * on that layout.
 */
namespace T.Menu.Trade.FutureIns
{
    /// <summary>
    /// A plain holder with no state and no methods. Because every member is a public const string,
    /// C# copies each value into any assembly that references it at compile time. A changed value
    /// therefore only reaches callers once they are rebuilt. Every value in the shown code is
    /// distinct, so no two handles collide.
    /// </summary>
    public class MsgHandles
    {
        #region 通用
        /// <summary>
        /// 行情快照
        /// </summary>
        public const string Quotation = "T.Menu.Trade.SpotIns.Quotation";


        #endregion

        #region 普通委托
        /// <summary>
        /// 普通委托界面
        /// </summary>
        public const string NormalEntrustMainView = "T.Menu.Trade.SpotIns.View.NormalEntrustMainView";
        /// <summary>
        /// 快速委托界面
        /// </summary>
        public const string QuickEntrustMainView = "T.Menu.Trade.SpotIns.View.QuickEntrustMainView";
        /// <summary>
        /// 批量委托界面
        /// </summary>
        public const string MultiEntrustMainView = "T.Menu.Trade.SpotIns.View.MultiEntrustMainView";
        /// <summary>
        /// 组合委托界面
        /// </summary>
        public const string CombinationEntrustMainView = "T.Menu.Trade.SpotIns.View.CombinationEntrustMainView";
        /// <summary>
        /// 条件委托界面
        /// </summary>
        public const string StrategyMonitorMainView = "T.Menu.Trade.SpotIns.View.StrategyMonitorMainView";
        /// <summary>
        /// 条件管理界面
        /// </summary>
        public const string ConditionAdminView = "T.Menu.Trade.SpotIns.Control.ConditionAdminView";


        /// <summary>
        /// 标的 下单列表
        /// </summary>
        public const string InsListViewModel = "T.Menu.Trade.SpotIns.ViewModel.InsListViewModel";
        /// <summary>
        /// 普通委托下单列表
        /// </summary>
        public const string SpotEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.SpotEntrustViewModel";
        /// <summary>
        /// ETF公式界面
        /// </summary>
        public const string ETFInfoViewModel = "T.Menu.Trade.SpotIns.ViewModel.ETFInfoViewModel";
        /// <summary>
        /// 期权填单列表
        /// </summary>
        public const string FairEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.FairEntrustViewModel";
        /// <summary>
        /// 港股通填单列表
        /// </summary>
        public const string HKEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.HKEntrustViewModel";
        /// <summary>
        /// 可撤委托填单列表
        /// </summary>
        public const string EnableCancelEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.EnableCancelEntrustViewModel";
        /// <summary>
        /// 期货填单列表
        /// </summary>
        public const string DeEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.DeEntrustViewModel";
        /// <summary>
        /// 委托类型
        /// </summary>
        public const string AllEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.AllEntrustViewModel";
        /// <summary>
        /// 批量委托
        /// </summary>
        public const string MultiEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.MultiEntrustViewModel";
        /// <summary>
        /// 股票篮子
        /// </summary>
        public const string ETFStockInfoViewModel = "T.Menu.Trade.SpotIns.ViewModel.ETFStockInfoViewModel";
        /// <summary>
        /// 个股期权委托
        /// </summary>
        public const string OpEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.OpEntrustViewModel";
        /// <summary>
        /// 个股期权持有单元处理
        /// </summary>
        public const string StockHolderUnitsViewModel = "T.Menu.Trade.SpotIns.ViewModel.StockHolderUnitsViewModel";
        /// <summary>
        /// 标的股批量填单列表块
        /// </summary>
        public const string InsMultiEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.InsMultiEntrustViewModel";
        /// <summary>
        /// 期货展期委托
        /// </summary>
        public const string DeRolloverEntrustViewModel = "T.Menu.Trade.SpotIns.ViewModel.DeRolloverEntrustViewModel";
        #endregion
    }
}
