/*
 * Runs the futures and stock option order services against the fake trading servers that TestHost
 * registers. It then reads back the request rows each server recorded and the callbacks
 * RecordingViewModel captured. Each test builds a fresh TestHost before calling a service, so the
 * singleton from GetInstance talks to that test's fakes. Orders go in through Order, with a
 * CallServiceParamCustom holding the order list, a launch type and the view model, or straight
 * through OrderOp, which takes no view model.
 */
using System;
using System.Collections.Generic;
using AMF.Service.DE;
using AMF.Service.EQ;
using T.EquityCommon.Entity;
using T.Menu.Trade.FutureIns.Model;
using T.Menu.Trade.FutureIns.Service;
using Xunit;

namespace T.Menu.Trade.FutureIns.Tests
{
    public class OrderServiceTests
    {
        /// <summary>
        /// Fund, combi and asset ids 11, 21 and 31 match the rows TestHost puts in the cache. Only
        /// InsId and EntrustAmount vary, so a test can tell sent rows apart by InsId and pick an
        /// amount per row.
        /// </summary>
        private static DeEntrustOrderModel futuresOrder(int insId, double amount)
        {
            return new DeEntrustOrderModel
            {
                ReportCode = "IF2601", MarketNo = 7, EntrustDirection = 32, FundId = 11, CombiId = 21, AssetId = 31,
                PriceType = "0", EntrustPrice = 3800.2, EntrustAmount = amount, InsId = insId, InsModifyIndex = 1, InsStockID = 1
            };
        }

        [Fact]
        public void FuturesOrdersReachTheServerAndTheScreenIsToldOfTheOutcome()
        {
            TestHost host = new TestHost();
            RecordingViewModel viewModel = new RecordingViewModel();
            List<DeEntrustOrderModel> orders = new List<DeEntrustOrderModel> { futuresOrder(501, 2), futuresOrder(502, 3) };

            DerivativeService.GetInstance().Order(null, new CallServiceParamCustom(orders, '1', viewModel));

            // Two orders in give two recorded rows, in list order. PriceType "0" arrives as char
            // '0', and the '1' given to CallServiceParamCustom arrives as the launch type.
            List<ys_sfutures_entrust_in> received = host.ServerDE.LS_衍生品_期货交易_普通委托批量下达.Requests;
            Assert.Equal(2, received.Count);
            Assert.All(received, x => Assert.Equal('0', x.EntrustPriceType));
            Assert.All(received, x => Assert.Equal('1', x.EntrustLaunchType));
            Assert.Equal(new[] { 501, 502 }, received.ConvertAll(x => x.InsId));
            Assert.Equal(3, received[1].EntrustAmount);
            // The first callback reports success and hands back the very list that went in. The
            // second carries "disable_EntrustButton", which these tests read as the screen's
            // entrust button being released.
            Assert.True(viewModel.Finished[0].Item1);
            Assert.Same(orders, viewModel.Finished[0].Item2);
            Assert.Equal("disable_EntrustButton", viewModel.Finished[1].Item2);
        }

        [Fact]
        public void StockOptionOrdersReachTheServerAndTheScreenIsToldOfTheOutcome()
        {
            TestHost host = new TestHost();
            RecordingViewModel viewModel = new RecordingViewModel();
            OpEntrustOrderModel order = new OpEntrustOrderModel
            {
                ReportCode = "10004001", MarketNo = 1, EntrustDirection = 32, FundId = 11, CombiId = 21, AssetId = 31,
                PriceType = "0", EntrustPrice = 0.1234, EntrustAmount = 5, EntrustLaunchType = '1', InsId = 601, InsModifyIndex = 1, InsStockID = 1
            };
            // A covered lock carries no price; it goes through beside the priced row.
            OpEntrustOrderModel coveredLock = new OpEntrustOrderModel { ReportCode = "510050", MarketNo = 1, EntrustDirection = 63, EntrustAmount = 10, InsId = 602 };
            // The price type check below reads only the priced row. The count of two is what shows
            // the covered lock was sent rather than filtered out.
            List<OpEntrustOrderModel> orders = new List<OpEntrustOrderModel> { order, coveredLock };

            OpService.GetInstance().Order(null, new CallServiceParamCustom(orders, '1', viewModel));

            List<qy_sstockfund_entdirect_in> received = host.ServerEQ.LS_权益_个股期权业务_委托下达.Requests;
            Assert.Equal(2, received.Count);
            Assert.Equal('0', received[0].EntrustPriceType);
            Assert.Equal('1', received[0].EntrustLaunchType);
            Assert.Equal(5, received[0].EntrustAmount);
            Assert.True(viewModel.Finished[0].Item1);
            Assert.Same(orders, viewModel.Finished[0].Item2);
        }
    

