/*
 * Checks how DerivativeParamOut and SpotParamOut turn a futures or option server reply into
 * per-order results and risk rules. Each test builds a reply by hand and passes it in together
 * with the orders that were sent. Reply rows are matched back to orders by InsId, InsModifyIndex
 * and InsStockID, and fund and combi names are taken from the cache TestHost fills. The risk tests
 * feed the same rule and factor rows to both converters and check them with one shared assertion,
 * so the two converters must keep the same rules.
 */
using System.Collections.Generic;
using System.Linq;
using AMF.Service.DE;
using AMF.Service.EQ;
using T.EquityCommon.Entity;
using T.EquityCommon.Model;
using T.Menu.Trade.FutureIns.Entity;
using T.Menu.Trade.FutureIns.Model;
using Xunit;

namespace T.Menu.Trade.FutureIns.Tests
{
    public class ReplyConverterTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets a fresh
        /// TestHost. Fund 12 and combi 22 are added beside TestHost's fund 11 and combi 21 so that
        /// the two legs below resolve to different names.
        /// </summary>
        public ReplyConverterTests()
        {
            TestHost host = new TestHost();
            host.Cache.Funds.Rows.Add(new AMF.Cache.Basic.jc_fundRow { FundId = 12, FundName = "产品二" });
            host.Cache.Combis.Rows.Add(new AMF.Cache.Basic.jc_combiRow { CombiId = 22, FundId = 12, CombiName = "组合二" });
        }

        /// <summary>
        /// Two legs of one instruction (same InsId and modify index, InsStockID 1 and 2), replied
        /// to in reverse order.
        /// </summary>
        [Fact]
        public void FuturesReplyRowsAreMatchedToTheirOrdersByAllThreeKeys()
        {
            List<DeEntrustOrderModel> orders = new List<DeEntrustOrderModel>
            {
                new DeEntrustOrderModel { InsId = 7, InsModifyIndex = 2, InsStockID = 1, FundId = 11, CombiId = 21, ReportCode = "IF2601", StockName = "沪深1月", MarketNo = 7, EntrustDirection = 33 },
                new DeEntrustOrderModel { InsId = 7, InsModifyIndex = 2, InsStockID = 2, FundId = 12, CombiId = 22, ReportCode = "IF2602", StockName = "沪深2月", MarketNo = 7, EntrustDirection = 32 }
            };
            LSOUTPUT_衍生品_期货交易_普通委托批量下达 output = new LSOUTPUT_衍生品_期货交易_普通委托批量下达();
            output.YsSfuturesEntrustOut.Add(new ys_sfutures_entrust_out { InsId = 7, InsModifyIndex = 2, InsStockId = 2, BatchSerialNo = 9, EntrustSerialNo = 91, RiskSerialNo = 5 });
            output.YsSfuturesEntrustOut.Add(new ys_sfutures_entrust_out { InsId = 7, InsModifyIndex = 2, InsStockId = 1, BatchSerialNo = 9, ErrorNo = 3, ErrorInfo = "拒绝" });

            DerivativeParamOut paramOut = new DerivativeParamOut(output, orders);

            // Results follow the order of the reply rows, not the orders. The first reply row
            // names InsStockId 2, so the first result takes the second order's code, name and
            // direction, plus the names of fund 12 and combi 22.
            EntrustResult first = (EntrustResult)paramOut.ResultInfoList[0];
            EntrustResult second = (EntrustResult)paramOut.ResultInfoList[1];
            // The reply's own ErrorNo is left unset, so SystemErrorFlag stays false. The row-level
            // ErrorNo 3 only marks its own result, which still carries the first order's code, the
            // names of fund 11 and combi 21, and the reply's error text.
            Assert.False(paramOut.SystemErrorFlag);
            Assert.Equal(new object[] { "IF2602", "沪深2月", 32, "产品二", "组合二", 91, 5, 0 },
                new object[] { first.ReportCode, first.StockName, first.EntrustDirection, first.FundName, first.CombiName, first.EntrustSerialNo, first.RiskSerialNo, first.ErrorNo });
            Assert.Equal(new object[] { "IF2601", "产品一", "组合一", 3, "拒绝" },
                new object[] { second.ReportCode, second.FundName, second.CombiName, second.ErrorNo, second.ErrorInfo });
        }

