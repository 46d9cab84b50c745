// Stand-in for the client's T.EquityCommon.Entity: message and order-result entities shared by the trade screens.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using AMF.Service.EQ;
using AMF.Task;
using O.Menu.MenuCommon;
using T.EquityCommon.InterFace;
using T.EquityCommon.Model;

namespace T.EquityCommon.Entity
{
    /// <summary>
    /// 界面间消息
    /// </summary>
    public class SubscribeItem
    {
        public SubscribeItem()
        {
            Flag = true;
        }

        public bool Flag { get; set; }
        public int Tag { get; set; }
        public string SrcHandleId { get; set; }
        public List<string> TargetHandleIdList { get; set; }
        public object Entity { get; set; }
    }

    public class SendSubHQEntity
    {
        public string ReportCode { get; set; }
        public int MarketNo { get; set; }
        public string QuotationFormat { get; set; }
        public int EntrustDirection { get; set; }
        public AvailableInParam UseParam { get; set; }
    }

    public class SubHQEntity
    {
        public bool isRoll { get; set; }
        public object Object { get; set; }
    }

    public class RollSubHQEntity
    {
        public SendSubHQEntity subHQEntity { get; set; }
        public bool isRollover { get; set; }
    }

    public class InsQueryEntity
    {
        public int MarketNo { get; set; }
        public string ReportCode { get; set; }
        public string RolloverReportCode { get; set; }
        public int EntrustDirection { get; set; }
        public int FundId { get; set; }
        public int CombiId { get; set; }
        public char InvestType { get; set; }
        public char PositionType { get; set; }
        public EntrustViewType ViewType { get; set; }
        public string SourceSysNo { get; set; }
        public int TradePlatformId { get; set; }
        public int StockType { get; set; }
    }

    public class AvailableInParam
    {
        public string ReportCode { get; set; }
        public int MarketNo { get; set; }
        public double YesterdayClosePrice { get; set; }
        public double LastPrice { get; set; }
        public double InsAmount { get; set; }
        public string StockholderId { get; set; }
        public string BindSeat { get; set; }
        public double EndLastPrice { get; set; }
        public double UnderlyingSettlePrice { get; set; }
        public string FundCode { get; set; }
        public string AssetCode { get; set; }
        public string CombiCode { get; set; }
        public int TradePlatformId { get; set; }
        public int EntrustDirection { get; set; }
        public char InvestType { get; set; }
        public char PositionType { get; set; }
        public int ClearSpeed { get; set; }
    }

    public class ComboxItem : IComboxItem
    {
        public string DisplayCode { get; set; }
        public string DisplayName { get; set; }
    }

    public enum NormalMainMsgType
    {
        None
    }

    /// <summary>
    /// 服务调用参数：参数、风险警示交互标志、回调的视图模型
    /// </summary>
    public class CallServiceParamCustom
    {
        public CallServiceParamCustom(object args, char flag, object viewModel)
        {
            Args = args;
            Flag = flag;
            ViewModel = viewModel;
        }

        public object Args { get; set; }
        public object ViewModel { get; set; }
        public char Flag { get; set; }
    }

    public class ResultInfo
    {
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorPathinfo { get; set; }
    }

    public class EntrustResult : ResultInfo
    {
        public int BatchSerialNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public int InsId { get; set; }
        public string FundName { get; set; }
        public string CombiName { get; set; }
        public string ReportCode { get; set; }
        public string StockName { get; set; }
        public int MarketNo { get; set; }
        public int EntrustDirection { get; set; }
        public int RiskSerialNo { get; set; }
    }

    /// <summary>
    /// 服务出参：结果行、风控规则，以及结果界面的重新下达动作
    /// </summary>
    public class ParamOut
    {
        /// <summary>
        /// 无重新下达动作
        /// </summary>
        public static readonly Action<AsyncContext, object> CallServiceNullAction = (context, param) => { };

        public ParamOut()
        {
            ResultInfoList = new List<ResultInfo>();
            RiskInfoList = new List<RuleInfoModel>();
        }

        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorPathinfo { get; set; }
        public List<ResultInfo> ResultInfoList { get; set; }
        public List<RuleInfoModel> RiskInfoList { get; set; }
        public bool SystemErrorFlag { get; set; }
        public bool SuccessFlag { get; set; }
        /// <summary>
        /// 结果界面选择了重新下达
        /// </summary>
        public bool CallServiceActionFlag { get; set; }
        public Action<AsyncContext, object> CallServiceAction { get; set; }
        public object CallServiceParam { get; set; }
        public object ViewModel { get; set; }

        public virtual void CallServiceBefore()
        {
        }

