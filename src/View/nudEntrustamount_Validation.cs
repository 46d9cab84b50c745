/*
 * Validation rule for the rollover target amount on DeRolloverEntrustViewModel, a different type
 * from nudEntrustAmount_Validation, whose name differs only in case. While the amount input is
 * enabled, it rejects amounts of zero or below and amounts above InsAmount. When either
 * InsInEntrustAmount or InsOutEntrustAmount is nonzero, it also rejects amounts below the larger
 * of the two.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Globalization;
using T.Menu.Trade.FutureIns.ViewModel;
using T.Common.LanguageDe.Properties;
using O.Menu.MenuCommon;
using AMF.Common;
using System.Windows;

namespace T.Menu.Trade.FutureIns.View
{
    class nudEntrustamount_Validation : ValidationRule
    {
        private DeRolloverEntrustViewModel viewModel;

        public nudEntrustamount_Validation(DeRolloverEntrustViewModel ViewModel)
        {
            this.viewModel = ViewModel;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (viewModel.View.nudEntrustAmount.IsEnabled)
            {
                if (viewModel.RolloverOrderMode.EntrustAmount <= 0)
                {
                    return new ValidationResult(false, String.Format(LanguageDe.M5220064, "展期目标数量"));
                }
                // An amount equal to InsAmount passes. The message repeats both amounts, each
                // followed by AmountUnitStr.
                if (viewModel.RolloverOrderMode.EntrustAmount > viewModel.RolloverOrderMode.InsAmount)
                {
                    return new ValidationResult(false, String.Format(@"{0}{1}{2}必须小于等于{3}{4}{5}", "展期目标数量",
                       viewModel.RolloverOrderMode.EntrustAmount.ToString(), viewModel.AmountUnitStr, "指令展期数量", viewModel.RolloverOrderMode.InsAmount.ToString(), viewModel.AmountUnitStr));
                }
                // Example: InsInEntrustAmount 300 and InsOutEntrustAmount 500 give a minimum of
                // 500, so an EntrustAmount of 400 fails.
                double minentrustAmount = Math.Max(viewModel.RolloverOrderMode.InsInEntrustAmount, viewModel.RolloverOrderMode.InsOutEntrustAmount);
                // When both in and out amounts are zero, the lower bound is skipped entirely.
                if ((!NumberHelper.DoubleEqualZero(viewModel.RolloverOrderMode.InsInEntrustAmount) || !NumberHelper.DoubleEqualZero(viewModel.RolloverOrderMode.InsOutEntrustAmount)) && viewModel.RolloverOrderMode.EntrustAmount<minentrustAmount)
                {
                    return new ValidationResult(false, String.Format(@"{0}{1}{2}必须大于等于{3}{4}", "展期目标数量",
                        viewModel.RolloverOrderMode.EntrustAmount.ToString(), viewModel.AmountUnitStr, minentrustAmount.ToString(), viewModel.AmountUnitStr));
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
