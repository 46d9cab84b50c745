/*
 * Validation rule for the close-direction combo box. It fails with template M5220026 and the field
 * label only when that combo box is visible and ClosedEntrustDirection is 0.
 */
using System;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;
using System.Windows;

namespace T.Menu.Trade.FutureIns.View
{
    class cboClosedEntrustDirection_Validation : ValidationRule
    {
        private DeEntrustViewModel viewModel;

        public cboClosedEntrustDirection_Validation(DeEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // When the combo box is Hidden or Collapsed, the rule passes whatever the model holds.
            if(viewModel.View.cboClosedEntrustDirection.Visibility==Visibility.Visible)
            { 
            if (viewModel.DeEntrustOrderModel.ClosedEntrustDirection == 0)
            {
                return new ValidationResult(false, String.Format(LanguageDe.M5220026, "平仓方向"));
            }
            }

            return new ValidationResult(true, null);
        }
    }
}
