// Stand-in for the client's HSUCF.WPF.Controls: numeric box, button, validation rules and the validation scope.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace HSUCF.WPF.Controls
{
    public class ValidationRuleCollection : Collection<ValidationRule>
    {
    }

    /// <summary>
    /// 验证范围：挂在界面根容器上，IsStartValidation 为真时，ControlName 每次变化都按序验证其所列控件，遇到第一个未通过的即停，并回写 HasErrors
    /// </summary>
    public static class ValidationScope
    {
        public static readonly DependencyProperty RulesProperty = DependencyProperty.RegisterAttached(
            "Rules", typeof(ValidationRuleCollection), typeof(ValidationScope), new PropertyMetadata(null));

        public static readonly DependencyProperty IsStartValidationProperty = DependencyProperty.RegisterAttached(
            "IsStartValidation", typeof(bool), typeof(ValidationScope), new PropertyMetadata(false));

        public static readonly DependencyProperty ControlNameProperty = DependencyProperty.RegisterAttached(
            "ControlName", typeof(string), typeof(ValidationScope), new PropertyMetadata(null, onControlNameChanged));

        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.RegisterAttached(
            "HasErrors", typeof(bool), typeof(ValidationScope),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static bool GetIsStartValidation(DependencyObject d) { return (bool)d.GetValue(IsStartValidationProperty); }
        public static void SetIsStartValidation(DependencyObject d, bool value) { d.SetValue(IsStartValidationProperty, value); }
        public static string GetControlName(DependencyObject d) { return (string)d.GetValue(ControlNameProperty); }
        public static void SetControlName(DependencyObject d, string value) { d.SetValue(ControlNameProperty, value); }
        public static bool GetHasErrors(DependencyObject d) { return (bool)d.GetValue(HasErrorsProperty); }
        public static void SetHasErrors(DependencyObject d, bool value) { d.SetValue(HasErrorsProperty, value); }

        private static void onControlNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement root = d as FrameworkElement;
            if (root == null || !GetIsStartValidation(root) || string.IsNullOrEmpty(e.NewValue as string))
            {
                return;
            }
            bool hasErrors = false;
            foreach (string name in ((string)e.NewValue).Split(','))
            {
                FrameworkElement target = root.FindName(name.Trim()) as FrameworkElement;
                if (target != null && !Validate(target))
                {
                    hasErrors = true;
                    break;
                }
            }
            SetHasErrors(root, hasErrors);
        }

        /// <summary>
        /// Runs the control's rules in order; the first failure is shown on the control as a red
        /// border and tooltip. Returns whether all rules passed.
        /// </summary>
        public static bool Validate(FrameworkElement target)
        {
            ValidationRuleCollection rules = (ValidationRuleCollection)target.GetValue(RulesProperty);
            object error = null;
            if (rules != null)
            {
                foreach (ValidationRule rule in rules)
                {
                    ValidationResult result = rule.Validate(null, CultureInfo.CurrentCulture);
                    if (!result.IsValid)
                    {
                        error = result.ErrorContent;
                        break;
                    }
                }
            }
            Control control = target as Control;
            if (control != null)
            {
                control.BorderBrush = error == null ? SystemColors.ControlDarkBrush : Brushes.Red;
                control.BorderThickness = new Thickness(1);
            }
            target.ToolTip = error;
            return error == null;
        }
    }

    /// <summary>
    /// 数值输入框：标签、输入值、单位
    /// </summary>
    public class HsNumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(HsNumericUpDown),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IntervalProperty = DependencyProperty.Register(
            "Interval", typeof(decimal), typeof(HsNumericUpDown), new PropertyMetadata(1m));
        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register(
            "StringFormat", typeof(string), typeof(HsNumericUpDown), new PropertyMetadata("N0"));
        public static readonly DependencyProperty DecimalCountProperty = DependencyProperty.Register(
            "DecimalCount", typeof(int), typeof(HsNumericUpDown), new PropertyMetadata(0));
        public static readonly DependencyProperty LabelUnitProperty = DependencyProperty.Register(
            "LabelUnit", typeof(string), typeof(HsNumericUpDown), new PropertyMetadata(""));
        public static readonly DependencyProperty LabelUnitContainerWidthProperty = DependencyProperty.Register(
            "LabelUnitContainerWidth", typeof(double), typeof(HsNumericUpDown), new PropertyMetadata(24d));
        public static readonly DependencyProperty LabelContentProperty = DependencyProperty.Register(
            "LabelContent", typeof(string), typeof(HsNumericUpDown), new PropertyMetadata(""));

        public HsNumericUpDown()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            FrameworkElementFactory label = new FrameworkElementFactory(typeof(TextBlock));
            label.SetBinding(TextBlock.TextProperty, new Binding("LabelContent") { RelativeSource = RelativeSource.TemplatedParent });
            FrameworkElementFactory box = new FrameworkElementFactory(typeof(TextBox));
            box.SetValue(FrameworkElement.WidthProperty, 100d);
            box.SetBinding(TextBox.TextProperty, new Binding("Value") { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay, Converter = new NumericTextConverter() });
            FrameworkElementFactory unit = new FrameworkElementFactory(typeof(TextBlock));
            unit.SetBinding(TextBlock.TextProperty, new Binding("LabelUnit") { RelativeSource = RelativeSource.TemplatedParent });
            unit.SetBinding(FrameworkElement.WidthProperty, new Binding("LabelUnitContainerWidth") { RelativeSource = RelativeSource.TemplatedParent });
            panel.AppendChild(label);
            panel.AppendChild(box);
            panel.AppendChild(unit);
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetBinding(Border.BorderBrushProperty, new Binding("BorderBrush") { RelativeSource = RelativeSource.TemplatedParent });
            border.SetBinding(Border.BorderThicknessProperty, new Binding("BorderThickness") { RelativeSource = RelativeSource.TemplatedParent });
            border.AppendChild(panel);
            Template = new ControlTemplate(typeof(HsNumericUpDown)) { VisualTree = border };
        }

        public ValidationRuleCollection ValidationRules
        {
            get { return (ValidationRuleCollection)GetValue(ValidationScope.RulesProperty); }
            set { SetValue(ValidationScope.RulesProperty, value); }
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal Interval
        {
            get { return (decimal)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }

        public int DecimalCount
        {
            get { return (int)GetValue(DecimalCountProperty); }
            set { SetValue(DecimalCountProperty, value); }
        }

        public string LabelUnit
        {
            get { return (string)GetValue(LabelUnitProperty); }
            set { SetValue(LabelUnitProperty, value); }
        }

        public double LabelUnitContainerWidth
        {
            get { return (double)GetValue(LabelUnitContainerWidthProperty); }
            set { SetValue(LabelUnitContainerWidthProperty, value); }
        }

        public string LabelContent
        {
            get { return (string)GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }

        public void StartValidation()
        {
            ValidationScope.Validate(this);
        }
    }

    /// <summary>
    /// 数值框文本转换：空白为 0，其余按数字读取，读不出即为转换错误（保留原值）
    /// </summary>
    public class NumericTextConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToString(value, culture);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            if (string.IsNullOrWhiteSpace(text))
                return 0d;
            double result;
            return double.TryParse(text, NumberStyles.Float, culture, out result) ? (object)result : DependencyProperty.UnsetValue;
        }
    }

    public class HsButton : Button
    {
    }
}
