// Stand-in for the client's T.EquityCommon.Model: risk rules and their factors shown with an order result.
using System.Collections.Generic;

namespace T.EquityCommon.Model
{
    public class RuleInfoModel
    {
        public RuleInfoModel()
        {
            FactorInfo = new List<FactorInfoModel>();
        }

        public int RiskSerialNo { get; set; }
        public int ViolationId { get; set; }
        public int CombiId { get; set; }
        public char InvestType { get; set; }
        public int EntrustDirecction { get; set; }
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public char WarnLevel { get; set; }
        public char WarnOperation { get; set; }
        public int RuleId { get; set; }
        public char RiskRuleType { get; set; }
        public string RuleTypeName { get; set; }
        public string RuleSummary { get; set; }
        public char CompareDirection { get; set; }
        public double Set_Value { get; set; }
        public double CalcValue { get; set; }
        public double NumeratorValue { get; set; }
        public double DenominatorValue { get; set; }
        public string CaclSummary { get; set; }
        public char ControlLayer { get; set; }
        public int LayerId { get; set; }
        public string LayerName { get; set; }
        public int FactLayerId { get; set; }
        public char DisplayUnit { get; set; }
        public string StockCollect { get; set; }
        public string LayerCollect { get; set; }
        public int RuleSubType { get; set; }
        public int DimId { get; set; }
        public char RiskViolationOrigin { get; set; }
        public int RiskViolationOriginSys { get; set; }
        public List<FactorInfoModel> FactorInfo { get; set; }
    }

    public class FactorInfoModel
    {
        public int ViolationId { get; set; }
        public int RuleId { get; set; }
        public int FactorId { get; set; }
        public int ParentFactorId { get; set; }
        public int FactorMode { get; set; }
        public string FactorName { get; set; }
        public double FactorMultiple { get; set; }
        public double FactorValue { get; set; }
        public string FactorName2 { get; set; }
        public double FactorValue2 { get; set; }
        public double ResidualProportion { get; set; }
        public double ResidualLimit { get; set; }
    }
}
