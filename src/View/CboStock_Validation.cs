/*
 * Validation rule for the stock combo box that fails with the localized message M5740049 when the
 * order model held by the view model has no SelectedStockCache.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.View
{
    class CboStock_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public CboStock_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The bound value is ignored; the check reads the shared order model, so it reflects
            // whatever the view model currently holds.
            if (viewModel.DeEntrustOrderModel.SelectedStockCache == null)
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5740049));
            }

            return new ValidationResult(true, null);
        }
    }
}
