/*
 * Validation rule for the price-type combo box. It fails with template M5220026 and the field
 * label when PriceType is an empty string.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;

namespace T.Menu.Trade.FutureIns.View
{
    class cmbPriceType_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cmbPriceType_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // String == compares against "" only, so a null PriceType passes this rule.
            if (viewModel.DeEntrustOrderModel.PriceType == "")
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "价格类型"));
            }

            return new ValidationResult(true, null);
        }
    }
}