        [Fact]
        public void TheRiskWarningIsAskedOnceAndARefusedRowFailsTheBatch()
        {
            TestHost host = new TestHost();
            RecordingViewModel viewModel = new RecordingViewModel();
            // The second row has amount 0, and the test expects that one row to fail the whole
            // batch.
            List<DeEntrustOrderModel> orders = new List<DeEntrustOrderModel> { futuresOrder(501, 2), futuresOrder(502, 0) };
            CallServiceParamCustom param = new CallServiceParamCustom(orders, '1', viewModel);

            // The first call leaves Flag at '0' and the second clears it to '\0'. Both calls still
            // send both rows, so four rows reach the server in total.
            DerivativeService.GetInstance().Order(null, param);
            Assert.Equal('0', param.Flag);
            DerivativeService.GetInstance().Order(null, param);
            Assert.Equal('\0', param.Flag);

            Assert.Equal(4, host.ServerDE.LS_衍生品_期货交易_普通委托批量下达.Requests.Count);
            // The result is false for the batch even though the first row was valid. The same list
            // object is still handed back.
            Assert.False(viewModel.Finished[0].Item1);
            Assert.Same(orders, viewModel.Finished[0].Item2);
            Assert.Equal(Tuple.Create(false, (object)"disable_EntrustButton"), viewModel.Finished[1]);
        }

        [Fact]
        public void ArgsThatAreNotFuturesOrdersEndInFailHandleAndReleaseTheButton()
        {
            TestHost host = new TestHost();
            RecordingViewModel viewModel = new RecordingViewModel();

            // A list of option orders is the wrong order type for the futures service. It reports
            // one exception through FailHandle, sends nothing, and its only callback releases the
            // button with false.
            DerivativeService.GetInstance().Order(null, new CallServiceParamCustom(new List<OpEntrustOrderModel>(), '1', viewModel));

            Assert.Equal(Tuple.Create(false, (object)"disable_EntrustButton"), Assert.Single(viewModel.Finished));
            Assert.Single(viewModel.Failures);
            Assert.Empty(host.ServerDE.LS_衍生品_期货交易_普通委托批量下达.Requests);
        }

        [Fact]
        public void OptionOrdersOutsideStockOptionBusinessSendNothingAndOnlyReleaseTheButton()
        {
            TestHost host = new TestHost();
            RecordingViewModel viewModel = new RecordingViewModel();
            // MarketNo is 7, as in the futures orders, rather than 1 as in the stock option test.
            // The service sends nothing and its single callback only releases the button.
            List<OpEntrustOrderModel> orders = new List<OpEntrustOrderModel> { new OpEntrustOrderModel { MarketNo = 7, EntrustDirection = 32, EntrustAmount = 1 } };

            OpService.GetInstance().Order(null, new CallServiceParamCustom(orders, '1', viewModel));

            Assert.Empty(host.ServerEQ.LS_权益_个股期权业务_委托下达.Requests);
            Assert.Equal(Tuple.Create(false, (object)"disable_EntrustButton"), Assert.Single(viewModel.Finished));
        }

        [Fact]
        public void OptionOrdersSendTheEnteredPriceTypeOnlyForBuySellOpenClose()
        {
            TestHost host = new TestHost();
            List<OpEntrustOrderModel> orders = new List<OpEntrustOrderModel>
            {
                new OpEntrustOrderModel { MarketNo = 1, EntrustDirection = 33, PriceType = "a" },
                new OpEntrustOrderModel { MarketNo = 1, EntrustDirection = 28, PriceType = "a" },
                new OpEntrustOrderModel { MarketNo = 1, EntrustDirection = 63, PriceType = "a" }
            };

            // OrderOp is called directly with launch type '0'. Only direction 33 keeps the entered
            // 'a'. Directions 28 and 63, the covered lock direction used above, are sent with '0'.
            OpService.GetInstance().OrderOp(orders, '0');

            Assert.Equal(new[] { 'a', '0', '0' }, host.ServerEQ.LS_权益_个股期权业务_委托下达.Requests.ConvertAll(x => x.EntrustPriceType));
        }
    }
}
