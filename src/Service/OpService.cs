/*
 * Submits batches of individual stock option orders and reports the result on screen. The
 * asynchronous Order(AsyncContext, object) entry point checks, from the first order alone, that
 * the market and direction count as an option trade. It then calls OrderOp to build the input and
 * call the equity controller, wraps the output in a SpotParamOut, and sends the result display and
 * view-model notifications through the AsyncManager. GetInstance and ResetInstance manage one
 * lazily created instance under a lock.
 */
using System;
using System.Collections.Generic;
using AMF.Cache;
using AMF.GlobalContext;
using AMF.Task;
using T.EquityCommon;
using T.EquityCommon.Entity;
using T.Menu.Trade.FutureIns.Entity;
using T.Menu.Trade.FutureIns.Model;
using AMF.Service.EQ;
using AMF.BaseControl;
using AMF.BizControl;
using O.Menu.MenuCommon;
using HSUCF.WPF.Core.MsgDelayDispatcher;

namespace T.Menu.Trade.FutureIns.Service
{
    public class OpService
    {
        #region 单例属性
        static OpService instance;
        static object singleLock = new object();

        public static OpService GetInstance()
        {
            lock (singleLock)
            {
                if (instance == null)
                {
                    instance = new OpService();
                }
                return instance;
            }
        }

        public static void ResetInstance()
        {
            lock (singleLock) { instance = null; }
        }
        #endregion

        private AsyncManager asyncManager = new AsyncManager();

