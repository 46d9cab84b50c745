// Stand-in for the client's grid column attributes (AMF.BizControl.GridControls): declarations only.
using System;
using System.Windows;
using DevExpress.Utils;

namespace AMF.BizControl.GridControls
{
    public interface IDataCheck
    {
    }

    public enum TGridStandardType
    {
        AlgoAmount, AlgoBalance, CombiCode, CombiName, DealAmount, DealBalance, DealStatus, EntrustAmount,
        EntrustDirection, EntrustStatus, FundCustId, InsAmount, InsBalance, InsControlType, InsId, InsPriceType,
        InvestType, MarketNo, Name, PriceChangeRatio, ReportCode, RevokeCause, SourceSysNo, StockName, UnEntrustBalance
    }

    public enum ColumnStyle
    {
        ImageControl
    }

    public enum NumberDisplayFormat
    {
        Number2
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnVisibleAttribute : Attribute
    {
        public ColumnVisibleAttribute(bool visible, bool allowShow = true) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnWidthAttribute : Attribute
    {
        public ColumnWidthAttribute(int width, DefaultBoolean visibility = DefaultBoolean.Default) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TGridStandardAttribute : Attribute
    {
        public TGridStandardAttribute(TGridStandardType type) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnStyleAttribute : Attribute
    {
        public ColumnStyleAttribute(ColumnStyle style, bool readOnly) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnHeaderToolTipAttribute : Attribute
    {
        public ColumnHeaderToolTipAttribute(string toolTip) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CellTextOptionAttribute : Attribute
    {
        public CellTextOptionAttribute(HorizontalAlignment horizontal, VerticalAlignment vertical) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CellNumberDisplayFormatAttribute : Attribute
    {
        public CellNumberDisplayFormatAttribute(NumberDisplayFormat format, string formatString) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnHeaderTextOptionsAttribute : Attribute
    {
        public ColumnHeaderTextOptionsAttribute(HorizontalAlignment horizontal) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnProgressBarAttribute : Attribute
    {
        public ColumnProgressBarAttribute(int barmin = 0, int barmax = 100, int barThumbWidth = 0, int barLabelMode = 0, int barBackground = 0) { }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnSortedAttribute : Attribute
    {
        public ColumnSortedAttribute(DefaultBoolean visibility = DefaultBoolean.Default) { }
    }
}
