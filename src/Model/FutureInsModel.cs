/*
 * Holds one futures instruction row for a grid: raw codes and numbers sit beside display strings
 * and status images, and each member carries column attributes (visibility, width, number format)
 * for the grid. Part of the members keep their values in the ViewModelBase store through GetValue
 * and SetValue, keyed by a lambda naming the property; the rest are plain auto-properties or
 * private backing fields. Eight setters (NewinsFlag, StickFlag, SpecialInsFlag, InsStatus,
 * InstructionLevel, Tradeable, InsPrice, RevokeFlag) each derive a companion image or text through
 * a private update method. Those methods read other members, so those members must be filled
 * first.
 */
using System;
using System.Windows;
using HSUCF.WPF.Core;
using AMF.Common;
using AMF.Common.DataDictionary;
using System.ComponentModel;
using O.EquityCommon;
using O.Menu.MenuCommon;
using AMF.BizControl.GridControls;

namespace T.Menu.Trade.FutureIns.Model
{
    /// <summary>
    /// 期货委托单model
    /// </summary>
    public class FutureInsModel : ViewModelBase, IDataCheck
    {
        /// <summary>
        /// 父id，格式为“sourcesysno|insid
        /// </summary>
        [ColumnVisible(false, false)]
        public string ParentId { get; set; }
        /// <summary>
        /// 子Id，子Id默认情况为""
        /// </summary>
        [ColumnVisible(false, false)]
        public string ChildId { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        [DisplayName("选择")]
        [ColumnVisible(false)]
        [CellTextOption(HorizontalAlignment.Center, VerticalAlignment.Center)]
        [ColumnWidth(80, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public bool IsChecked
        {
            get
            {
                // The value lives in the base-class store and is looked up by the property named
                // in the lambda, not in a field of this class. The same GetValue/SetValue pair
                // recurs for every wrapped property below.
                return GetValue<bool>(() => IsChecked);
            }
            set
            {
                SetValue(() => IsChecked, value);
            }
        }

        /// <summary>
        /// Method form of ticking or clearing the row. It assigns IsChecked, so it goes through the
        /// same SetValue path as a direct property set and has no other effect.
        /// </summary>
        public void SetChecked(bool isCheck)
        {
            IsChecked = isCheck;
        }

        /// <summary>
        /// 指令来源系统号
        /// </summary>
        [TGridStandard(TGridStandardType.SourceSysNo)]
        [ColumnVisible(true, true)]
        [ColumnWidth(100, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string SourceSysNo
        {
            get
            {
                // The constructor sets this to an empty string. Nothing in this class builds
                // ParentId from it, so the code that loads the row has to fill both.
                return GetValue<string>(() => SourceSysNo);
            }
            set
            {
                SetValue(() => SourceSysNo, value);
            }
        }

        /// <summary>
        /// 母单ID
        /// </summary>
        [TGridStandard(TGridStandardType.InsId)]
        public string InsIdText { get; set; }

        /// <summary>
        /// 新指令标志
        /// </summary>
        [ColumnVisible(false)]
        public TImageManager.ImageSetEnum NewinsFlagImage { get; set; }

        /// <summary>
        /// 是否为置顶指令
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("是否为置顶指令")]
        [DisplayName("是否为置顶指令")]
        [ColumnWidth(38, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnSorted(visibility: DevExpress.Utils.DefaultBoolean.False)]
        public TImageManager.ImageSetEnum StickFlagImage { get; set; }

        /// <summary>
        /// 特殊指令标志
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("是否为特殊指令")]
        [DisplayName("是否为特殊指令")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum SpecialInsFlagImage { get; set; }

        /// <summary>
        /// 指令状态
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("指令状态")]
        [DisplayName("指令状态")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum InsStatusImage { get; set; }

        /// <summary>
        /// 指令操作级别
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("指令操作级别")]
        [DisplayName("指令操作级别")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum InstructionLevelImage { get; set; }

        /// <summary>
        /// 是否可交易
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("是否可交易")]
        [DisplayName("是否可交易")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum TradeableImage { get; set; }

        /// <summary>
        /// 多日指令状态
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("多日指令状态")]
        [DisplayName("多日指令状态")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum MultidayInsStatusImage { get; set; }

        /// <summary>
        /// 指令时间状态
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("指令时间状态")]
        [DisplayName("指令时间状态")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum InsTimeStatusImage { get; set; }

        /// <summary>
        /// 是否算法交易
        /// </summary>
        [ColumnStyle(ColumnStyle.ImageControl, true)]
        [ColumnHeaderToolTip("是否算法交易")]
        [DisplayName("是否算法交易")]
        [ColumnWidth(24, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public TImageManager.ImageSetEnum StrategyFlagImage { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        [TGridStandard(TGridStandardType.ReportCode)]
        [DisplayName("证券代码")]
        public string ReportCode { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        [TGridStandard(TGridStandardType.StockName)]
        [DisplayName("证券名称")]
        public string StockName { get; set; }

        /// <summary>
        /// 投资类型
        /// </summary>
        [TGridStandard(TGridStandardType.InvestType)]
        public string InvestTypeText { get; set; }

        /// <summary>
        /// 涨跌比例
        /// </summary>
        [TGridStandard(TGridStandardType.PriceChangeRatio)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N2}")]
        public double PriceChangeRatio { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        [TGridStandard(TGridStandardType.EntrustDirection)]
        public string EntrustDirectionText { get; set; }

        /// <summary>
        /// 期权备兑标志
        /// </summary>
        [ColumnVisible(false)]
        public char OptionCoveredFlag { get; set; }

        /// <summary>
        /// 是否备兑
        /// </summary>
        [DisplayName("是否备兑")]
        [ColumnWidth(84, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string OptionCoveredFlagStr { get; set; }

        /// <summary>
        /// 指令来源
        /// </summary>
        [TGridStandard(TGridStandardType.Name)]
        [DisplayName("指令来源")]
        [ColumnWidth(84, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string InstructionSourceNoName { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        [TGridStandard(TGridStandardType.InsPriceType)]
        [DisplayName("价格模式")]
        [ColumnWidth(84, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string InsPriceTypeText { get; set; }

        /// <summary>
        /// 指令价格
        /// </summary>
        [DisplayName("指令价格")]
        [ColumnWidth(84, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [ColumnHeaderTextOptions(HorizontalAlignment.Right)]
        public string InsPriceText { get; set; }

        /// <summary>
        /// 指令数量
        /// </summary>
        [TGridStandard(TGridStandardType.InsAmount)]
        public double InsAmount { get; set; }

        /// <summary>
        /// 指令金额
        /// </summary>
        [TGridStandard(TGridStandardType.InsBalance)]
        [ColumnVisible(false)]
        public double InsBalance { get; set; }

        /// <summary>
        /// 指令金额
        /// </summary>
        [DisplayName("指令金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [ColumnHeaderTextOptions(HorizontalAlignment.Right)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N2}")]
        public string InsBalanceStr
        {
            get
            {
                // Display text for the instruction amount. The constructor sets "--" while
                // InsBalance is 0, and no member here converts InsBalance into this text. The
                // loader must update both together, or this cell will disagree with the InsBalance
                // column marked ColumnVisible(false).
                return GetValue<string>(() => InsBalanceStr);
            }
            set
            {
                SetValue(() => InsBalanceStr, value);
            }
        }

        /// <summary>
        /// 预计执行时间
        /// </summary>
        [DisplayName("预计执行时间(分)")]
        [ColumnWidth(115, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N0}")]
        [ColumnVisible(true, false)]
        public string InsEstimatedExecTime { get; set; }

        /// <summary>
        /// 预计执行速度
        /// </summary>
        [DisplayName("预计执行速度(股/分)")]
        [ColumnWidth(130, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N0}")]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [ColumnVisible(true, false)]
        public string InsEstimateExecSpeed { get; set; }

        /// <summary>
        /// 头寸类型
        /// </summary>
        [DisplayName("头寸类型")]
        [ColumnVisible(false)]
        public char CashGroupProp { get; set; }

        /// <summary>
        /// 头寸类型
        /// </summary>
        [DisplayName("头寸类型")]
        [ColumnVisible(true, false)]
        public string CashGroupPropShow { get; set; }

        /// <summary>
        /// 合约编号
        /// </summary>
        [DisplayName("合约编号")]
        [ColumnVisible(true, false)]
        public string CompactId { get; set; }

        /// <summary>
        /// 还券模式
        /// </summary>
        [DisplayName("还券模式")]
        [CellDictionary(90401)]
        [ColumnVisible(true, false)]
        public char PayKind { get; set; }

        /// <summary>
        /// 未申报数量
        /// </summary>
        [TGridStandard(TGridStandardType.EntrustAmount)]
        [DisplayName("剩余数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public double UnEntrustAmount { get; set; }

        /// <summary>
        /// 校验码
        /// </summary>
        [DisplayName("校验码")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string InsCheckCode
        {
            get
            {
                // Starts as an empty string from the constructor; nothing in this class reads or
                // derives it.
                return GetValue<string>(() => InsCheckCode);
            }
            set
            {
                SetValue(() => InsCheckCode, value);
            }
        }

        /// <summary>
        /// 未申报额
        /// </summary>
        [TGridStandard(TGridStandardType.UnEntrustBalance)]
        [ColumnVisible(false)]
        [DisplayName("剩余金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public double UnEntrustBalance { get; set; }

        /// <summary>
        /// 未申报额
        /// </summary>
        [DisplayName("剩余金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [ColumnHeaderTextOptions(HorizontalAlignment.Right)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N2}")]
        [ColumnVisible(true, false)]
        public string UnEntrustBalanceStr
        {
            get
            {
                // Text counterpart of UnEntrustBalance, starting as "--". As with InsBalanceStr,
                // no code here formats the double into it, so the two are only consistent if the
                // caller sets both.
                return GetValue<string>(() => UnEntrustBalanceStr);
            }
            set
            {
                SetValue(() => UnEntrustBalanceStr, value);
            }
        }

        /// <summary>
        /// 算法委托量
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoAmount)]
        [DisplayName("算法交易委托数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string AlgoEntrustAmountShow
        {
            get
            {
                // Text twin of AlgoEntrustAmount. The four *Show strings start as "--" and are
                // never recomputed here from their double counterparts, so a row that only sets
                // the doubles keeps showing "--".
                return GetValue<string>(() => AlgoEntrustAmountShow);
            }
            set
            {
                SetValue(() => AlgoEntrustAmountShow, value);
            }
        }

        /// <summary>
        /// 算法总数量
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoAmount)]
        [DisplayName("算法交易母单数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string AlgoAmountShow
        {
            get
            {
                return GetValue<string>(() => AlgoAmountShow);
            }
            set
            {
                SetValue(() => AlgoAmountShow, value);
            }
        }

        /// <summary>
        /// 算法委托金额
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoBalance)]
        [DisplayName("算法交易委托金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string AlgoEntrustBalanceShow
        {
            get
            {
                return GetValue<string>(() => AlgoEntrustBalanceShow);
            }
            set
            {
                SetValue(() => AlgoEntrustBalanceShow, value);
            }
        }

        /// <summary>
        /// 算法总额
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoBalance)]
        [DisplayName("算法交易母单金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string AlgoBalanceShow
        {
            get
            {
                return GetValue<string>(() => AlgoBalanceShow);
            }
            set
            {
                SetValue(() => AlgoBalanceShow, value);
            }
        }

        /// <summary>
        /// 算法委托量
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoAmount)]
        [DisplayName("算法交易委托数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoEntrustAmount
        {
            get
            {
                // The constructor fills this once as AlgoAmount minus AlgoUnentrustAmount (0 - 0 =
                // 0). Later changes to either operand do not update it, so a caller that changes
                // them must recompute it; for example, AlgoAmount 1000 and AlgoUnentrustAmount 300
                // should give 700.
                return GetValue<double>(() => AlgoEntrustAmount);
            }
            set
            {
                SetValue(() => AlgoEntrustAmount, value);
            }
        }

        /// <summary>
        /// 算法总数量
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoAmount)]
        [DisplayName("算法交易母单数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoAmount
        {
            get
            {
                return GetValue<double>(() => AlgoAmount);
            }
            set
            {
                SetValue(() => AlgoAmount, value);
            }
        }

        /// <summary>
        /// 算法委托金额
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoBalance)]
        [DisplayName("算法交易委托金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoEntrustBalance
        {
            get
            {
                // Same one-time derivation as AlgoEntrustAmount, from AlgoBalance minus
                // AlgoUnentrustBalance. For AlgoBalance 50000 and AlgoUnentrustBalance 20000 the
                // expected value is 30000, and the caller has to set it after construction.
                return GetValue<double>(() => AlgoEntrustBalance);
            }
            set
            {
                SetValue(() => AlgoEntrustBalance, value);
            }
        }

        /// <summary>
        /// 算法总额
        /// </summary>
        [TGridStandard(TGridStandardType.AlgoBalance)]
        [DisplayName("算法交易母单金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoBalance
        {
            get
            {
                return GetValue<double>(() => AlgoBalance);
            }
            set
            {
                SetValue(() => AlgoBalance, value);
            }
        }

        /// <summary>
        /// 算法未申报量
        /// </summary>
        [DisplayName("算法未委托数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoUnentrustAmount
        {
            get
            {
                // Set to 0 in the constructor before AlgoEntrustAmount is derived from it. If this
                // default ever changes, that assignment must stay ahead of the subtraction.
                return GetValue<double>(() => AlgoUnentrustAmount);
            }
            set
            {
                SetValue(() => AlgoUnentrustAmount, value);
            }
        }

        /// <summary>
        /// 算法未申报额
        /// </summary>
        [DisplayName("算法未委托金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(false, false)]
        public double AlgoUnentrustBalance
        {
            get
            {
                return GetValue<double>(() => AlgoUnentrustBalance);
            }
            set
            {
                SetValue(() => AlgoUnentrustBalance, value);
            }
        }

        /// <summary>
        /// 指令控制类型
        /// </summary>
        [TGridStandard(TGridStandardType.InsControlType)]
        [ColumnVisible(true, false)]
        public string InsControlTypeText { get; set; }

        /// <summary>
        /// 委托数量百分比
        /// </summary>
        [ColumnVisible(true)]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [DisplayName("委托进度")]
        [ColumnProgressBar(barmin: 0, barmax: 100, barThumbWidth: 15, barLabelMode: 2)]
        public double EntrustRatio { get; set; }

        /// <summary>
        /// 算法委托量百分比
        /// </summary>
        [DisplayName("算法委托进度")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnProgressBar(barmin: 0, barmax: 100, barThumbWidth: 15, barLabelMode: 2, barBackground: 98)]
        [ColumnVisible(false, false)]
        public double AlgoEntrustRatio { get; set; }

        /// <summary>
        /// 成交数量百分比
        /// </summary>
        [ColumnVisible(true)]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [DisplayName("成交进度")]
        [ColumnProgressBar(barmin: 0, barmax: 100, barThumbWidth: 15, barLabelMode: 2)]
        public double DealRatio { get; set; }

        /// <summary>
        /// 指令委托状态
        /// </summary>
        [TGridStandard(TGridStandardType.EntrustStatus)]
        public char InsEntrustStatus { get; set; }

        /// <summary>
        /// 指令成交状态
        /// </summary>
        [TGridStandard(TGridStandardType.DealStatus)]
        [ColumnVisible(true, false)]
        public char InsDealStatus { get; set; }

        /// <summary>
        /// 客户账户
        /// </summary>
        [TGridStandard(TGridStandardType.FundCustId)]
        [ColumnVisible(true, false)]
        public string FundCustId { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        [TGridStandard(TGridStandardType.Name)]
        [ColumnVisible(true, true)]
        public string FundName { get; set; }

        /// <summary>
        /// 组合代码
        /// </summary>
        [TGridStandard(TGridStandardType.CombiCode)]
        [ColumnVisible(true, false)]
        public string CombiCode { get; set; }

        /// <summary>
        /// 组合名称
        /// </summary>
        [TGridStandard(TGridStandardType.CombiName)]
        [ColumnVisible(true, true)]
        public string CombiName { get; set; }

        /// <summary>
        /// 转入组合Id
        /// </summary>
        [ColumnVisible(false, false)]
        public int InCombiId
        {
            get
            {
                // Integer id for the transfer-in portfolio. InCombiCode and InCombiName are
                // separate store-backed strings, and nothing here keeps the three in step.
                return GetValue<int>(() => InCombiId);
            }
            set
            {
                SetValue(() => InCombiId, value);
            }
        }

        /// <summary>
        /// 转入组合代码
        /// </summary>
        [TGridStandard(TGridStandardType.CombiCode)]
        [ColumnVisible(true, false)]
        [DisplayName("转入组合编号")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string InCombiCode
        {
            get
            {
                return GetValue<string>(() => InCombiCode);
            }
            set
            {
                SetValue(() => InCombiCode, value);
            }
        }

        /// <summary>
        /// 转入组合名称
        /// </summary>
        [TGridStandard(TGridStandardType.CombiName)]
        [ColumnVisible(true, false)]
        [DisplayName("转入组合名称")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string InCombiName
        {
            get
            {
                return GetValue<string>(() => InCombiName);
            }
            set
            {
                SetValue(() => InCombiName, value);
            }
        }

        /// <summary>
        /// 下达时间
        /// </summary>
        [DisplayName("下达时间")]
        [ColumnWidth(140, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string DirectDateTime { get; set; }

        /// <summary>
        /// 下达人
        /// </summary>
        [DisplayName("下达人")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public string DirectOperatorName { get; set; }

        /// <summary>
        /// 已申报量
        /// 申报量=委托量
        /// </summary>
        [TGridStandard(TGridStandardType.DealAmount)]
        [DisplayName("挂单数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [ColumnVisible(true, false)]
        public double QuoteAmount { get; set; }

        /// <summary>
        /// 已申报额
        /// 申报额=委托额
        /// </summary>
        [TGridStandard(TGridStandardType.DealBalance)]
        [DisplayName("挂单金额")]
        [ColumnVisible(false, false)]
        public double QuoteBalance { get; set; }

        /// <summary>
        /// 委托量
        /// </summary>
        [TGridStandard(TGridStandardType.EntrustAmount)]
        [ColumnVisible(true, true)]
        public double EntrustAmount { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        [TGridStandard(TGridStandardType.DealAmount)]
        [DisplayName("当日成交数量")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public double DealAmount { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        [TGridStandard(TGridStandardType.DealBalance)]
        [ColumnVisible(false)]
        [DisplayName("当日成交金额")]
        public double DealBalance { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        [DisplayName("当日成交金额")]
        [ColumnWidth(120, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        [CellTextOption(HorizontalAlignment.Right, VerticalAlignment.Center)]
        [ColumnHeaderTextOptions(HorizontalAlignment.Right)]
        [CellNumberDisplayFormat(NumberDisplayFormat.Number2, "{0:N2}")]
        [ColumnVisible(true, false)]
        public string DealBalanceStr
        {
            get
            {
                return GetValue<string>(() => DealBalanceStr);
            }
            set
            {
                SetValue(() => DealBalanceStr, value);
            }
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        [TGridStandard(TGridStandardType.MarketNo)]
        [ColumnVisible(true, true)]
        [ColumnWidth(84, visibility: DevExpress.Utils.DefaultBoolean.Default)]
        public string MarketNoText { get; set; }

        /// <summary>
        /// Free text, emptied by the constructor. It carries a display name but no width or
        /// visibility attribute.
        /// </summary>
        [DisplayName("指令备注")]
        public string Remark { get; set; }



        /// <summary>
        /// 是否存在废单
        /// </summary>
        [DisplayName("存在废单")]
        [ColumnVisible(false, false)]
        public string RevokeFlagText
        {
            get
            {
                // Written by updateRevokeFlag whenever RevokeFlag is assigned: "是" for '1', empty
                // otherwise. A direct assignment here is overwritten on the next RevokeFlag set.
                return GetValue<string>(() => RevokeFlagText);
            }
            set
            {
                SetValue(() => RevokeFlagText, value);
            }
        }

        /// <summary>
        /// 废单原因
        /// </summary>
        [TGridStandard(TGridStandardType.RevokeCause)]
        [ColumnVisible(false, false)]
        public string RevokeCause { get; set; }

        /// <summary>
        /// 卖出证券代码
        /// </summary>
        [ColumnVisible(false, false)]
        public string OutReportCode
        {
            get
            {
                // This and the In/Out members that follow are store-backed values with no logic in
                // this class. The constructor sets most of them to 0 or "", but leaves the
                // per-side deal amounts and all four deal balances unassigned.
                return GetValue<string>(() => OutReportCode);
            }
            set
            {
                SetValue(() => OutReportCode, value);
            }
        }

        /// <summary>
        /// 买入证券代码
        /// </summary>
        [ColumnVisible(false, false)]
        public string InReportCode
        {
            get
            {
                return GetValue<string>(() => InReportCode);
            }
            set
            {
                SetValue(() => InReportCode, value);
            }
        }

        /// <summary>
        /// 卖出委托方向
        /// </summary>
        [ColumnVisible(false, false)]
        public int InEntrustDirection
        {
            get
            {
                // Integer direction code, zeroed by the constructor. It is separate from
                // EntrustDirection, which is the one updateInsPriceText reads.
                return GetValue<int>(() => InEntrustDirection);
            }
            set
            {
                SetValue(() => InEntrustDirection, value);
            }
        }

        /// <summary>
        /// 指令组卖出委托量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalOutEntrustAmount
        {
            get
            {
                // Group-level total, as opposed to the per-row InsOutEntrustAmount below; the two
                // are stored independently and never summed here.
                return GetValue<double>(() => InsTotalOutEntrustAmount);
            }
            set
            {
                SetValue(() => InsTotalOutEntrustAmount, value);
            }
        }

        /// <summary>
        /// 指令组买入委托量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalInEntrustAmount
        {
            get
            {
                return GetValue<double>(() => InsTotalInEntrustAmount);
            }
            set
            {
                SetValue(() => InsTotalInEntrustAmount, value);
            }
        }

        /// <summary>
        /// 卖出委托量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsOutEntrustAmount
        {
            get
            {
                return GetValue<double>(() => InsOutEntrustAmount);
            }
            set
            {
                SetValue(() => InsOutEntrustAmount, value);
            }
        }

        /// <summary>
        /// 买入委托量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsInEntrustAmount
        {
            get
            {
                return GetValue<double>(() => InsInEntrustAmount);
            }
            set
            {
                SetValue(() => InsInEntrustAmount, value);
            }
        }

        /// <summary>
        /// 指令组卖出成交量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalOutDealAmount
        {
            get
            {
                return GetValue<double>(() => InsTotalOutDealAmount);
            }
            set
            {
                SetValue(() => InsTotalOutDealAmount, value);
            }
        }

        /// <summary>
        /// 指令组买入成交量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalInDealAmount
        {
            get
            {
                return GetValue<double>(() => InsTotalInDealAmount);
            }
            set
            {
                SetValue(() => InsTotalInDealAmount, value);
            }
        }

        /// <summary>
        /// 指令组卖出成交额
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalOutDealBalance
        {
            get
            {
                return GetValue<double>(() => InsTotalOutDealBalance);
            }
            set
            {
                SetValue(() => InsTotalOutDealBalance, value);
            }
        }

        /// <summary>
        /// 指令组买入成交额
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsTotalInDealBalance
        {
            get
            {
                return GetValue<double>(() => InsTotalInDealBalance);
            }
            set
            {
                SetValue(() => InsTotalInDealBalance, value);
            }
        }

        /// <summary>
        /// 卖出成交量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsOutDealAmount
        {
            get
            {
                return GetValue<double>(() => InsOutDealAmount);
            }
            set
            {
                SetValue(() => InsOutDealAmount, value);
            }
        }

        /// <summary>
        /// 买入成交量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsInDealAmount
        {
            get
            {
                return GetValue<double>(() => InsInDealAmount);
            }
            set
            {
                SetValue(() => InsInDealAmount, value);
            }
        }

        /// <summary>
        /// 卖出申报量
        /// </summary>
        [ColumnVisible(false, false)]
        public double OutQuoteAmount
        {
            // Quote amounts per side are zeroed by the constructor and are not combined into
            // QuoteAmount anywhere in this class.
            get
            {
                return GetValue<double>(() => OutQuoteAmount);
            }
            set
            {
                SetValue(() => OutQuoteAmount, value);
            }
        }

        /// <summary>
        /// 买入申报量
        /// </summary>
        [ColumnVisible(false, false)]
        public double InQuoteAmount
        {
            get
            {
                return GetValue<double>(() => InQuoteAmount);
            }
            set
            {
                SetValue(() => InQuoteAmount, value);
            }
        }

        /// <summary>
        /// 展期标志
        /// </summary>
        [ColumnVisible(false, false)]
        public bool IsRollover
        {
            get
            {
                // Store-backed flag, false after construction; nothing in this class branches on
                // it.
                return GetValue<bool>(() => IsRollover);
            }
            set
            {
                SetValue(() => IsRollover, value);
            }
        }

        /// <summary>
        /// 卖出未申报额
        /// </summary>
        [ColumnVisible(false, false)]
        public double OutEntrustBalance
        {
            get
            {
                // Zeroed by the constructor together with InEntrustBalance. Neither feeds
                // UnEntrustBalance or UnEntrustBalanceStr in this class.
                return GetValue<double>(() => OutEntrustBalance);
            }
            set
            {
                SetValue(() => OutEntrustBalance, value);
            }
        }

        /// <summary>
        /// 买入未申报额
        /// </summary>
        [ColumnVisible(false, false)]
        public double InEntrustBalance
        {
            get
            {
                return GetValue<double>(() => InEntrustBalance);
            }
            set
            {
                SetValue(() => InEntrustBalance, value);
            }
        }

        /// <summary>
        /// 卖出成交额
        /// </summary>
        [ColumnVisible(false, false)]
        public double OutDealBalance
        {
            get
            {
                // OutDealBalance and InDealBalance are never assigned by the constructor, unlike
                // the entrust balances above them.
                return GetValue<double>(() => OutDealBalance);
            }
            set
            {
                SetValue(() => OutDealBalance, value);
            }
        }

        /// <summary>
        /// 买入成交额
        /// </summary>
        [ColumnVisible(false, false)]
        public double InDealBalance
        {
            get
            {
                return GetValue<double>(() => InDealBalance);
            }
            set
            {
                SetValue(() => InDealBalance, value);
            }
        }

        /// <summary>
        /// 指令显示方式
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsDisplayType { get; set; }

        /// <summary>
        ///指令ID
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsId { get; set; }

        /// <summary>
        /// Plain backing field, so NewinsFlag does not go through the base store's SetValue. Its
        /// only side effect is the change to NewinsFlagImage.
        /// </summary>
        private char localNewinsFlag;
        /// <summary>
        /// 新指令标志
        /// </summary>
        [ColumnVisible(false, false)]
        public char NewinsFlag
        {
            get
            {
                return localNewinsFlag;
            }
            set
            {
                // The image is refreshed before the field is stored. updateNewinsFlagImage takes
                // the new value as an argument and reads InsModifyIndex, not this field.
                // InsModifyIndex therefore has to be set before NewinsFlag for the
                // placeholder-versus-new choice to use the right count.
                updateNewinsFlagImage(value);
                localNewinsFlag = value;
            }
        }

        /// <summary>
        /// Backing field outside the base store; StickFlag, like the other backing-field
        /// properties, is not routed through SetValue.
        /// </summary>
        private char localStickFlag;
        /// <summary>
        /// 置顶指令标志
        /// </summary>
        [ColumnVisible(false, false)]
        public char StickFlag
        {
            get
            {
                return localStickFlag;
            }
            set
            {
                // updateTopinsFlagImage always assigns StickFlagImage, so every set of StickFlag,
                // including '0' or '\0', leaves either the top image or the not-top image.
                updateTopinsFlagImage(value);
                localStickFlag = value;
            }
        }

        private char localSpecialInsFlag;
        /// <summary>
        /// 特殊指令标志
        /// </summary>
        [ColumnVisible(false, false)]
        public char SpecialInsFlag
        {
            get
            {
                return localSpecialInsFlag;
            }
            set
            {
                // Only '1' changes SpecialInsFlagImage; any other value keeps whatever image an
                // earlier '1' set.
                updateSpecialInsFlagImage(value);
                localSpecialInsFlag = value;
            }
        }

        /// <summary>
        /// Holds InsStatus outside the base store. The image it drives is recomputed only when
        /// InsStatus is set, not when InsEntrustStatus or InsDealStatus change.
        /// </summary>
        private char localInsStatus;
        /// <summary>
        /// 指令状态
        /// </summary>
        [ColumnVisible(false, false)]
        public char InsStatus
        {
            get
            {
                return localInsStatus;
            }
            set
            {
                // updateInsStatusImage reads InsEntrustStatus and InsDealStatus for statuses '3'
                // and '7', so set those two before InsStatus. Changing them afterwards does not
                // refresh InsStatusImage.
                updateInsStatusImage(value);
                localInsStatus = value;
            }
        }
        /// <summary>
        /// 指令操作级别
        /// RPT_INSTRUCTION:
        /// QUEOPER      '无优先'
        /// QUESUP       '排雷'
        /// QUESSUPUR    '紧急排雷'
        /// QUEIMM       '加塞'
        /// QUEIMMUR     '紧急加塞'
        /// QUEGIVEUP    '放弃做市商最後确认单'
        /// </summary>
        private char localInstructionLevel;
        /// <summary>
        /// The setter maps the code to InstructionLevelImage through updateInstructionLevelImage
        /// before storing it. The image switch covers only '0' to '4' and '6', so other codes are
        /// stored but keep the previous image.
        /// </summary>
        [ColumnVisible(false, false)]
        public char InstructionLevel
        {
            get
            {
                return localInstructionLevel;
            }
            set
            {
                updateInstructionLevelImage(value);
                localInstructionLevel = value;
            }
        }

        /// <summary>
        /// Tradeable is not assigned in the constructor, so TradeableImage keeps its default enum
        /// value until the first set. From then on, each set picks one of two images.
        /// </summary>
        private bool localTradeable;
        /// <summary>
        /// 是否可交易
        /// </summary>
        [ColumnVisible(false, false)]
        public bool Tradeable
        {
            get
            {
                return localTradeable;
            }
            set
            {
                updateTradeableImage(value);
                localTradeable = value;
            }
        }

        /// <summary>
        /// 交易市场
        /// </summary>
        [ColumnVisible(false, false)]
        public int MarketNo { get; set; }

        /// <summary>
        /// 证券类型
        /// </summary>
        [ColumnVisible(false, false)]
        public int StockType { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        [ColumnVisible(false, false)]
        public int EntrustDirection { get; set; }

        /// <summary>
        /// 委托方向icon
        /// </summary>
        [ColumnVisible(false, false)]
        public int EntrustDirectionIcon { get; set; }

        /// <summary>
        /// The numeric price is kept apart from InsPriceText. The text is produced only on set, so
        /// reading InsPrice never reformats it.
        /// </summary>
        private double localInsPrice;
        /// <summary>
        /// 指令价格
        /// </summary>
        [ColumnVisible(false, false)]
        public double InsPrice
        {
            get
            {
                return localInsPrice;
            }
            set
            {
                // The text is derived first, from the new value plus ParentId, MarketNo,
                // EntrustDirection and InsSpotEntrustEntity as they stand now. Setting any of
                // those later does not redo InsPriceText, so fill them before InsPrice.
                updateInsPriceText(value);
                localInsPrice = value;
            }
        }
        
        /// <summary>
        /// Builds InsPriceText in priority order. Zero gives 不限价. Otherwise, if CommonFunc.GetIsOp
        /// is true for this MarketNo and EntrustDirection, four decimals are used. Otherwise, if an
        /// entrust entity is attached, the decimal count comes from its PriceInterval. Otherwise
        /// three decimals are used. With an empty ParentId it does nothing, which is why the
        /// constructor's InsPrice = 0 leaves the text for the next line to set.
        /// </summary>
        void updateInsPriceText(double value)
        {
            // Rows with no ParentId skip formatting entirely and keep their existing InsPriceText.
            if (!String.IsNullOrEmpty(ParentId))
            {
                // Exact comparison on the double. Only a true 0 shows the no-limit text; a tiny
                // value such as 0.00001 falls through and is formatted as a number.
                if (value == 0)
                {
                    InsPriceText = "不限价";
                }
                else if(CommonFunc.GetIsOp(MarketNo, EntrustDirection))
                {
                    // Standard N format uses the current culture's group and decimal separators.
                    // 12.5 becomes 12.5000, and 1234.5 becomes 1,234.5000 in a culture that groups
                    // thousands with a comma.
                    InsPriceText = value.ToString("N4");
                }
                else if (InsSpotEntrustEntity != null)
                {
                    // The decimal count comes from the entity's PriceInterval through CommonFunc
                    // and is spliced into a format string; if it returned 2, 12.5 would show as
                    // 12.50.
                    InsPriceText = value.ToString("N" + CommonFunc.PriceIntervalToDecimalCount(InsSpotEntrustEntity.PriceInterval).ToString());
                }
                else
                {
                    // Fallback when GetIsOp is false and no entity is attached: 12.5 becomes
                    // 12.500.
                    InsPriceText = value.ToString("N3");
                }
            }
        }

        /// <summary>
        /// 委托控制类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char InsControlType { get; set; }

        /// <summary>
        /// 算法委托量百分比
        /// </summary>
        [ColumnVisible(false, false)]
        public double StrategyEntrustRatio { get; set; }

        /// <summary>
        /// 算法成交量百分比
        /// </summary>
        [ColumnVisible(false, false)]
        public double StrategyDealRatio { get; set; }

        /// <summary>
        /// 指令来源编号
        /// </summary>
        [ColumnVisible(false, false)]
        public string InstructionSourceNo { get; set; }

        /// <summary>
        /// 操作日期时间
        /// </summary>
        [ColumnVisible(false, false)]
        public DateTime OperateDateTime { get; set; }

        /// <summary>
        /// 批序号
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsBatchSerialNo { get; set; }

        /// <summary>
        /// 修改指数
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsModifyIndex { get; set; }

        /// <summary>
        /// 指令类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char InstructionType { get; set; }

        /// <summary>
        /// 指令目标类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char InsTargetType { get; set; }

        /// <summary>
        /// 指令目标值
        /// </summary>
        [ColumnVisible(false, false)]
        public double InstrTargetValue { get; set; }

        /// <summary>
        /// 委托额
        /// </summary>
        [ColumnVisible(false, false)]
        public double EntrustBalance { get; set; }

        /// <summary>
        /// 指令组委托量
        /// </summary>
        [ColumnVisible(false, false)]
        public double TotalEntrustAmount { get; set; }

        /// <summary>
        /// 指令组委托额
        /// </summary>
        [ColumnVisible(false, false)]
        public double TotalEntrustBalance { get; set; }

        /// <summary>
        /// 指令组成交量
        /// </summary>
        [ColumnVisible(false, false)]
        public double TotalDealAmount { get; set; }

        /// <summary>
        /// 指令组成交额
        /// </summary>
        [ColumnVisible(false, false)]
        public double TotalDealBalance { get; set; }

        /// <summary>
        /// 交易员名称
        /// </summary>
        [ColumnVisible(false, false)]
        public string TradeOperatorName { get; set; }

        /// <summary>
        /// 下达人名称
        /// </summary>
        [ColumnVisible(false, false)]
        public string DirectOperatorNamePhoneNo { get; set; }

        /// <summary>
        /// 代下达人名称
        /// </summary>
        [ColumnVisible(false, false)]
        public string DirectInsteadOperatorNamePhoneNo { get; set; }

        /// <summary>
        /// 分配员名称
        /// </summary>
        [ColumnVisible(false, false)]
        public string DistributeOperatorNamePhoneNo { get; set; }

        /// <summary>
        /// 分配日期
        /// </summary>
        [ColumnVisible(false, false)]
        public int DistributeDate { get; set; }

        /// <summary>
        /// 分配时间
        /// </summary>
        [ColumnVisible(false, false)]
        public int DistributeTime { get; set; }

        /// <summary>
        /// 交易类别
        /// </summary>
        [ColumnVisible(false, false)]
        public int FundId { get; set; }

        /// <summary>
        /// 资产类型
        /// </summary>
        [ColumnVisible(false, false)]
        public int AssetId { get; set; }

        /// <summary>
        /// 组合Id
        /// </summary>
        [ColumnVisible(false, false)]
        public int CombiId { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsStockId { get; set; }

        /// <summary>
        /// 投资类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char InvestType { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsBeginDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsEndDate { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsBeginTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [ColumnVisible(false, false)]
        public int InsEndTime { get; set; }

        /// <summary>
        /// 交易员
        /// </summary>
        [ColumnVisible(false, false)]
        public int TradeOperator { get; set; }

        /// <summary>
        /// 下达人
        /// </summary>
        [ColumnVisible(false, false)]
        public int DirectOperator { get; set; }

        /// <summary>
        /// 交易原因
        /// </summary>
        [ColumnVisible(false, false)]
        public char TradeReason { get; set; }

        /// <summary>
        /// 价格类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char InsPriceType { get; set; }

        /// <summary>
        /// Name string kept next to the InsPriceType code. The constructor empties it, and nothing
        /// here fills it from InsPriceType or InsPriceTypeText.
        /// </summary>
        [ColumnVisible(false, false)]
        public string InsPriceTypeName { get; set; }

        /// <summary>
        /// 成交类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char ExecType { get; set; }

        /// <summary>
        /// 交易平台
        /// </summary>
        [ColumnVisible(false, false)]
        public int TradePlatformId { get; set; }

        /// <summary>
        /// 是否为快速指令
        /// </summary>
        [ColumnVisible(false, false)]
        public bool QuickInsFlag { get; set; }

        /// <summary>
        /// 是否点击涨跌比例
        /// </summary>
        [ColumnVisible(false, false)]
        public bool PriceChangeRatioFlag { get; set; }

        /// <summary>
        /// 为下达证券新增委托下达为委托参数使用
        /// </summary>
        [ColumnVisible(false, false)]
        public SpotEntrustEntity InsSpotEntrustEntity { get; set; }

        /// <summary>
        /// Integer with no logic in this class; the constructor does not assign it.
        /// </summary>
        [ColumnVisible(false, false)]
        public int SubSysNo { get; set; }

        /// <summary>
        /// 是否为展开的记录
        /// </summary>
        [ColumnVisible(false, false)]
        public bool IsExpanded { get; set; }

        /// <summary>
        /// 排序标志，数据库查询时作为自增序列
        /// </summary>
        [ColumnVisible(false, false)]
        public int SortIndex { get; set; }

        /// <summary>
        /// 废单标志
        /// </summary>
        private char localRevokeFlag;
        /// <summary>
        /// The setter writes RevokeFlagText through updateRevokeFlag, then stores the code in
        /// localRevokeFlag. The constructor does not assign RevokeFlag, so RevokeFlagText starts
        /// from the constructor's empty string instead.
        /// </summary>
        [ColumnVisible(false, false)]
        public char RevokeFlag
        {
            get
            {
                return localRevokeFlag;
            }
            set
            {
                updateRevokeFlag(value);
                localRevokeFlag = value;
            }
        }


        /// <summary>
        /// Set to '\0' by the constructor; nothing in this class reads it.
        /// </summary>
        [ColumnVisible(false, false)]
        public char PositionType { get; set; }

        /// <summary>
        /// 高亮指令标志
        /// </summary>
        [ColumnVisible(false, false)]
        public bool HighLightInsFlag
        {
            get
            {
                // Store-backed; the constructor does not set it, and this class never reads it.
                return GetValue<bool>(() => HighLightInsFlag);
            }
            set
            {
                SetValue(() => HighLightInsFlag, value);
            }
        }

        /// <summary>
        /// 是否匹配指令
        /// </summary>
        [ColumnVisible(false, false)]
        public bool IsMatchIns
        {
            get
            {
                // Reset to false by the constructor; nothing else here touches it.
                return GetValue<bool>(() => IsMatchIns);
            }
            set
            {
                SetValue(() => IsMatchIns, value);
            }
        }

        /// <summary>
        /// 委派目标投资类型
        /// </summary>
        [ColumnVisible(false, false)]
        public char TransferInInvestType
        {
            get
            {
                // This and the three TransferIn members below are store-backed target values with
                // no logic here. The constructor assigns none of them.
                return GetValue<char>(() => TransferInInvestType);
            }
            set
            {
                SetValue(() => TransferInInvestType, value);
            }
        }

        /// <summary>
        /// 委派目标产品Id
        /// </summary>
        [ColumnVisible(false, false)]
        public int TransferInFundId
        {
            get
            {
                return GetValue<int>(() => TransferInFundId);
            }
            set
            {
                SetValue(() => TransferInFundId, value);
            }
        }

        /// <summary>
        /// 委派目标资产类别
        /// </summary>
        [ColumnVisible(false, false)]
        public int TransferInAssetId
        {
            get
            {
                return GetValue<int>(() => TransferInAssetId);
            }
            set
            {
                SetValue(() => TransferInAssetId, value);
            }
        }

        /// <summary>
        /// 委派目标产品组合Id
        /// </summary>
        [ColumnVisible(false, false)]
        public int TransferInCombiId
        {
            get
            {
                return GetValue<int>(() => TransferInCombiId);
            }
            set
            {
                SetValue(() => TransferInCombiId, value);
            }
        }

        /// <summary>
        /// Alnonex母单,未委托额
        /// </summary>
        [ColumnVisible(false, false)]
        public double AlnonexStraUnentrBal
        {
            get
            {
                // Both Alnonex values are zeroed in the constructor and are otherwise only stored.
                return GetValue<double>(() => AlnonexStraUnentrBal);
            }
            set
            {
                SetValue(() => AlnonexStraUnentrBal, value);
            }
        }

        /// <summary>
        /// Alnonex母单,未委托数量
        /// </summary>
        [ColumnVisible(false, false)]
        public double AlnonexStraUnentrAmt
        {
            get
            {
                return GetValue<double>(() => AlnonexStraUnentrAmt);
            }
            set
            {
                SetValue(() => AlnonexStraUnentrAmt, value);
            }
        }

        /// <summary>
        /// 1 4、15    系统市场价参数009   1--涨跌停标志不改变指令价格    4--市价TIME_SHARING（小数点两位截断）
        /// </summary>
        [ColumnVisible(false, false)]
        public bool PubSysParam_33700007
        {
            get
            {
                // Store-backed boolean carried on the row; the constructor does not set it, and
                // nothing in this class reads it.
                return GetValue<bool>(() => PubSysParam_33700007);
            }
            set
            {
                SetValue(() => PubSysParam_33700007, value);
            }
        }

        /// <summary>
        /// 是否生成组委托
        /// </summary>
        [ColumnVisible(false, false)]
        public bool IsNeedEntrustByCombo
        {
            get
            {
                // Not set by the constructor and not read in this class.
                return GetValue<bool>(() => IsNeedEntrustByCombo);
            }
            set
            {
                SetValue(() => IsNeedEntrustByCombo, value);
            }
        }

        /// <summary>
        /// Puts the displayed strings into a known state: empty for names and codes, "--" for
        /// amount texts with no value yet, and 0 or '\0' for codes. Assignment order matters for
        /// the derived setters. ParentId is emptied first, so InsPrice = 0 does not format a price,
        /// and InsStatus and InstructionLevel receive '\0', which matches no case in their image
        /// switches.
        /// </summary>
        public FutureInsModel()
        {
            // Emptied first, so the InsPrice setter further down sees an empty ParentId and skips
            // formatting.
            ParentId = "";
            ChildId = "";
            // The default source number is the literal "3" rather than empty.
            // InstructionSourceNoName is not derived from it and is emptied on the next line.
            InstructionSourceNo = "3";
            InstructionSourceNoName = "";
            InsBatchSerialNo = 0;
            // InsId and InsIdText are set independently; the text is never generated from the
            // number.
            InsId = 0;
            InsIdText = "";
            InsModifyIndex = 0;
            InsStockId = 0;
            // '\0' matches no case in updateInsStatusImage, so InsStatusImage keeps its default
            // value here.
            InsStatus = '\0';
            InsPriceType = '\0';
            InstructionType = '\0';
            FundId = 0;
            FundCustId = string.Empty;
            FundName = "";
            AssetId = 0;
            CombiId = 0;
            CombiCode = "";
            CombiName = "";
            InCombiId = 0;
            InCombiCode = "";
            InCombiName = "";
            MarketNo = 0;
            MarketNoText = "";
            ReportCode = "";
            StockName = "";
            StockType = 0;
            EntrustDirection = 0;
            EntrustDirectionText = "";
            EntrustDirectionIcon = 0;
            InstrTargetValue = 0;
            InsDisplayType = 0;
            InsAmount = 0;
            // Runs updateInsPriceText, which does nothing because ParentId is already empty.
            InsPrice = 0;
            // Explicit "0" text, since the InsPrice set above produced none.
            InsPriceText = "0";
            InsBalance = 0;
            // "--" marks an amount that is not yet known, in place of a formatted 0.
            InsBalanceStr = "--";
            EntrustAmount = 0;
            EntrustBalance = 0;
            TotalEntrustAmount = 0;
            TotalEntrustBalance = 0;
            EntrustRatio = 0;
            DealAmount = 0;
            DealBalance = 0;
            DealBalanceStr = "--";
            TotalDealAmount = 0;
            TotalDealBalance = 0;
            QuoteAmount = 0;
            QuoteBalance = 0;
            DealRatio = 0;
            UnEntrustAmount = 0;
            TradeOperatorName = "";
            DirectOperatorName = "";
            DirectOperatorNamePhoneNo = "";
            DirectInsteadOperatorNamePhoneNo = "";
            DistributeOperatorNamePhoneNo = "";
            DistributeDate = 0;
            DistributeTime = 0;
            // '\0' falls outside updateInstructionLevelImage's cases, so InstructionLevelImage
            // stays at its default.
            InstructionLevel = '\0';
            Remark = "";
            InvestType = '\0';
            InvestTypeText = "";
            InsBeginDate = 0;
            InsEndDate = 0;
            InsBeginTime = 0;
            InsEndTime = 0;
            TradeOperator = 0;
            DirectOperator = 0;
            TradeReason = '\0';
            AlgoAmount = 0;
            AlgoBalance = 0;
            AlgoUnentrustAmount = 0;
            // Derived once from the two values just set; with both at 0 the result is 0. It is not
            // kept in step afterwards.
            AlgoEntrustAmount = AlgoAmount - AlgoUnentrustAmount;
            AlgoUnentrustBalance = 0;
            // Same one-time derivation for balances: 0 - 0 = 0.
            AlgoEntrustBalance = AlgoBalance - AlgoUnentrustBalance;
            AlgoAmountShow = "--";
            AlgoEntrustAmountShow = "--";
            AlgoBalanceShow = "--";
            AlgoEntrustBalanceShow = "--";
            ExecType = '\0';
            TradePlatformId = 0;
            // No entity is attached, so a later InsPrice set on a row with a ParentId uses the
            // three-decimal fallback, unless the entity is attached first or GetIsOp applies.
            InsSpotEntrustEntity = null;
            InsPriceTypeName = "";
            RevokeFlagText = "";
            PositionType = '\0';
            IsMatchIns = false;
            CashGroupProp = '\0';
            CompactId = "";
            PayKind = '\0';
            InsEstimatedExecTime = "--";
            InsEstimateExecSpeed = "--";
            IsRollover = false;
            InEntrustBalance = 0;
            OutEntrustBalance = 0;
            InEntrustDirection = 0;
            InsInEntrustAmount = 0;
            InsTotalInEntrustAmount = 0;
            InsOutEntrustAmount = 0;
            InsTotalOutEntrustAmount = 0;
            InReportCode = "";
            OutReportCode = "";
            OutQuoteAmount = 0;
            InQuoteAmount = 0;
            InsTotalOutDealAmount = 0;
            InsTotalInDealAmount = 0;
            InsCheckCode = "";
            UnEntrustBalanceStr = "--";
            AlnonexStraUnentrAmt = 0;
            AlnonexStraUnentrBal = 0;
            // SourceSysNo is set last; ParentId is not rebuilt from it.
            SourceSysNo = "";
        }

        /// <summary>
        /// Maps the level code to one of six images, one each for '0', '1', '2', '3', '4' and '6'.
        /// '5' and any other code hit no case and leave InstructionLevelImage unchanged, so a row
        /// switching from '3' to '5' keeps the image chosen for '3'.
        /// </summary>
        void updateInstructionLevelImage(char value)
        {
            switch (value)
            {
                case '0'://无优先
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Normal_20;break;
                case '1'://排雷
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Submine_20; break;
                case '2'://紧急排雷
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Submineur_20; break;
                case '3'://加塞
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Immediate_20; break;
                case '4'://紧急加塞
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Immediateur_20; break;
                case '6': //旧参串--优先最优
                    InstructionLevelImage = TImageManager.ImageSetEnum.Instruction_Level_Bestparam_20; break;
            }
        }


        /// <summary>
        /// Always assigns one of two images: true gives OpenSucceed, false gives No.
        /// </summary>
        void updateTradeableImage(bool value)
        {
            TradeableImage = value ? TImageManager.ImageSetEnum.Instruction_InsState_OpenSucceed_20 : TImageManager.ImageSetEnum.Instruction_InsState_No_20;
        }

        /// <summary>
        /// Acts only on '1': an InsModifyIndex above 1 selects the placeholder image, otherwise the
        /// new-instruction image. For example, index 2 gives the placeholder, and index 0 or 1
        /// gives the new image. Any other flag value leaves NewinsFlagImage unchanged, so setting
        /// '0' after '1' does not clear it.
        /// </summary>
        void updateNewinsFlagImage(char value) 
        {
            if (value == '1')
            {
                // Strictly greater than 1, so an index of exactly 1 still counts as new.
                if (InsModifyIndex > 1)
                {
                    NewinsFlagImage = TImageManager.ImageSetEnum.Instruction_New_placeholder_20;
                }
                else
                {
                    NewinsFlagImage = TImageManager.ImageSetEnum.Instruction_New_Image_20;
                }
            }
        }

        /// <summary>
        /// Sets the private-instruction image only for '1'; nothing here resets it for other
        /// values.
        /// </summary>
        void updateSpecialInsFlagImage(char value) 
        {
            if (value == '1')
            {
                SpecialInsFlagImage = TImageManager.ImageSetEnum.Instruction_PrivateIns_20;
            }
        }

        /// <summary>
        /// Chooses the status image from InsStatus, and for '3' and '7' also from the current
        /// InsEntrustStatus and InsDealStatus. Statuses without a case, and cases whose conditions
        /// fail, leave InsStatusImage as it was.
        /// </summary>
        void updateInsStatusImage(char value)
        {
            switch (value)
            {
                case '6':
                    InsStatusImage = TImageManager.ImageSetEnum.Instruction_Quashed_20;
                    break;
                case '3':
                    // For status '3' the filled image needs entrust status '2' and a deal status
                    // other than '2'. If either test fails, the image is left as before.
                    if (InsEntrustStatus == '2' && InsDealStatus != '2')
                    {
                        InsStatusImage = TImageManager.ImageSetEnum.Instruction_InsState_Filled_20; 
                    }
                    break;
                case '7':
                    // Status '7' checks two conditions in turn. They cannot both hold, since the
                    // first needs deal status other than '2' and the second needs it to be '2'.
                    if (InsEntrustStatus == '2' && InsDealStatus != '2')
                    {
                        InsStatusImage = TImageManager.ImageSetEnum.Instruction_InsState_Filled_20; 
                    }
                    // Deal status '2' gives the end image whatever the entrust status is; for
                    // example, '7' with entrust '1' and deal '2' ends with End.
                    if (InsDealStatus == '2')
                    {
                        InsStatusImage = TImageManager.ImageSetEnum.Instruction_InsState_End_20; 
                    }
                    break;
                // '9' selects the wait-next image unconditionally. Codes other than '3', '6', '7'
                // and '9' match no case and leave the image alone.
                case '9':
                    InsStatusImage = TImageManager.ImageSetEnum.Instruction_InsState_WaitNext_20;
                    break;
            }
        }

        /// <summary>
        /// Two-way choice: '1' gives the top image and any other character the not-top one, so this
        /// image is refreshed on every set.
        /// </summary>
        void updateTopinsFlagImage(char value)
        {
            if (value == '1')
            {
                StickFlagImage = TImageManager.ImageSetEnum.TopIns_16; 
            }
            else
            {
                StickFlagImage = TImageManager.ImageSetEnum.NoTopIns_16; 
            }
        }

        /// <summary>
        /// Sets the revoke text to 是 for '1' and to an empty string otherwise, overwriting any
        /// direct assignment to RevokeFlagText.
        /// </summary>
        void updateRevokeFlag(char value)
        {
            if (value == '1')
            {
                RevokeFlagText = "是";
            }
            else
            {
                RevokeFlagText = string.Empty;
            }
        }
    }
}