        [Fact]
        public void ATopLevelErrorGivesOneSystemErrorResult()
        {
            LSOUTPUT_衍生品_期货交易_普通委托批量下达 futures = new LSOUTPUT_衍生品_期货交易_普通委托批量下达 { ErrorNo = -1, ErrorInfo = "系统错误" };
            futures.YsSfuturesEntrustOut.Add(new ys_sfutures_entrust_out { InsId = 7 });
            LSOUTPUT_权益_个股期权业务_委托下达 options = new LSOUTPUT_权益_个股期权业务_委托下达 { ErrorNo = -2, ErrorInfo = "系统错误" };
            options.QySstockfundEntdirectOut.Add(new qy_sstockfund_entdirect_out { InsId = 7 });

            // Both converters get a top-level error, a detail row and an empty order list. The
            // detail row must yield no EntrustResult; the single plain ResultInfo carries the
            // output's ErrorNo (-1 or -2) and its message.
            foreach (ParamOut paramOut in new ParamOut[] { new DerivativeParamOut(futures, new List<DeEntrustOrderModel>()), new SpotParamOut(options, new List<OpEntrustOrderModel>()) })
            {
                Assert.True(paramOut.SystemErrorFlag);
                ResultInfo result = Assert.Single(paramOut.ResultInfoList);
                Assert.IsNotType<EntrustResult>(result);
                Assert.Equal(paramOut.ErrorNo, result.ErrorNo);
                Assert.Equal("系统错误", result.ErrorInfo);
            }
        }

        [Fact]
        public void OptionReplyRowsAreMatchedToTheirOrdersAndKeepTheReplyInsId()
        {
            List<OpEntrustOrderModel> orders = new List<OpEntrustOrderModel>
            {
                new OpEntrustOrderModel { InsId = 8, InsModifyIndex = 1, InsStockID = 1, FundId = 11, CombiId = 21, ReportCode = "10004001", MarketNo = 1, EntrustDirection = 34 },
                new OpEntrustOrderModel { InsId = 8, InsModifyIndex = 2, InsStockID = 1, FundId = 12, CombiId = 22, ReportCode = "10004002", MarketNo = 1, EntrustDirection = 32 }
            };
            LSOUTPUT_权益_个股期权业务_委托下达 output = new LSOUTPUT_权益_个股期权业务_委托下达();
            // The two orders differ only in InsModifyIndex. The one reply row names index 2, so it
            // matches the second order, and the first order, having no reply row, produces no
            // result.
            output.QySstockfundEntdirectOut.Add(new qy_sstockfund_entdirect_out { InsId = 8, InsModifyIndex = 2, InsStockId = 1, EntrustSerialNo = 77 });

            SpotParamOut paramOut = new SpotParamOut(output, orders);

            EntrustResult result = (EntrustResult)Assert.Single(paramOut.ResultInfoList);
            // InsId is read from the reply row; both sides hold 8 here.
            Assert.Equal(new object[] { 8, "10004002", 32, "产品二", "组合二", 77 },
                new object[] { result.InsId, result.ReportCode, result.EntrustDirection, result.FundName, result.CombiName, result.EntrustSerialNo });
        }

        /// <summary>
        /// Rule 1 (type 'E', subtype 2) carries factors of every mode, rule 2 (type 'E', subtype 1)
        /// one mode-3 factor, rule 3 (type 'A') a factor that must not be attached.
        /// </summary>
        private static IEnumerable<object[]> riskRows()
        {
            // Columns are rule id, rule type, subtype, calc value, set value and denominator
            // value.
            yield return new object[] { 1, 'E', 2, 0.12, 0.10, 1000000.0 };
            // Rule 2 has a zero denominator, and calc 80 sits 20 below set 100.
            yield return new object[] { 2, 'E', 1, 80.0, 100.0, 0.0 };
            yield return new object[] { 3, 'A', 2, 0.5, 0.1, 10.0 };
        }

        private static IEnumerable<object[]> factorRows()
        {
            // rule, factor id, parent, mode
            yield return new object[] { 1, 1, 0, 2 };
            yield return new object[] { 1, 2, 0, 3 };
            // Factor 3 is a child of factor 4. It is kept, but it is expected to carry no residual
            // figures.
            yield return new object[] { 1, 3, 4, 8 };
            yield return new object[] { 1, 4, 0, 5 };
            // Factor 5, of mode 1, is the only factor of rule 1 missing from the expected list of
            // ids 1 to 4.
            yield return new object[] { 1, 5, 0, 1 };
            yield return new object[] { 2, 6, 0, 3 };
            // Factor 7 belongs to the type 'A' rule, which is expected to end up with no factors.
            yield return new object[] { 3, 7, 0, 2 };
        }

