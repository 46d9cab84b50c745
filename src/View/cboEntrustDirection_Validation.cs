/*
 * Validation rule for the entrust-direction combo box, reporting template M5220026 with the field
 * label on failure.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.View
{
    class cboEntrustDirection_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cboEntrustDirection_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Zero and negative directions both fail, so -1 is rejected while 1 passes. The fund
            // and combination rules test only for 0.
            if (viewModel.DeEntrustOrderModel.EntrustDirection <= 0)
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "委托方向"));
            }

            return new ValidationResult(true, null);
        }
    }
}