        /// <summary>
        /// One RuleInfoModel per risk detail row. Factor rows are grouped by ViolationId|RuleId and
        /// attached only to rules of type 'E'.
        /// </summary>
        public void ConvertToRiskInfoList(List<qy_sentrust_riskdetail_out> riskDetailList, List<qy_ssecu_riskfactor> riskFactorList)
        {
            RiskInfoList.Clear();
            Dictionary<string, List<qy_ssecu_riskfactor>> factorDict = new Dictionary<string, List<qy_ssecu_riskfactor>>();
            foreach (qy_ssecu_riskfactor factor in riskFactorList)
            {
                string key = factor.ViolationId + "|" + factor.RuleId;
                if (!factorDict.ContainsKey(key))
                {
                    factorDict[key] = new List<qy_ssecu_riskfactor>();
                }
                factorDict[key].Add(factor);
            }
            foreach (qy_sentrust_riskdetail_out item in riskDetailList)
            {
                RuleInfoModel rule = new RuleInfoModel
                {
                    RiskSerialNo = item.RiskSerialNo,
                    ViolationId = item.ViolationId,
                    CombiId = item.CombiId,
                    InvestType = item.InvestType,
                    EntrustDirecction = item.EntrustDirection,
                    MarketNo = item.MarketNo,
                    ReportCode = item.ReportCode,
                    WarnLevel = item.WarnLevel,
                    WarnOperation = item.WarnOperation,
                    RuleId = item.RuleId,
                    RiskRuleType = item.RiskRuleType,
                    RuleTypeName = item.RuleTypeName,
                    RuleSummary = item.RuleSummary,
                    CompareDirection = item.CompareDirection,
                    Set_Value = item.SetValue,
                    CalcValue = item.CalcValue,
                    NumeratorValue = item.NumeratorValue,
                    DenominatorValue = item.DenominatorValue,
                    CaclSummary = item.RemarkShort,
                    ControlLayer = item.ControlLayer,
                    LayerId = item.LayerId,
                    LayerName = item.LayerName,
                    FactLayerId = item.FactLayerId,
                    DisplayUnit = item.DisplayUnit,
                    StockCollect = item.StockCollect,
                    LayerCollect = item.LayerCollect,
                    RuleSubType = item.RuleSubtype,
                    DimId = item.DimId,
                    RiskViolationOrigin = item.RiskViolationOrigin,
                    RiskViolationOriginSys = item.RiskViolationOriginSys
                };
                List<qy_ssecu_riskfactor> factors;
                if (rule.RiskRuleType == 'E' && factorDict.TryGetValue(item.ViolationId + "|" + item.RuleId, out factors))
                {
                    foreach (qy_ssecu_riskfactor factor in factors)
                    {
                        addFactorInfo(factor, rule);
                    }
                }
                RiskInfoList.Add(rule);
            }
        }

        /// <summary>
        /// Modes 2 and 5 fill the first name and value, modes 3 and 8 the second, with residuals
        /// for top-level factors by rule subtype; other modes are dropped.
        /// </summary>
        private static void addFactorInfo(qy_ssecu_riskfactor factor, RuleInfoModel rule)
        {
            FactorInfoModel info = new FactorInfoModel
            {
                ViolationId = factor.ViolationId,
                RuleId = factor.RuleId,
                FactorId = factor.FactorId,
                ParentFactorId = factor.ParentFactorId,
                FactorMode = factor.FactorMode
            };
            if (info.FactorMode == 2 || info.FactorMode == 5)
            {
                info.FactorName = factor.FactorName;
                info.FactorMultiple = factor.FactorMultiple;
                info.FactorValue = factor.FactorValue;
            }
            else if (info.FactorMode == 3 || info.FactorMode == 8)
            {
                info.FactorName2 = factor.FactorName;
                info.FactorValue2 = factor.FactorValue;
                if (info.ParentFactorId == 0 && rule.RuleSubType == 2)
                {
                    info.ResidualProportion = Math.Abs(rule.CalcValue - rule.Set_Value);
                    info.ResidualLimit = info.ResidualProportion * rule.DenominatorValue;
                }
                else if (info.ParentFactorId == 0 && rule.RuleSubType == 1)
                {
                    info.ResidualLimit = Math.Abs(rule.CalcValue - rule.Set_Value);
                }
            }
            else
            {
                return;
            }
            rule.FactorInfo.Add(info);
        }

        /// <summary>
        /// 结果展示：客户端的结果窗口，这里把每一行写到 Trace；没有人选择重新下达
        /// </summary>
        public static void ShowResult<T>(ParamOut paramOut, string title, string configKey) where T : ResultInfo
        {
            Trace.WriteLine(title + "：" + (paramOut.SuccessFlag ? "成功" : "失败"));
            foreach (ResultInfo result in paramOut.ResultInfoList)
            {
                Trace.WriteLine(string.Format("{0} {1} {2}", title, result.ErrorNo, result.ErrorInfo));
            }
            foreach (RuleInfoModel rule in paramOut.RiskInfoList)
            {
                Trace.WriteLine(string.Format("{0} {1} {2}", title, rule.RuleId, rule.RuleSummary));
            }
        }
    }
}

namespace T.EquityCommon.InterFace
{
    public interface IComboxItem
    {
        string DisplayName { get; }
    }
}
