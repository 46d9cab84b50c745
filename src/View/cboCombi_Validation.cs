/*
 * Validation rule for the combination combo box. It fails with template M5220026 and the field
 * label when the order model's CombiId is 0.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.View
{
    class cboCombi_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cboCombi_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Only exactly 0 fails, so any other id passes, including a negative one.
            if (viewModel.DeEntrustOrderModel.CombiId == 0)
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "组合"));
            }

            return new ValidationResult(true, null);
        }
    }
}
