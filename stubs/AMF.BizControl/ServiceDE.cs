// Stand-in for the trading server's futures order service (AMF.Service.DE): answers from its input.
using System.Collections.Generic;

namespace AMF.Service.DE
{
    public class ys_sfutures_entrust_in
    {
        public int AssetId { get; set; }
        public char CloseDirection { get; set; }
        public int CombiId { get; set; }
        public double EntrustAmount { get; set; }
        public int EntrustDirection { get; set; }
        public char EntrustLaunchType { get; set; }
        public double EntrustPrice { get; set; }
        public char EntrustPriceType { get; set; }
        public int FundId { get; set; }
        public int InsId { get; set; }
        public int InsModifyIndex { get; set; }
        public int InsStockId { get; set; }
        public char InvestType { get; set; }
        public int MarketNo { get; set; }
        public double MinVolume { get; set; }
        public string ReportCode { get; set; }
        public string ThirdRemark { get; set; }
        public int TradeInterfaceType { get; set; }
    }

    public class ys_sfutures_entrust_out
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

    public class ys_sfutures_entrustriskdetail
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

    public class ys_sfutures_insriskfactor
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

    public class LSINPUT_衍生品_期货交易_普通委托批量下达
    {
        public LSINPUT_衍生品_期货交易_普通委托批量下达()
        {
            YsSfuturesEntrustIn = new List<ys_sfutures_entrust_in>();
        }

        public List<ys_sfutures_entrust_in> YsSfuturesEntrustIn { get; set; }
        public char RiskWarningInteractive { get; set; }
    }

    public class LSOUTPUT_衍生品_期货交易_普通委托批量下达
    {
        public LSOUTPUT_衍生品_期货交易_普通委托批量下达()
        {
            ErrorInfo = "";
            ErrorPathinfo = "";
            YsSfuturesEntrustOut = new List<ys_sfutures_entrust_out>();
            YsSfuturesEntrustriskdetail = new List<ys_sfutures_entrustriskdetail>();
            YsSfuturesInsriskfactor = new List<ys_sfutures_insriskfactor>();
        }

        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorPathinfo { get; set; }
        public List<ys_sfutures_entrust_out> YsSfuturesEntrustOut { get; set; }
        public List<ys_sfutures_entrustriskdetail> YsSfuturesEntrustriskdetail { get; set; }
        public List<ys_sfutures_insriskfactor> YsSfuturesInsriskfactor { get; set; }
    }

    /// <summary>
    /// 期货普通委托批量下达
    /// </summary>
    public class LS_衍生品_期货交易_普通委托批量下达_Caller
    {
        private readonly TradeServer server = new TradeServer();

        public LS_衍生品_期货交易_普通委托批量下达_Caller()
        {
            Requests = new List<ys_sfutures_entrust_in>();
        }

        /// <summary>
        /// 收到的全部委托行
        /// </summary>
        public List<ys_sfutures_entrust_in> Requests { get; private set; }

        public LSOUTPUT_衍生品_期货交易_普通委托批量下达 Call(LSINPUT_衍生品_期货交易_普通委托批量下达 input, int companyId)
        {
            LSOUTPUT_衍生品_期货交易_普通委托批量下达 output = new LSOUTPUT_衍生品_期货交易_普通委托批量下达();
            lock (server)
            {
                if (input.YsSfuturesEntrustIn.Count == 0)
                {
                    output.ErrorNo = TradeServer.EmptyRequestErrorNo;
                    output.ErrorInfo = "委托列表为空";
                    return output;
                }
                int batchSerialNo = server.NextBatchSerialNo();
                foreach (ys_sfutures_entrust_in row in input.YsSfuturesEntrustIn)
                {
                    Requests.Add(row);
                    string refusal = TradeServer.Refuse(row.EntrustAmount, row.EntrustDirection, row.EntrustPriceType, row.EntrustPrice);
                    output.YsSfuturesEntrustOut.Add(new ys_sfutures_entrust_out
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

    public class LSControllerDE
    {
        public LSControllerDE()
        {
            LS_衍生品_期货交易_普通委托批量下达 = new LS_衍生品_期货交易_普通委托批量下达_Caller();
        }

        public LS_衍生品_期货交易_普通委托批量下达_Caller LS_衍生品_期货交易_普通委托批量下达 { get; private set; }
    }
}
