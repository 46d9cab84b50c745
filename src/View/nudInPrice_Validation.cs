/*
 * Validation rule for the rollover in-price input. When nudInPrice is enabled and company
 * parameter 100013 is "1", it returns the view model's InsPriceValidation result for the input's
 * LabelContent. Otherwise it passes.
 */
using System.Windows.Controls;
using T.Menu.Trade.FutureIns.ViewModel;
using System.Windows;
using System.Globalization;
using O.Menu.MenuCommon;
using AMF.Common;

namespace T.Menu.Trade.FutureIns.View
{
    class nudInPrice_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel viewModel;

        public nudInPrice_Validation(DeRolloverEntrustViewModel ViewModel)
        {
            viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (viewModel.View.nudInPrice.IsEnabled&&PubSysParamHelper.Company_Param_100013 == "1")
            {
                // The view model's result is returned unchanged, so the failure text comes from
                // InsPriceValidation.
                return viewModel.InsPriceValidation(viewModel.View.nudInPrice.LabelContent);
            }

            return new ValidationResult(true, null);

        }
    }
}
