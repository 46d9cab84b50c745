/*
 * Validation rule for the entrust amount input. While nudEntrustAmount is enabled it rejects an
 * EntrustAmount of zero or below, using template M5220064 with the field label.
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
    class nudEntrustAmount_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public nudEntrustAmount_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A disabled amount input always passes, whatever EntrustAmount holds.
            if (viewModel.View.nudEntrustAmount.IsEnabled)
            {
                if (viewModel.DeEntrustOrderModel.EntrustAmount <= 0)
                {
                    return new ValidationResult(false, String.Format(LanguageDe.M5220064, "数量"));
                }
            }
                return new ValidationResult(true, null);
        }
    }
}
