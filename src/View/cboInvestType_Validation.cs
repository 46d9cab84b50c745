/*
 * Validation rule for the invest-type combo box. It fails with template M5220026 and the field
 * label when the combo box is enabled and InvestType is 0.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;
using System.Windows;

namespace T.Menu.Trade.FutureIns.View
{
    class cboInvestType_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cboInvestType_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A disabled combo box always passes. The rule reads viewModel.View, which
            // DeEntrustView's constructor assigns.
            if (viewModel.View.cboInvestType.IsEnabled&&viewModel.DeEntrustOrderModel.InvestType == 0)
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "投资类型"));
            }

            return new ValidationResult(true, null);
        }
    }
}
