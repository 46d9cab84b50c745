// Stand-in for the trading server's stock-option order service (AMF.Service.EQ): answers from its input.
using System.Collections.Generic;

namespace AMF.Service.EQ
{
    public class qy_sstockfund_entdirect_in
    {
        public int FundId { get; set; }
        public int CombiId { get; set; }
        public int AssetId { get; set; }
        public int MarketNo { get; set; }
        public int EntrustDirection { get; set; }
        public char EntrustLaunchType { get; set; }
        public char EntrustPriceType { get; set; }
        public double EntrustPrice { get; set; }
        public double EntrustBalance { get; set; }
        public double EntrustAmount { get; set; }
        public char InvestType { get; set; }
        public int InsId { get; set; }
        public int InsModifyIndex { get; set; }
        public int InsStockId { get; set; }
        public int TradeInterfaceType { get; set; }
        public string ReportCode { get; set; }
        public string StockholderId { get; set; }
        public char OptionCoveredFlag { get; set; }
    }

    public class qy_sstockfund_entdirect_out
    {
        public int InsId { get; set; }
        public int InsModifyIndex { get; set; }
        public int InsStockId { get; set; }
        public int BatchSerialNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public int RiskSerialNo { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorPathinfo { get; set; }
    }

    public class qy_sentrust_riskdetail_out
    {
        public int RiskSerialNo { get; set; }
        public int ViolationId { get; set; }
        public int CombiId { get; set; }
        public char InvestType { get; set; }
        public int EntrustDirection { get; set; }
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public char WarnLevel { get; set; }
        public char WarnOperation { get; set; }
        public int RuleId { get; set; }
        public char RiskRuleType { get; set; }
        public string RuleTypeName { get; set; }
        public string RuleSummary { get; set; }
        public char CompareDirection { get; set; }
        public double SetValue { get; set; }
        public double CalcValue { get; set; }
        public double NumeratorValue { get; set; }
        public double DenominatorValue { get; set; }
        public string RemarkShort { get; set; }
        public char ControlLayer { get; set; }
        public int LayerId { get; set; }
        public string LayerName { get; set; }
        public int FactLayerId { get; set; }
        public char DisplayUnit { get; set; }
        public string StockCollect { get; set; }
        public string LayerCollect { get; set; }
        public int RuleSubtype { get; set; }
        public int DimId { get; set; }
        public char RiskViolationOrigin { get; set; }
        public int RiskViolationOriginSys { get; set; }
    }

    public class qy_ssecu_riskfactor
    {
        public int ViolationId { get; set; }
        public int RuleId { get; set; }
        public int FactorId { get; set; }
        public int ParentFactorId { get; set; }
        public int FactorMode { get; set; }
        public string FactorName { get; set; }
        public double FactorMultiple { get; set; }
        public double FactorValue { get; set; }
    }

    public class LSINPUT_权益_个股期权业务_委托下达
    {
        public LSINPUT_权益_个股期权业务_委托下达()
        {
            QySstockfundEntdirectIn = new List<qy_sstockfund_entdirect_in>();
        }

        public List<qy_sstockfund_entdirect_in> QySstockfundEntdirectIn { get; set; }
        public char RiskWarningInteractive { get; set; }
    }

    public class LSOUTPUT_权益_个股期权业务_委托下达
    {
        public LSOUTPUT_权益_个股期权业务_委托下达()
        {
            ErrorInfo = "";
            ErrorPathinfo = "";
            QySstockfundEntdirectOut = new List<qy_sstockfund_entdirect_out>();
            QySentrustRiskdetailOut = new List<qy_sentrust_riskdetail_out>();
            QySsecuRiskfactor = new List<qy_ssecu_riskfactor>();
        }

        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorPathinfo { get; set; }
        public List<qy_sstockfund_entdirect_out> QySstockfundEntdirectOut { get; set; }
        public List<qy_sentrust_riskdetail_out> QySentrustRiskdetailOut { get; set; }
        public List<qy_ssecu_riskfactor> QySsecuRiskfactor { get; set; }
    }

    /// <summary>
    /// 个股期权委托下达
    /// </summary>
    public class LS_权益_个股期权业务_委托下达_Caller
    {
        private readonly TradeServer server = new TradeServer();

        public LS_权益_个股期权业务_委托下达_Caller()
        {
            Requests = new List<qy_sstockfund_entdirect_in>();
        }

        /// <summary>
        /// 收到的全部委托行
        /// </summary>
        public List<qy_sstockfund_entdirect_in> Requests { get; private set; }

        public LSOUTPUT_权益_个股期权业务_委托下达 Call(LSINPUT_权益_个股期权业务_委托下达 input, int companyId)
        {
            LSOUTPUT_权益_个股期权业务_委托下达 output = new LSOUTPUT_权益_个股期权业务_委托下达();
            lock (server)
            {
                if (input.QySstockfundEntdirectIn.Count == 0)
                {
                    output.ErrorNo = TradeServer.EmptyRequestErrorNo;
                    output.ErrorInfo = "委托列表为空";
                    return output;
                }
                int batchSerialNo = server.NextBatchSerialNo();
                foreach (qy_sstockfund_entdirect_in row in input.QySstockfundEntdirectIn)
                {
                    Requests.Add(row);
                    string refusal = TradeServer.Refuse(row.EntrustAmount, row.EntrustDirection, row.EntrustPriceType, row.EntrustPrice);
                    output.QySstockfundEntdirectOut.Add(new qy_sstockfund_entdirect_out
                    {
                        InsId = row.InsId,
                        InsModifyIndex = row.InsModifyIndex,
                        InsStockId = row.InsStockId,
                        BatchSerialNo = batchSerialNo,
                        EntrustSerialNo = refusal == null ? server.NextEntrustSerialNo() : 0,
                        ErrorNo = refusal == null ? 0 : 1,
                        ErrorInfo = refusal ?? "",
                        ErrorPathinfo = ""
                    });
                }
            }
            return output;
        }
    }

    public class LSControllerEQ
    {
        public LSControllerEQ()
        {
            LS_权益_个股期权业务_委托下达 = new LS_权益_个股期权业务_委托下达_Caller();
        }

        public LS_权益_个股期权业务_委托下达_Caller LS_权益_个股期权业务_委托下达 { get; private set; }
    }
}
