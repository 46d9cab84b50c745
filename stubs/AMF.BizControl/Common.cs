// Stand-in for the client's AMF.Common helpers: number arithmetic, design-mode check and image names.
using System;
using System.Globalization;

namespace AMF.Common
{
    public static class NumberHelper
    {
        private const double Epsilon = 0.0000001;

        public static bool DoubleEqualZero(this double value)
        {
            return Math.Abs(value) < Epsilon;
        }

        /// <summary>
        /// Multiplies through decimal so that 0.1 * 3 gives 0.3; digits, when given, rounds the
        /// product.
        /// </summary>
        public static double DoubleMultiply(this double value, double multiplier, int digits = -1)
        {
            decimal product = (decimal)value * (decimal)multiplier;
            return (double)(digits < 0 ? product : Math.Round(product, digits, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Divides through decimal and rounds to digits.
        /// </summary>
        public static double DoubleDivision(double value, double divisor, int digits)
        {
            return (double)Math.Round((decimal)value / (decimal)divisor, digits, MidpointRounding.AwayFromZero);
        }

        public static string DisplayMoney(this double value, int digits)
        {
            return value.ToString("N" + digits, CultureInfo.CurrentCulture);
        }

        public static double ToDouble(this string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : 0;
        }

        public static double ToDouble(this decimal value)
        {
            return (double)value;
        }
    }

    public static class FormHelper
    {
        /// <summary>
        /// The module only runs inside the client here, never in a designer.
        /// </summary>
        public static bool IsDesignMode()
        {
            return false;
        }
    }

    public class TImageManager
    {
        public enum ImageSetEnum
        {
            Instruction_InsState_End_20,
            Instruction_InsState_Filled_20,
            Instruction_InsState_No_20,
            Instruction_InsState_OpenSucceed_20,
            Instruction_InsState_WaitNext_20,
            Instruction_Level_Bestparam_20,
            Instruction_Level_Immediate_20,
            Instruction_Level_Immediateur_20,
            Instruction_Level_Normal_20,
            Instruction_Level_Submine_20,
            Instruction_Level_Submineur_20,
            Instruction_New_Image_20,
            Instruction_New_placeholder_20,
            Instruction_PrivateIns_20,
            Instruction_Quashed_20,
            NoTopIns_16,
            TopIns_16
        }
    }
}

namespace AMF.Common.DataDictionary
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CellDictionaryAttribute : Attribute
    {
        public CellDictionaryAttribute(int dicNo)
        {
        }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
