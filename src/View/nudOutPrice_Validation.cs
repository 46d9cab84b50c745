/*
 * Validation rule for the rollover out-price input. It mirrors the in-price rule, but checks
 * nudOutPrice and passes its LabelContent to the view model's InsPriceValidation.
 */
using System.Windows.Controls;
using T.Menu.Trade.FutureIns.ViewModel;
using System.Windows;
using System.Globalization;
using O.Menu.MenuCommon;
using AMF.Common;

namespace T.Menu.Trade.FutureIns.View
{
    class nudOutPrice_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel ViewModel;

        public nudOutPrice_Validation(DeRolloverEntrustViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Both the enabled state and company parameter 100013 equal to "1" are required;
            // otherwise the rule passes without consulting the view model.
            if (ViewModel.View.nudOutPrice.IsEnabled&&PubSysParamHelper.Company_Param_100013 == "1")
            {
                return ViewModel.InsPriceValidation(ViewModel.View.nudOutPrice.LabelContent);
            }

            return new ValidationResult(true, null);

        }
    }
}
