/*
 * Validation rule for the entrust price input, applied only when company parameter 100013 is "1"
 * and the input is enabled. The checks run in order and the first failure is returned: a zero
 * price, then EquityFunc.JudgeIfBestPrice, then the view model's price-interval check.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;
using O.Menu.MenuCommon;
using O.EquityCommon;
using AMF.Common;
using System.Windows;

namespace T.Menu.Trade.FutureIns.View
{
    class nudEntrustPrice_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public nudEntrustPrice_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The parameter is compared with the string "1". Any other value, including null,
            // skips every check below.
            if (PubSysParamHelper.Company_Param_100013 == "1" && viewModel.View.nudEntrustPrice.IsEnabled)
            {
                if (NumberHelper.DoubleEqualZero(viewModel.DeEntrustOrderModel.EntrustPrice))
                {
                    return new ValidationResult(false, String.Format(LanguageDe.M5220064, "价格"));
                }

                #region 打板特殊股票委托价格要求
                // Instruction price types '7' and '9' skip the JudgeIfBestPrice comparison. Any
                // non-empty message it returns becomes the failure text as is.
                if(viewModel.DeEntrustOrderModel.InsPriceType != '7' && viewModel.DeEntrustOrderModel.InsPriceType != '9')
                    {
                        string tempMsg = EquityFunc.JudgeIfBestPrice(viewModel.DeEntrustOrderModel.EntrustDirection, viewModel.DeEntrustOrderModel.InsPrice, viewModel.DeEntrustOrderModel.EntrustPrice);
                        if (!string.IsNullOrEmpty(tempMsg))
                        {
                            return new ValidationResult(false, tempMsg);
                        }
                    }
                #endregion

                if (!viewModel.priceIntervalCheck())
                {
                    // The message joins the input's Interval and LabelUnit. For example, Interval
                    // 0.5 with unit U gives "0.5U".
                    return new ValidationResult(false, String.Format(LanguageDe.M5220052, viewModel.View.nudEntrustPrice.Interval.ToString()+viewModel.View.nudEntrustPrice.LabelUnit));
                }
            }
                return new ValidationResult(true, null);
        }
    }
}
