/*
 * Builds the per-order results of a single-stock option entrust call, following the same steps as
 * the futures batch reply. A nonzero call error yields one ResultInfo. Otherwise each reply row is
 * paired with its request model and turned into an EntrustResult with fund and combination names
 * from the client cache. Risk details and factors are then handed to the ConvertToRiskInfoList
 * inherited from ParamOut.
 */
using AMF.Cache.Basic;
using AMF.GlobalContext;
using AMF.Service.EQ;
using System.Collections.Generic;
using T.EquityCommon.Entity;
using T.EquityCommon.Model;
using T.Menu.Trade.FutureIns.Model;

namespace T.Menu.Trade.FutureIns.Entity
{
    /// <summary> 
    /// 个股期权委托下达出参类
    /// </summary>
    public class SpotParamOut : ParamOut
    {
        /// <summary>
        /// Adds nothing; it only forwards to ParamOut.CallServiceBefore.
        /// </summary>
        public override void CallServiceBefore()
        {
            base.CallServiceBefore();
        }
        public SpotParamOut(LSOUTPUT_权益_个股期权业务_委托下达 output,
          List<OpEntrustOrderModel> args)
        {
            this.ErrorNo = output.ErrorNo;
            this.ErrorInfo = output.ErrorInfo;
            this.ErrorPathinfo = output.ErrorPathinfo;
            this.ResultInfoList.Clear();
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
                for (int i = 0; i < output.QySstockfundEntdirectOut.Count; i++)
                {
                    var opt = output.QySstockfundEntdirectOut[i];

                    // Matching requires instruction id, modify index and instruction stock id to
                    // agree together; the first match in args wins.
                    var model = args.Find(x => x.InsId == opt.InsId
                                                && x.InsModifyIndex == opt.InsModifyIndex
                                                && x.InsStockID == opt.InsStockId);

                    EntrustResult tempResult = new EntrustResult();
                    tempResult.BatchSerialNo = opt.BatchSerialNo;
                    tempResult.EntrustSerialNo = opt.EntrustSerialNo;
                    // InsId is taken from the reply row here, which equals the matched model's
                    // InsId because the match requires it.
                    tempResult.InsId = opt.InsId;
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
            ConvertToRiskInfoList(output.QySentrustRiskdetailOut, output.QySsecuRiskfactor);

        }
    }
}
