// Stand-in for the client's AMF.SyncService data service.
using System.Diagnostics;

namespace AMF.SyncService
{
    public interface ITraderInfo
    {
        void UpdateFreeEntrustFlag();
    }

    public interface IDataService
    {
        ITraderInfo TraderInfo { get; }
    }

    /// <summary>
    /// 交易员信息：免密标志已在本地操作员缓存里，刷新只留下记录
    /// </summary>
    public class TraderInfo : ITraderInfo
    {
        public void UpdateFreeEntrustFlag()
        {
            Trace.WriteLine("刷新免密委托标志");
        }
    }

    public class DataService : IDataService
    {
        public DataService()
        {
            TraderInfo = new TraderInfo();
        }

        public ITraderInfo TraderInfo { get; private set; }
    }
}
