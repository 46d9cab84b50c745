using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.Cache.DerCache;
using AMF.Cache.EquityCache;
using AMF.GlobalContext;
using AMF.QuotationService;
using AMF.Service.DE;
using AMF.Service.EQ;
using AMF.SyncService;
using T.Menu.Trade.FutureIns.Entity;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.View;

namespace FutureInsHost
{
    /// <summary>
    /// Does the client's part: registers the session, caches, quotations and trading server,
    /// then opens the three order screens, each with one instruction.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF windows and controls must be created on a single-threaded apartment thread, which
        /// this attribute gives the thread that runs Main.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // The stand-ins write results, risk rules and tips to Trace; they print on this console.
            Trace.Listeners.Add(new ConsoleTraceListener());
            // Every service, setting, cache row and quotation is registered here, before the first
            // view is constructed.
            register();

            DeEntrustView futures = new DeEntrustView(1);
            DeRolloverEntrustView rollover = new DeRolloverEntrustView(2);
            OpEntrustView options = new OpEntrustView(3);
            // The three views are stacked vertically, each in a titled GroupBox, and the
            // ScrollViewer lets the stack grow taller than the 720-unit window.
            StackPanel screens = new StackPanel();
            screens.Children.Add(new GroupBox { Header = "期货委托", Content = futures });
            screens.Children.Add(new GroupBox { Header = "期货展期委托", Content = rollover });
            screens.Children.Add(new GroupBox { Header = "个股期权委托", Content = options });
            Window window = new Window { Title = "期货指令下单", Width = 1200, Height = 720, Content = new ScrollViewer { Content = screens } };

