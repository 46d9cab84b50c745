/*
 * Validation rule for the fund combo box. It fails with template M5220026 and the field label when
 * the order model's FundId is 0.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.View
{
    class cboFund_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cboFund_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Only exactly 0 fails, so every other id passes.
            if (viewModel.DeEntrustOrderModel.FundId == 0)
            { 
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "产品"));
            }

            return new ValidationResult(true, null);
        }
    }
}
