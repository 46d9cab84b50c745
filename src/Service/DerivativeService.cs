/*
 * Submits batches of ordinary futures orders and reports the outcome on screen. The asynchronous
 * Order(AsyncContext, object) entry point unpacks a CallServiceParamCustom and passes its order
 * list and risk-warning flag to the synchronous Order overload, which builds the service input and
 * calls the derivatives controller. The entry point then judges success, packs everything into a
 * DerivativeParamOut, and pushes the result display and view-model notifications through the
 * instance's AsyncManager.
 */
using System;
using System.Collections.Generic;
using T.Menu.Trade.FutureIns.Entity;
using AMF.GlobalContext;
using AMF.Cache;
using T.Menu.Trade.FutureIns;
using T.Menu.Trade.FutureIns.Model;
using T.EquityCommon;
using AMF.Task;
using AMF.Service.DE;
using T.EquityCommon.Entity;
using AMF.BaseControl;
using AMF.BizControl;
using HSUCF.WPF.Core.MsgDelayDispatcher;
using O.Menu.MenuCommon;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.Service
{
    public class DerivativeService
    {
        #region 单例属性
        /// <summary>
        /// Lazily created shared instance, guarded by singleLock in both GetInstance and
        /// ResetInstance. After a reset, the next GetInstance builds a fresh object with its own
        /// new AsyncManager.
        /// </summary>
        static DerivativeService instance;
        static object singleLock = new object();

        public static DerivativeService GetInstance()
        {
            lock (singleLock)
            {
                if (instance == null)
                {
                    instance = new DerivativeService();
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

        #region 普通末变期货下单
        /// <summary>
        /// 普通期货委托
        /// </summary>
        /// <param name="context"></param>
        /// <param name="param"></param>
        public void Order(AsyncContext context, object param)
        {
            // Nothing happens unless the parameter, its Args and its ViewModel are all non-null.
            // If Args is not a List<DeEntrustOrderModel>, the as-cast gives null and the Count
            // check below throws inside the try, so the catch path runs.
            CallServiceParamCustom p = param as CallServiceParamCustom;
            if (p != null && p.Args != null && p.ViewModel != null)
            {
                //风险警示交互标志
                List<DeEntrustOrderModel> orderModels = p.Args as List<DeEntrustOrderModel>;
                AsyncViewModelBase viewModel = p.ViewModel as AsyncViewModelBase;
                try
                {
                    if (orderModels.Count > 0)
                    {
                        // Risk-warning handshake, traced: an incoming Flag of '1' turns
                        // interaction on, rewrites p.Flag to '0' and makes this same Order method
                        // the callback. When the call is re-run with the same parameter object, it
                        // arrives with '0', interaction is off, p.Flag becomes '\0' and the
                        // callback is the null action. Any other incoming value goes straight to
                        // that second state.
                        char flag = Convert.ToChar(p.Flag);//上参
                        bool flagRiskWarningInter = (flag == '1') ? true : false;//转换之后的风险警示交互标识(true展示给用户选择，false不做处理，默认false)
                        p.Flag = (flagRiskWarningInter == true ? '0' : '\0');
                        Action<AsyncContext, object> callbackHandler = flagRiskWarningInter ? new Action<AsyncContext, object>(Order) : ParamOut.CallServiceNullAction;

                        bool successFlag = false;
                        DerivativeParamOut paramOut = null;
                        DeEntrustOrderModel orderModel = orderModels[0];

                        LSOUTPUT_衍生品_期货交易_普通委托批量下达 resultData = Order(orderModels, flag);
                        paramOut = new DerivativeParamOut(resultData, orderModels);
                        // Success needs all three conditions: the call-level ErrorNo is 0, at
                        // least one per-order row came back, and no row has a non-zero ErrorNo.
                        // For example, two rows with one rejected gives false.
                        successFlag =
                            resultData.ErrorNo == 0 && resultData.YsSfuturesEntrustOut.Count > 0 &&
                            !resultData.YsSfuturesEntrustOut.Exists(x => x.ErrorNo != 0);

                        paramOut.CallServiceAction = callbackHandler;
                        paramOut.CallServiceParam = p;
                        paramOut.ViewModel = viewModel;
                        paramOut.SuccessFlag = successFlag;
                        // A fully successful batch of more than one order only shows a success
                        // message box. A single order, or any failure, goes to the result display
                        // with the title and the code string passed as they stand.
                        if (successFlag && orderModels.Count > 1)
                        {
                            asyncManager.CallView<string>(ShowSuccess, string.Format(LanguageDe.M5740079, "下达"));
                        }
                        else
                        {
                            if (paramOut != null)
                            {
                                //结果展示 查询消息标题
                                asyncManager.InvokeUI(new Action<DerivativeParamOut, string, string>(ParamOut.ShowResult<EntrustResult>), paramOut, "委托下达", "300020|33350020");
                            }
                        }

                        //撤销委托操作，重置下单按钮，清空选择的futureCombies
                        if (!paramOut.CallServiceActionFlag)
                        {
                            // Runs only when paramOut.CallServiceActionFlag is false. The view
                            // model first receives the success flag and the submitted orders, then
                            // a second call with that false flag and the disable_EntrustButton
                            // key.
                            asyncManager.CallView<bool, List<DeEntrustOrderModel>>(viewModel.CallServiceFinished, successFlag, orderModels);
                            asyncManager.CallView<bool, string>(viewModel.CallServiceFinished, paramOut.CallServiceActionFlag, "disable_EntrustButton");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including one thrown by the service call, resets the entrust
                    // button with false before the exception is handed to the view model's
                    // FailHandle.
                    asyncManager.CallView<bool, string>(viewModel.CallServiceFinished, false, "disable_EntrustButton");
                    asyncManager.CallView<Exception>(viewModel.FailHandle, ex);
                }
            }
        }

        /// <summary>
        /// 期货下单服务
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public LSOUTPUT_衍生品_期货交易_普通委托批量下达 Order(List<DeEntrustOrderModel> args, char riskWarningInteractive)
        {
            // Builds one ys_sfutures_entrust_in per model, in list order, with a fixed launch type
            // of '1', an empty third-party remark and the price type converted to a char. The
            // whole batch is then sent in one call using the current operator's company id from
            // the app session. The asynchronous entry point never passes an empty list.
            LSINPUT_衍生品_期货交易_普通委托批量下达 input = new LSINPUT_衍生品_期货交易_普通委托批量下达();
            foreach (DeEntrustOrderModel item in args)
            {
                ys_sfutures_entrust_in entrust = new ys_sfutures_entrust_in()
                {
                    AssetId = item.AssetId,
                    CloseDirection = item.ClosedEntrustDirection,
                    CombiId = item.CombiId,
                    EntrustAmount = item.EntrustAmount,
                    EntrustDirection = item.EntrustDirection,
                    EntrustLaunchType = '1',
                    EntrustPrice = item.EntrustPrice,
                    EntrustPriceType = Convert.ToChar(item.PriceType),
                    FundId = item.FundId,
                    InsId = item.InsId,
                    InsModifyIndex = item.InsModifyIndex,
                    InsStockId = item.InsStockID,
                    InvestType = item.InvestType,
                    MarketNo = item.MarketNo,
                    MinVolume = item.MinVolume,
                    ReportCode = item.ReportCode,
                    ThirdRemark = "",
                    TradeInterfaceType = item.TradeInterfaceType,
                };
                input.YsSfuturesEntrustIn.Add(entrust);
            }
            input.RiskWarningInteractive = riskWarningInteractive;
            //交易普通委托服务

            LSOUTPUT_衍生品_期货交易_普通委托批量下达 output = GContext.Get<LSControllerDE>().LS_衍生品_期货交易_普通委托批量下达.Call(input, GContext.Get<IAppSession>().OperatorInfo.CompanyId);
            return output;
        }

        #endregion

        #region 方法
        /// <summary>
        /// 成功消息处理
        /// </summary>
        /// <param name="msg"></param>
        private void ShowSuccess(string msg)
        {
            TMessageBox.ShowSuccess(msg);
        }
        #endregion
    }
}