            // Instructions are sent from Loaded, so each view is already inside the shown window
            // when its RefreshMsg runs.
            window.Loaded += (sender, e) =>
            {
                // Buy-open (32 in the host's direction table) of IF2601 on market 7 with
                // unentrusted amount 2 and investment type 'a'. The price 3810 is a whole multiple
                // of the contract's cached 0.2 price step (19050 steps) and lies between its
                // cached limit prices 3412.8 and 4171.2.
                futures.RefreshMsg(instruction(new FutureInsModel
                {
                    ParentId = "0|1", InsId = 1, InsModifyIndex = 1, InsStockId = 1, ReportCode = "IF2601", MarketNo = 7,
                    FundId = 1, CombiId = 1, AssetId = 1, EntrustDirection = 32, InvestType = 'a', InsPriceType = '1', InsPrice = 3810, UnEntrustAmount = 2
                }));
                // The combined code IF2601&IF2602 joins the contract moved out of (OutReportCode)
                // and the one moved into (InReportCode), both cached on market 7. Unlike the other
                // two instructions, this one sets InsAmount rather than UnEntrustAmount and leaves
                // InsStockId at its default.
                rollover.RefreshMsg(instruction(new FutureInsModel
                {
                    ParentId = "0|2", InsId = 2, InsModifyIndex = 1, ReportCode = "IF2601&IF2602", OutReportCode = "IF2601", InReportCode = "IF2602", MarketNo = 7,
                    FundId = 1, CombiId = 1, AssetId = 1, EntrustDirection = 33, InvestType = 'a', InsPriceType = '1', InsPrice = 20, InsAmount = 2
                }));
                // InsId 3, InsModifyIndex 1 and InsStockId 1 match the qy_InsStock row added in
                // register(). 10004001 is cached on market 1 as an option whose underlying is
                // 510050.
                options.RefreshMsg(instruction(new FutureInsModel
                {
                    ParentId = "0|3", InsId = 3, InsModifyIndex = 1, InsStockId = 1, ReportCode = "10004001", MarketNo = 1,
                    FundId = 1, CombiId = 1, AssetId = 1, EntrustDirection = 32, InsPriceType = '1', InsPrice = 0.12, UnEntrustAmount = 5, OptionCoveredFlag = '0'
                }));
            };
            // Run shows the window and blocks in the dispatcher loop until the application shuts
            // down, which by default happens when its last window closes.
            new Application().Run(window);
        }

        /// <summary>
        /// Wraps one model in a new SendFutureInsEntity, so each RefreshMsg call in Main receives a
        /// list holding exactly one instruction.
        /// </summary>
        private static SendFutureInsEntity instruction(FutureInsModel insModel)
        {
            SendFutureInsEntity entity = new SendFutureInsEntity();
            entity.InsModelList.Add(insModel);
            return entity;
        }

        private static void register()
        {
            // ZjBizDate is today's local date written as an eight-digit year-month-day integer.
            // Operator 1001 is the same number given to the jc_operator row below, so a lookup by
            // the session's operator finds that row.
            AppSession session = new AppSession { OperatorNo = 1001, BizDate = new BizDate { ZjBizDate = int.Parse(DateTime.Today.ToString("yyyyMMdd")) } };
            session.OperatorInfo = new OperatorInfo { CompanyId = 1, CombiEnable = true };
            GContext.Register<IAppSession>(session);

            UserConfig config = new UserConfig();
            config.Set("T.Menu.Trade.SpotIns", "FundCombiVis", "1");
            config.Set("300020", "33350003", "1");
            GContext.Register<IUserConfig>(config);
            GContext.Register<IDataService>(new DataService());
            GContext.Register(new LSControllerDE());
            GContext.Register(new LSControllerEQ());

            // The same ClientCache object is registered under each of the four reader interfaces
            // it implements, and its tables are filled afterwards.
            ClientCache cache = new ClientCache();
            GContext.Register<AMF.Cache.IClientCacheReader>(cache);
            GContext.Register<AMF.Cache.Basic.IClientCacheReader>(cache);
            GContext.Register<AMF.Cache.DerCache.IClientCacheReader>(cache);
            GContext.Register<AMF.Cache.EquityCache.IClientCacheReader>(cache);

            // The fund and the combination both list markets "1,7". The fund and asset combos
            // split this on commas, so they keep these rows when the market limit is empty, "1" or
            // "7", and drop them for any other market.
            cache.Funds.Rows.Add(new jc_fundRow { FundId = 1, FundCode = "F001", FundName = "示例产品", MarketNos = "1,7" });
            cache.Combis.Rows.Add(new jc_combiRow { CombiId = 1, AssetId = 1, FundId = 1, CombiCode = "C001", CombiName = "示例组合", MarketNos = "1,7" });
            cache.Assets.Rows.Add(new jc_assetRow { AssetId = 1, AssetCode = "A001", AssetName = "示例单元" });
            cache.Operators.Rows.Add(new jc_operatorRow { OperatorNo = 1001, FreeEntrustFlag = '1' });
            cache.SysParams.Rows.Add(new jc_sysparamvalueRow { ParamNo = 100013, ParamValue = "1" });
            cache.SysParams.Rows.Add(new jc_sysparamvalueRow { ParamNo = 100034, ParamValue = "1" });

            // Each futures contract is added twice. The jc_stock row is what CheckStockValidNS
            // finds by code and market. The ys_futuresinfo row is what GetFutureInfo returns, with
            // a 0.2 price step, a multiple of 300, and buy and sell units of 1.
            cache.Stocks.Rows.Add(new jc_stockRow { ReportCode = "IF2601", MarketNo = 7, StockName = "沪深300指数2601", StockType = 23, InterCode = 7001 });
            cache.Stocks.Rows.Add(new jc_stockRow { ReportCode = "IF2602", MarketNo = 7, StockName = "沪深300指数2602", StockType = 23, InterCode = 7002 });
            cache.FuturesInfos.Rows.Add(new ys_futuresinfoRow { ReportCode = "IF2601", MarketNo = 7, StockName = "沪深300指数2601", Month = 202601, PriceInterval = 0.2, BuyUnit = 1, SaleUnit = 1, Multiple = 300 });
            cache.FuturesInfos.Rows.Add(new ys_futuresinfoRow { ReportCode = "IF2602", MarketNo = 7, StockName = "沪深300指数2602", Month = 202602, PriceInterval = 0.2, BuyUnit = 1, SaleUnit = 1, Multiple = 300 });
            // For market 7, each direction from 32 to 35 gets two rows, with price types '0' and
            // '1', so eight rows in all; Get1(7, 33), for example, returns both rows for 33.
            for (int direction = 32; direction <= 35; direction++)
            {
                cache.FutureEntrustDetails.Rows.Add(new ys_futureentrustdetailqueryRow { MarketNo = 7, EntrustDirection = direction, PriceType = '0' });
                cache.FutureEntrustDetails.Rows.Add(new ys_futureentrustdetailqueryRow { MarketNo = 7, EntrustDirection = direction, PriceType = '1' });
            }

            // 510050 (InterCode 1001) is the underlying named by the option row's
            // UnderlyingInterCode. qy_optioninfo.Get1 therefore finds the option row both by its
            // own InterCode 2001 and by 1001.
            cache.Stocks.Rows.Add(new jc_stockRow { ReportCode = "510050", MarketNo = 1, StockName = "50ETF", StockType = 55, InterCode = 1001 });
            cache.Stocks.Rows.Add(new jc_stockRow { ReportCode = "10004001", MarketNo = 1, StockName = "50ETF购1月3000", StockType = 60, InterCode = 2001 });
            cache.OptionInfos.Rows.Add(new qy_optioninfoRow { ReportCode = "10004001", MarketNo = 1, InterCode = 2001, UnderlyingInterCode = 1001, ContractUnit = 10000, StockType = 60 });
            cache.InsStocks.Rows.Add(new qy_InsStockRow { InsId = 3, InsModifyIndex = 1, InsStockId = 1, SourceSysNo = "0", ReportCode = "10004001", MarketNo = 1, FundId = 1, CombiId = 1, EntrustDirection = 32 });

            // Each pair is a direction code and its name. The code is stored twice: as an int in
            // the entrust-direction table and as a string key in dictionary 610403, so both kinds
            // of lookup see the same eight directions.
            string[][] directions = { new[] { "28", "认购行权" }, new[] { "29", "认沽行权" }, new[] { "32", "买入开仓" }, new[] { "33", "卖出平仓" },
                                      new[] { "34", "卖出开仓" }, new[] { "35", "买入平仓" }, new[] { "63", "备兑锁定" }, new[] { "64", "备兑解锁" } };
            foreach (string[] direction in directions)
            {
                cache.EntrustDirections.Rows.Add(new jc_entrustdirectiondefineRow { EntrustDirection = int.Parse(direction[0]), EntrustDirectionName = direction[1] });
                cache.DictionaryRows.Rows.Add(new DictionaryRow { DicNo = 610403, SubDicNo = direction[0], SubDicName = direction[1] });
            }
            // The instruction's InvestType 'a' is the first key of 610404. The '0' and '1' keys of
            // 610406 are the same characters as the price types in the entrust-detail rows.
            addDictionary(cache, 610404, "a", "投机", "b", "套利", "c", "套保");
            addDictionary(cache, 610405, "0", "平仓", "1", "平今", "2", "平昨");
            addDictionary(cache, 610406, "0", "限价", "1", "市价", "2", "最优五档即时成交剩余转限价", "4", "全额成交或撤销", "5", "最优五档即时成交剩余撤销");

            // There is one snapshot for each contract used above, the underlying 510050 included.
            // The service is registered only after all four are put.
            QuotationService quotations = new QuotationService();
            quotations.Put(new QuotationSnapshot { ReportCode = "IF2601", MarketNo = 7, LastPrice = 3800.2, PreClosePrice = 3790, PreSettlePrice = 3792, UplimitedPrice = 4171.2, DownlimitedPrice = 3412.8, Volume = 12 });
            quotations.Put(new QuotationSnapshot { ReportCode = "IF2602", MarketNo = 7, LastPrice = 3820.4, PreClosePrice = 3810, PreSettlePrice = 3811, UplimitedPrice = 4192, DownlimitedPrice = 3430, Volume = 8 });
            quotations.Put(new QuotationSnapshot { ReportCode = "10004001", MarketNo = 1, LastPrice = 0.1234, PreClosePrice = 0.12, PreSettlePrice = 0.1201, UplimitedPrice = 0.4, DownlimitedPrice = 0.0001, Volume = 30 });
            quotations.Put(new QuotationSnapshot { ReportCode = "510050", MarketNo = 1, LastPrice = 3.012, PreClosePrice = 3.0, PreSettlePrice = 3.0, UplimitedPrice = 3.3, DownlimitedPrice = 2.7, Volume = 1000 });
            GContext.Register<IQuotationService>(quotations);
        }

        /// <summary>
        /// Items alternate key and display name, so the count must be even. For example, the six
        /// items for 610405 give three rows, while an odd count makes items[i + 1] throw
        /// IndexOutOfRangeException on the last step.
        /// </summary>
        private static void addDictionary(ClientCache cache, int dicNo, params string[] items)
        {
            for (int i = 0; i < items.Length; i += 2)
            {
                cache.DictionaryRows.Rows.Add(new DictionaryRow { DicNo = dicNo, SubDicNo = items[i], SubDicName = items[i + 1] });
            }
        }
    }
}
