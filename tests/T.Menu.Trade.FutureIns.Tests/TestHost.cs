/*
 * Provides the environment the services under test look up: a session, one client cache registered
 * under four reader interfaces, and fake DE and EQ servers whose recorded requests tests read
 * back. It also provides a view model that records callbacks in order. Every test creates its own
 * TestHost. Parallel runs are switched off for the assembly because these registrations go into
 * the shared GContext.
 */
using System;
using System.Collections.Generic;
using AMF.BizControl;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.GlobalContext;
using AMF.Service.DE;
using AMF.Service.EQ;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace T.Menu.Trade.FutureIns.Tests
{
    /// <summary>
    /// Registers what the client hands the module: session, caches and trading server.
    /// </summary>
    internal class TestHost
    {
        public ClientCache Cache = new ClientCache();
        public LSControllerDE ServerDE = new LSControllerDE();
        public LSControllerEQ ServerEQ = new LSControllerEQ();

        public TestHost()
        {
            AppSession session = new AppSession { OperatorNo = 1001 };
            ((OperatorInfo)session.OperatorInfo).CompanyId = 1;
            GContext.Register<IAppSession>(session);
            GContext.Register<AMF.Cache.IClientCacheReader>(Cache);
            GContext.Register<AMF.Cache.Basic.IClientCacheReader>(Cache);
            GContext.Register<AMF.Cache.DerCache.IClientCacheReader>(Cache);
            GContext.Register<AMF.Cache.EquityCache.IClientCacheReader>(Cache);
            GContext.Register(ServerDE);
            GContext.Register(ServerEQ);
            // Fund 11 and combi 21 (asset 31) match the ids in the tests' orders, so fund and
            // combi names resolve for those orders.
            Cache.Funds.Rows.Add(new jc_fundRow { FundId = 11, FundCode = "F11", FundName = "产品一" });
            Cache.Combis.Rows.Add(new jc_combiRow { CombiId = 21, AssetId = 31, FundId = 11, CombiName = "组合一" });
        }
    }

    /// <summary>
    /// Records what the services tell the screen.
    /// </summary>
    internal class RecordingViewModel : AsyncViewModelBase
    {
        public List<Tuple<bool, object>> Finished = new List<Tuple<bool, object>>();
        public List<Exception> Failures = new List<Exception>();

        /// <summary>
        /// Each callback is appended in arrival order, so tests check callbacks by position.
        /// </summary>
        public override void CallServiceFinished(bool successFlag, object obj)
        {
            Finished.Add(Tuple.Create(successFlag, obj));
        }

        public override void FailHandle(Exception ex)
        {
            Failures.Add(ex);
        }
    }
}