        #region 个股期权委托
        /// <summary>
        /// 个股期权委托服务
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param">第一个参数：个股期权委托模型列表，第二个参数：回调函数对象</param>
        public void Order(AsyncContext context, object param)
        {
            CallServiceParamCustom p = param as CallServiceParamCustom;
            if (p != null && p.Args != null && p.ViewModel != null)
            {
                // A non-list Args makes orderModels null, so the Count check below throws inside
                // the try and the catch path resets the entrust button.
                List<OpEntrustOrderModel> orderModels = p.Args as List<OpEntrustOrderModel>;
                AsyncViewModelBase viewModel = p.ViewModel as AsyncViewModelBase;
                try
                {
                    if (orderModels.Count > 0)
                    {
                        // Same risk-warning handshake as the futures service: '1' enables
                        // interaction, rewrites p.Flag to '0' and sets Order as the callback for a
                        // repeat call. That repeat, or any other incoming value, leaves p.Flag as
                        // '\0' with the null action.
                        char flag = Convert.ToChar(p.Flag);//上参
                        bool flagRiskWarningInter = (flag == '1') ? true : false;//转换之后的风险警示交互标识(true展示给用户选择，false不做处理，默认false)
                        p.Flag = (flagRiskWarningInter == true ? '0' : '\0');
                        Action<AsyncContext, object> callbackHandler = flagRiskWarningInter ? new Action<AsyncContext, object>(Order) : ParamOut.CallServiceNullAction;

                        bool successFlag = false;
                        SpotParamOut paramOut = null;
                        OpEntrustOrderModel orderModel = orderModels[0];

                        // Only the first order's MarketNo and EntrustDirection decide whether the
                        // whole batch is sent; the remaining orders are not checked here.
                        if (O.Menu.MenuCommon.CommonFunc.GetIsOp(orderModel.MarketNo, orderModel.EntrustDirection))
                        {
                            #region 下单个股期权委托
                            LSOUTPUT_权益_个股期权业务_委托下达 resultData = OrderOp(orderModels, flag);
                            paramOut = new SpotParamOut(resultData, orderModels);
                            // Success needs ErrorNo 0, a non-empty output list and no per-order
                            // error. An empty output list therefore counts as failure.
                            successFlag =
                                  resultData.ErrorNo == 0 && resultData.QySstockfundEntdirectOut.Count > 0 &&
                                    !resultData.QySstockfundEntdirectOut.Exists(x => x.ErrorNo != 0);
                            #endregion
                        }


                        // When the option check above failed, no service call was made. The
                        // entrust button is reset with false and the method returns without
                        // showing any result.
                        if (paramOut == null)
                        {
                            asyncManager.CallView<bool, string>(viewModel.CallServiceFinished, false, "disable_EntrustButton");//设为false、不做处理
                            return;
                        }

                        paramOut.CallServiceAction = callbackHandler;
                        paramOut.CallServiceParam = p;
                        paramOut.ViewModel = viewModel;
                        paramOut.SuccessFlag = successFlag;

                        // Every outcome, including a fully successful batch of several orders,
                        // goes to the result display; there is no separate success message box
                        // here.
                        if (paramOut != null)
                        {
                            //结果展示 查询消息标题
                            asyncManager.InvokeUI(new Action<SpotParamOut, string, string>(ParamOut.ShowResult<EntrustResult>), paramOut, "委托下达", "300020|33350020");
                        }

                        //撤销委托操作，重置下单按钮，清空选择的futureCombies
                        if (!paramOut.CallServiceActionFlag)
                        {
                            // Only when CallServiceActionFlag is false is the view model told the
                            // result and the orders, then given the disable_EntrustButton notice.
                            asyncManager.CallView<bool, List<OpEntrustOrderModel>>(viewModel.CallServiceFinished, successFlag, orderModels);
                            asyncManager.CallView<bool, string>(viewModel.CallServiceFinished, paramOut.CallServiceActionFlag, "disable_EntrustButton");
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Exceptions reset the entrust button before FailHandle receives the
                    // exception.
                    asyncManager.CallView<bool, string>(viewModel.CallServiceFinished, false, "disable_EntrustButton");
                    asyncManager.CallView<Exception>(viewModel.FailHandle, ex);
                }
            }
        }

        /// <summary>
        /// 个股期权委托服务
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public LSOUTPUT_权益_个股期权业务_委托下达 OrderOp(List<OpEntrustOrderModel> args, char riskWarningInteractive)
        {
            // Builds one qy_sstockfund_entdirect_in per model, in list order. The model's price
            // type is sent only when CheckEdIsBuySaleOpenClose accepts the direction; otherwise
            // '0' is sent. Launch type, amount, balance, stockholder and covered flag come from
            // the model, and the batch goes out in one call with the operator's company id.
            LSINPUT_权益_个股期权业务_委托下达 input = new LSINPUT_权益_个股期权业务_委托下达();
            foreach (OpEntrustOrderModel item in args)
            {
                qy_sstockfund_entdirect_in entrust = new qy_sstockfund_entdirect_in()
                {
                    FundId = item.FundId,
                    CombiId = item.CombiId,
                    AssetId = item.AssetId,
                    MarketNo = item.MarketNo,
                    EntrustDirection = item.EntrustDirection,
                    EntrustLaunchType = item.EntrustLaunchType,
                    EntrustPriceType = O.Menu.MenuCommon.CommonFunc.CheckEdIsBuySaleOpenClose(item.EntrustDirection) ? Convert.ToChar(item.PriceType) : '0',
                    EntrustPrice = item.EntrustPrice,
                    EntrustBalance = item.EntrustBalance,
                    EntrustAmount = item.EntrustAmount,
                    InvestType = item.InvestType,
                    InsId = item.InsId,
                    InsModifyIndex = item.InsModifyIndex,
                    InsStockId = item.InsStockID,
                    TradeInterfaceType = item.TradeInterfaceType,
                    ReportCode = item.ReportCode,
                    StockholderId = item.StockholderId,
                    OptionCoveredFlag = item.OptionCoveredFlag
                };
                input.QySstockfundEntdirectIn.Add(entrust);
            }
            input.RiskWarningInteractive = riskWarningInteractive;
            //交易普通委托服务
            LSOUTPUT_权益_个股期权业务_委托下达 output = GContext.Get<LSControllerEQ>().LS_权益_个股期权业务_委托下达.Call(input, GContext.Get<IAppSession>().OperatorInfo.CompanyId);

            return output;

        }
        #endregion



    }
}
