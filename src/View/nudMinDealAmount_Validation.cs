/*
 * Validation rule for the minimum-deal amount input. It applies only while nudMinDealAmount is
 * both enabled and visible. MinVolume must be positive, reported with template M5220064, and must
 * not exceed EntrustAmount, reported with M5740092.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;
using O.Menu.MenuCommon;
using AMF.Common;
using System.Windows;

namespace T.Menu.Trade.FutureIns.View
{
    class nudMinDealAmount_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public nudMinDealAmount_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A hidden or collapsed input passes even when it is enabled.
            if (viewModel.View.nudMinDealAmount.IsEnabled&& viewModel.View.nudMinDealAmount.Visibility ==Visibility.Visible)
            {
                if (viewModel.DeEntrustOrderModel.MinVolume <= 0)
                {
                    return new ValidationResult(false, String.Format(LanguageDe.M5220064, "最小成交量"));
                }
                // Equal values pass. For example, MinVolume 300 with EntrustAmount 200 fails, and
                // the message gets "300" plus the min-deal unit and "200" plus the amount input's
                // unit.
                if (viewModel.DeEntrustOrderModel.MinVolume > viewModel.DeEntrustOrderModel.EntrustAmount)
                {
                    return new ValidationResult(false, String.Format(LanguageDe.M5740092, viewModel.DeEntrustOrderModel.MinVolume.ToString() + viewModel.View.nudMinDealAmount.LabelUnit, viewModel.DeEntrustOrderModel.EntrustAmount.ToString() + viewModel.View.nudEntrustAmount.LabelUnit));
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
