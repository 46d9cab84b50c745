/*
 * Converts the reply of a batch futures entrust call into per-order results and risk rules for
 * display. The constructor copies the call's error fields. A nonzero error yields one ResultInfo
 * that repeats it. Otherwise each reply row is paired with the request model it came from and
 * becomes an EntrustResult, with fund and combination names read from the client cache. Either
 * way, ConvertToRiskInfoList then groups the risk factors by violation and rule, and addFactorInfo
 * attaches them to rules of type 'E'.
 */
using AMF.Cache.Basic;
using AMF.GlobalContext;
using AMF.Service.DE;
using System;
using System.Collections.Generic;
using T.EquityCommon.Entity;
using T.EquityCommon.Model;
using T.Menu.Trade.FutureIns.Model;

namespace T.Menu.Trade.FutureIns.Entity
{
    /// <summary>
    /// 批量衍生期货业务委托下达出参类
    /// </summary>
    public class DerivativeParamOut : ParamOut
    {
        /// <summary>
        /// args must hold the request models that were sent, since every reply row is matched back
        /// to one of them for names, codes and direction.
        /// </summary>
        public DerivativeParamOut(LSOUTPUT_衍生品_期货交易_普通委托批量下达 output,
            List<DeEntrustOrderModel> args)
        {
            this.ErrorNo = output.ErrorNo;
            this.ErrorInfo = output.ErrorInfo;
            this.ErrorPathinfo = output.ErrorPathinfo;
            this.ResultInfoList.Clear();
            // A nonzero call-level error skips the order rows; SystemErrorFlag is raised and the
            // only entry carries the call's own error number, text and path.
            if (this.ErrorNo != 0)
            {
                this.SystemErrorFlag = true;
                ResultInfo resultInfo = new ResultInfo();
                resultInfo.ErrorNo = this.ErrorNo;
                resultInfo.ErrorInfo = this.ErrorInfo;
                resultInfo.ErrorPathinfo = this.ErrorPathinfo;
                this.ResultInfoList.Add(resultInfo);
            }
            else
            {
                // 1 取委托输出结果
                for (int i = 0; i < output.YsSfuturesEntrustOut.Count; i++)
                {
                    var opt = output.YsSfuturesEntrustOut[i];

                    // A request matches only when instruction id, modify index and instruction
                    // stock id all agree; Find returns the first such model, so duplicates in args
                    // resolve to the earliest.
                    var model = args.Find(x => x.InsId == opt.InsId
                                                && x.InsModifyIndex == opt.InsModifyIndex
                                                && x.InsStockID == opt.InsStockId);
                    EntrustResult tempResult = new EntrustResult();
                    tempResult.BatchSerialNo = opt.BatchSerialNo;
                    tempResult.EntrustSerialNo = opt.EntrustSerialNo;
                    tempResult.InsId = model.InsId;
                    // Fund and combination ids come from the matched request, not the reply, and
                    // are turned into names through the client cache.
                    tempResult.FundName = GContext.Get<IClientCacheReader>().jc_fund.GetPK(model.FundId, false).FundName;
                    tempResult.CombiName = GContext.Get<IClientCacheReader>().jc_combi.GetPK(model.CombiId, false).CombiName;
                    tempResult.ReportCode = model.ReportCode;
                    tempResult.StockName = model.StockName;
                    tempResult.MarketNo = model.MarketNo;
                    tempResult.EntrustDirection = model.EntrustDirection;
                    tempResult.RiskSerialNo = opt.RiskSerialNo;
                    tempResult.ErrorInfo = opt.ErrorInfo;
                    tempResult.ErrorNo = opt.ErrorNo;
                    tempResult.ErrorPathinfo = opt.ErrorPathinfo;
                    this.ResultInfoList.Add(tempResult);
                }
            }
            // 2 处理风控信息集合
            ConvertToRiskInfoList(output.YsSfuturesEntrustriskdetail, output.YsSfuturesInsriskfactor);

        }
        /// <summary>
        /// Rebuilds RiskInfoList: each risk detail becomes a RuleInfoModel, and a rule of type 'E'
        /// also gets the factors sharing its ViolationId and RuleId. Factors are grouped into a
        /// dictionary first, so each rule finds its own with one lookup instead of scanning the
        /// whole factor list.
        /// </summary>
        public virtual void ConvertToRiskInfoList(List<ys_sfutures_entrustriskdetail> riskDetailList, List<ys_sfutures_insriskfactor> riskFactorList)
        {
            this.RiskInfoList.Clear();
            var factorDict = new Dictionary<string, List<ys_sfutures_insriskfactor>>();
            foreach (var factor in riskFactorList)
            {
                // The separator keeps pairs apart: without it, ViolationId 1 with RuleId 23 and
                // ViolationId 12 with RuleId 3 would both give "123".
                string key = factor.ViolationId.ToString() + "|" + factor.RuleId.ToString();
                if (!factorDict.ContainsKey(key))
                {
                    factorDict[key] = new List<ys_sfutures_insriskfactor>();
                }
                factorDict[key].Add(factor);
            }
            foreach (var item in riskDetailList)
            {
                RuleInfoModel riskRuleInfo = new RuleInfoModel();
                riskRuleInfo.RiskSerialNo = item.RiskSerialNo;
                riskRuleInfo.ViolationId = item.ViolationId;
                riskRuleInfo.CombiId = item.CombiId;
                riskRuleInfo.InvestType = item.InvestType;
                riskRuleInfo.EntrustDirecction = item.EntrustDirection;
                riskRuleInfo.MarketNo = item.MarketNo;
                riskRuleInfo.ReportCode = item.ReportCode;
                riskRuleInfo.WarnLevel = item.WarnLevel;
                riskRuleInfo.WarnOperation = item.WarnOperation;
                riskRuleInfo.RuleId = item.RuleId;
                riskRuleInfo.RiskRuleType = item.RiskRuleType;
                riskRuleInfo.RuleTypeName = item.RuleTypeName;
                riskRuleInfo.RuleSummary = item.RuleSummary;
                riskRuleInfo.CompareDirection = item.CompareDirection;
                // Set_Value, CalcValue and DenominatorValue are copied before factors are
                // attached, because addFactorInfo reads them from the rule to derive residuals.
                riskRuleInfo.Set_Value = item.SetValue;
                riskRuleInfo.CalcValue = item.CalcValue;
                riskRuleInfo.NumeratorValue = item.NumeratorValue;
                riskRuleInfo.DenominatorValue = item.DenominatorValue;
                riskRuleInfo.CaclSummary = item.RemarkShort;
                riskRuleInfo.ControlLayer = item.ControlLayer;
                riskRuleInfo.LayerId = item.LayerId;
                riskRuleInfo.LayerName = item.LayerName;
                riskRuleInfo.FactLayerId = item.FactLayerId;
                riskRuleInfo.DisplayUnit = item.DisplayUnit;
                riskRuleInfo.StockCollect = item.StockCollect;
                riskRuleInfo.LayerCollect = item.LayerCollect;
                riskRuleInfo.RuleSubType = item.RuleSubtype;
                riskRuleInfo.WarnLevel = item.WarnLevel;
                riskRuleInfo.WarnOperation = item.WarnOperation;
                riskRuleInfo.DimId = item.DimId;
                riskRuleInfo.RiskViolationOrigin = item.RiskViolationOrigin;
                riskRuleInfo.RiskViolationOriginSys = item.RiskViolationOriginSys;
                // Factors are looked up only for type 'E'; the Count check skips the lookup when
                // the reply had no factors, and a rule whose key has no factors is still added,
                // just without any.
                if (riskRuleInfo.RiskRuleType == 'E' && riskFactorList.Count > 0)
                {
                    string key = item.ViolationId.ToString() + "|" + item.RuleId.ToString();
                    if (factorDict.ContainsKey(key))
                    {
                        this.addFactorInfo(factorDict[key], riskRuleInfo);
                    }
                }
                this.RiskInfoList.Add(riskRuleInfo);
            }
        }
        /// <summary>
        /// Appends to rule.FactorInfo only factors whose FactorMode is 2, 5, 3 or 8; all others are
        /// dropped. Modes 2 and 5 fill the first name, multiple and value, while modes 3 and 8 fill
        /// the second name and value and, for a top-level factor, residual figures taken from the
        /// rule.
        /// </summary>
        private void addFactorInfo(List<ys_sfutures_insriskfactor> riskFactorList, RuleInfoModel rule)
        {
            foreach (var factor in riskFactorList)
            {
                FactorInfoModel factorInfo = new FactorInfoModel();
                factorInfo.ViolationId = factor.ViolationId;
                factorInfo.RuleId = factor.RuleId;
                factorInfo.FactorId = factor.FactorId;
                factorInfo.ParentFactorId = factor.ParentFactorId;
                factorInfo.FactorMode = factor.FactorMode;
                if (factorInfo.FactorMode == 2 || factorInfo.FactorMode == 5)
                {
                    factorInfo.FactorName = factor.FactorName;
                    factorInfo.FactorMultiple = factor.FactorMultiple;
                    factorInfo.FactorValue = factor.FactorValue;
                }
                if (factorInfo.FactorMode == 3 || factorInfo.FactorMode == 8)
                {
                    factorInfo.FactorName2 = factor.FactorName;
                    factorInfo.FactorValue2 = factor.FactorValue;
                    // Residuals apply only to a factor with ParentFactorId 0 and only for
                    // RuleSubType 2 or 1; other subtypes leave them at their defaults.
                    if (factorInfo.ParentFactorId == 0)
                    {
                        if (rule.RuleSubType == 2)
                        {
                            // Example: CalcValue 0.12, Set_Value 0.10 and DenominatorValue
                            // 1,000,000 give ResidualProportion 0.02 and ResidualLimit 20,000;
                            // Math.Abs makes the order of the two values irrelevant.
                            factorInfo.ResidualProportion = Math.Abs(rule.CalcValue - rule.Set_Value);
                            factorInfo.ResidualLimit = factorInfo.ResidualProportion * rule.DenominatorValue;
                        }
                        if (rule.RuleSubType == 1)
                        {
                            // Subtype 1 uses the absolute gap as the limit directly: CalcValue 500
                            // and Set_Value 800 give ResidualLimit 300, and ResidualProportion is
                            // not set here.
                            factorInfo.ResidualLimit = Math.Abs(rule.CalcValue - rule.Set_Value);
                        }
                    }
                }
                if (factorInfo.FactorMode == 2 || factorInfo.FactorMode == 5 || factorInfo.FactorMode == 3 || factorInfo.FactorMode == 8)
                {
                    rule.FactorInfo.Add(factorInfo);
                }
            }
        }
        public override void CallServiceBefore()
        {
            base.CallServiceBefore();
        }
    }
}
