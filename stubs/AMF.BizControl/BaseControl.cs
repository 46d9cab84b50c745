// Stand-in for the client's AMF.BaseControl dialogs.
using System.Diagnostics;
using System.Windows;

namespace AMF.BaseControl
{
    public enum FocusedBoxButton
    {
        Yes,
        No
    }

    /// <summary>
    /// 消息框：确认用 WPF 的 MessageBox，成功与提示只写到 Trace
    /// </summary>
    public static class TMessageBox
    {
        public static void ShowSuccess(string message)
        {
            Trace.WriteLine("成功：" + message);
        }

        public static void ShowTips(string message)
        {
            Trace.WriteLine("提示：" + message);
        }

        public static MessageBoxResult ShowConfirmYesNo(string message)
        {
            return MessageBox.Show(message, "确认", MessageBoxButton.YesNo);
        }

        public static MessageBoxResult ShowConfirmYesNo(string message, FocusedBoxButton focusedButton, string menuNo, string configNo)
        {
            return MessageBox.Show(message, "确认", MessageBoxButton.YesNo, MessageBoxImage.Question,
                focusedButton == FocusedBoxButton.Yes ? MessageBoxResult.Yes : MessageBoxResult.No);
        }
    }
}
