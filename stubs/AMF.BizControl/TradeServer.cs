// Stand-in for the trading server's order checks and serial numbers, shared by the DE and EQ services.
namespace AMF.Service
{
    /// <summary>
    /// 交易服务器：一次调用一个批号，接受的委托按递增的委托序号编号
    /// </summary>
    internal class TradeServer
    {
        private int batchSerialNo;
        private int entrustSerialNo;

        internal const int EmptyRequestErrorNo = -1;

        internal int NextBatchSerialNo()
        {
            return ++batchSerialNo;
        }

        internal int NextEntrustSerialNo()
        {
            return ++entrustSerialNo;
        }

        /// <summary>
        /// Returns why the server refuses the row, or null when it takes it: the amount must be
        /// above 0, and an open or close row (directions 32–35) at a limit price (price type '0')
        /// needs a price above 0; exercise and covered lock/unlock rows carry no price.
        /// </summary>
        internal static string Refuse(double entrustAmount, int entrustDirection, char entrustPriceType, double entrustPrice)
        {
            if (entrustAmount <= 0)
            {
                return "委托数量必须大于0";
            }
            if (O.Menu.MenuCommon.CommonFunc.CheckEdIsBuySaleOpenClose(entrustDirection) && entrustPriceType == '0' && entrustPrice <= 0)
            {
                return "限价委托价格必须大于0";
            }
            return null;
        }
    }
}