        /// <summary>
        /// These expectations are shared by both converters. Rules come out in detail-row order,
        /// and kept factors come out in factor-row order.
        /// </summary>
        private static void assertRiskRules(List<RuleInfoModel> rules)
        {
            Assert.Equal(new[] { 1, 2, 3 }, rules.Select(x => x.RuleId));
            Assert.Equal(new[] { 1, 2, 3, 4 }, rules[0].FactorInfo.Select(x => x.FactorId));
            FactorInfoModel named = rules[0].FactorInfo[0];
            // A mode-2 factor fills FactorName, FactorMultiple and FactorValue (10 × factor id, so
            // 10 here) and leaves FactorName2 null.
            Assert.Equal(new object[] { "因子1", 1.5, 10.0, null }, new object[] { named.FactorName, named.FactorMultiple, named.FactorValue, named.FactorName2 });
            FactorInfoModel topLevel = rules[0].FactorInfo[1];
            // A mode-3 factor is the reverse: its name and its value of 20 land in FactorName2 and
            // FactorValue2, and FactorName stays null.
            Assert.Equal(new object[] { null, "因子2", 20.0 }, new object[] { topLevel.FactorName, topLevel.FactorName2, topLevel.FactorValue2 });
            // The expected 0.02 equals rule 1's calc minus set, 0.12 − 0.10, and 20,000 equals
            // 0.02 × the denominator 1,000,000. The digit tolerances absorb floating-point error
            // in such values.
            Assert.Equal(0.02, topLevel.ResidualProportion, 6);
            Assert.Equal(20000, topLevel.ResidualLimit, 3);
            FactorInfoModel child = rules[0].FactorInfo[2];
            // Factor 3 has a parent (factor 4), and unlike top-level factor 2 its residual figures
            // stay at zero.
            Assert.Equal(new[] { 0.0, 0.0 }, new[] { child.ResidualProportion, child.ResidualLimit });
            // Only factor 6 is attached to rule 2. Factor 9 shares rule id 2 but belongs to
            // violation 101, so factors must be matched on violation id as well as rule id.
            FactorInfoModel gap = Assert.Single(rules[1].FactorInfo);
            // With a zero denominator the expected proportion is 0, and the limit of 20 is the gap
            // between set 100 and calc 80.
            Assert.Equal(new[] { 0.0, 20.0 }, new[] { gap.ResidualProportion, gap.ResidualLimit });
            Assert.Empty(rules[2].FactorInfo);
            // A rule not of type 'E' gets no factors but still carries its calc and set values.
            Assert.Equal(0.5, rules[2].CalcValue);
            Assert.Equal(0.1, rules[2].Set_Value);
        }

        [Fact]
        public void FuturesRiskRulesCarryOnlyTheKeptFactorsOfTypeERules()
        {
            LSOUTPUT_衍生品_期货交易_普通委托批量下达 output = new LSOUTPUT_衍生品_期货交易_普通委托批量下达();
            foreach (object[] r in riskRows())
            {
                // Every detail row uses violation 100, the same violation id the factor rows below
                // use.
                output.YsSfuturesEntrustriskdetail.Add(new ys_sfutures_entrustriskdetail { ViolationId = 100, RuleId = (int)r[0], RiskRuleType = (char)r[1], RuleSubtype = (int)r[2], CalcValue = (double)r[3], SetValue = (double)r[4], DenominatorValue = (double)r[5] });
            }
            foreach (object[] f in factorRows())
            {
                output.YsSfuturesInsriskfactor.Add(new ys_sfutures_insriskfactor { ViolationId = 100, RuleId = (int)f[0], FactorId = (int)f[1], ParentFactorId = (int)f[2], FactorMode = (int)f[3], FactorName = "因子" + f[1], FactorMultiple = 1.5, FactorValue = 10.0 * (int)f[1] });
            }
            // A factor of another violation with the same rule id must not be attached.
            output.YsSfuturesInsriskfactor.Add(new ys_sfutures_insriskfactor { ViolationId = 101, RuleId = 2, FactorId = 9, FactorMode = 2 });

            // No orders are passed, because risk info is built from the reply alone.
            assertRiskRules(new DerivativeParamOut(output, new List<DeEntrustOrderModel>()).RiskInfoList);
        }

        [Fact]
        public void OptionRiskRulesCarryOnlyTheKeptFactorsOfTypeERules()
        {
            LSOUTPUT_权益_个股期权业务_委托下达 output = new LSOUTPUT_权益_个股期权业务_委托下达();
            foreach (object[] r in riskRows())
            {
                output.QySentrustRiskdetailOut.Add(new qy_sentrust_riskdetail_out { ViolationId = 100, RuleId = (int)r[0], RiskRuleType = (char)r[1], RuleSubtype = (int)r[2], CalcValue = (double)r[3], SetValue = (double)r[4], DenominatorValue = (double)r[5] });
            }
            foreach (object[] f in factorRows())
            {
                output.QySsecuRiskfactor.Add(new qy_ssecu_riskfactor { ViolationId = 100, RuleId = (int)f[0], FactorId = (int)f[1], ParentFactorId = (int)f[2], FactorMode = (int)f[3], FactorName = "因子" + f[1], FactorMultiple = 1.5, FactorValue = 10.0 * (int)f[1] });
            }
            // This is the same factor from violation 101, which must stay off rule 2 here as well.
            output.QySsecuRiskfactor.Add(new qy_ssecu_riskfactor { ViolationId = 101, RuleId = 2, FactorId = 9, FactorMode = 2 });

            assertRiskRules(new SpotParamOut(output, new List<OpEntrustOrderModel>()).RiskInfoList);
        }
    }
}
