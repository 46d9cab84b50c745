// Stand-in for the client's AMF.BizControl: business combos filled from the caches, and the async view-model base.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using AMF.Cache;
using AMF.Cache.Basic;
using AMF.GlobalContext;
using AMF.Task;
using HSUCF.WPF.Controls;
using O.Menu.MenuCommon;

namespace AMF.BizControl
{
    public class EntrustDirectionModel
    {
        public int EntrustDirection { get; set; }
        public string EntrustDirectionName { get; set; }
    }

    public class AssetCombo
    {
        public Ijc_combiCache CombiCache { get; set; }
    }

    public class ComboStockEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 异步视图模型基类
    /// </summary>
    public class AsyncViewModelBase : ViewModelBase
    {
        public AsyncViewModelBase()
        {
            AsyncManagerBase = new AsyncManager();
        }

        public AsyncManager AsyncManagerBase { get; private set; }

        public virtual void CallServiceFinished(bool successFlag, object obj)
        {
        }

        public virtual void FailHandle(Exception ex)
        {
            GContext.OutTime("失败：" + ex.Message);
        }

        public void LoadingMask(bool isLoading)
        {
            GContext.OutTime("加载中：" + isLoading);
        }

        public virtual void RefreshData()
        {
        }
    }

    /// <summary>
    /// 下拉框的一行：键、显示文本、缓存对象
    /// </summary>
    public class ComboRow
    {
        public string Key { get; set; }
        public string Text { get; set; }
        public object Item { get; set; }
    }

    /// <summary>
    /// 缓存下拉框：行取自客户端缓存，按 Includes 和各自的限制筛选；选中行时回写绑定值，绑定值变化时选中对应行
    /// </summary>
    public abstract class ComboBase : ComboBox
    {
        public static readonly DependencyProperty IncludesProperty = DependencyProperty.Register(
            "Includes", typeof(string), typeof(ComboBase), new PropertyMetadata(null, OnListChanged));

        private bool busy;

        protected ComboBase()
        {
            DisplayMemberPath = "Text";
            MinWidth = 100;
            Loaded += (sender, e) => Reload();
        }

        public ValidationRuleCollection ValidationRules
        {
            get { return (ValidationRuleCollection)GetValue(ValidationScope.RulesProperty); }
            set { SetValue(ValidationScope.RulesProperty, value); }
        }

        public string Includes
        {
            get { return (string)GetValue(IncludesProperty); }
            set { SetValue(IncludesProperty, value); }
        }

        public bool HasFocused()
        {
            return IsKeyboardFocusWithin;
        }

        public void SetFocus()
        {
            Focus();
        }

        public void StartValidation()
        {
            ValidationScope.Validate(this);
        }

        protected static ClientCache Cache
        {
            get { return GContext.Get<AMF.Cache.Basic.IClientCacheReader>() as ClientCache; }
        }

        protected static void OnListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ComboBase)d).Reload();
        }

        protected static void OnKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboBase combo = (ComboBase)d;
            combo.Select(combo.CurrentKey());
        }

        protected bool Included(string key)
        {
            return string.IsNullOrEmpty(Includes) || Includes.Split(',').Contains(key);
        }

        /// <summary>
        /// Swaps the list and selects the bound key's row again without writing back; only when
        /// that key is no longer listed is the empty selection written back.
        /// </summary>
        public void Reload()
        {
            string key = CurrentKey();
            List<ComboRow> rows = Cache == null ? new List<ComboRow>() : LoadRows().ToList();
            bool wasBusy = busy;
            busy = true;
            try
            {
                ItemsSource = rows;
                base.SelectedItem = rows.FirstOrDefault(x => x.Key == key);
            }
            finally
            {
                busy = wasBusy;
            }
            if (base.SelectedItem == null)
            {
                Select(key);
            }
        }

        protected abstract IEnumerable<ComboRow> LoadRows();

        /// <summary>
        /// The key of the bound value, for selecting its row.
        /// </summary>
        protected abstract string CurrentKey();

        /// <summary>
        /// Writes the picked row (or none) back to the bound properties.
        /// </summary>
        protected abstract void Picked(ComboRow row);

        private void Select(string key)
        {
            if (busy)
            {
                return;
            }
            busy = true;
            try
            {
                if (ItemsSource == null && Cache != null)
                {
                    ItemsSource = LoadRows().ToList();
                }
                IEnumerable<ComboRow> rows = ItemsSource as IEnumerable<ComboRow> ?? new List<ComboRow>();
                base.SelectedItem = rows.FirstOrDefault(x => x.Key == key);
                Picked(base.SelectedItem as ComboRow);
            }
            finally
            {
                busy = false;
            }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (busy)
            {
                return;
            }
            busy = true;
            try
            {
                Picked(base.SelectedItem as ComboRow);
            }
            finally
            {
                busy = false;
            }
        }
    }

    public class ComboEntrustDirection : ComboBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int), typeof(ComboEntrustDirection),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnKeyChanged));
        public static readonly DependencyProperty CheckItemProperty = DependencyProperty.Register(
            "CheckItem", typeof(EntrustDirectionModel), typeof(ComboEntrustDirection),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onItemChanged));

        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public EntrustDirectionModel CheckItem
        {
            get { return (EntrustDirectionModel)GetValue(CheckItemProperty); }
            set { SetValue(CheckItemProperty, value); }
        }

        private static void onItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboEntrustDirection combo = (ComboEntrustDirection)d;
            EntrustDirectionModel item = (EntrustDirectionModel)e.NewValue;
            combo.Value = item == null ? 0 : item.EntrustDirection;
        }

        protected override IEnumerable<ComboRow> LoadRows()
        {
            return Cache.EntrustDirections.Rows.Where(x => Included(x.EntrustDirection.ToString())).Select(x => new ComboRow
            {
                Key = x.EntrustDirection.ToString(),
                Text = x.EntrustDirectionName,
                Item = new EntrustDirectionModel { EntrustDirection = x.EntrustDirection, EntrustDirectionName = x.EntrustDirectionName }
            });
        }

        protected override string CurrentKey()
        {
            return Value.ToString();
        }

        protected override void Picked(ComboRow row)
        {
            CheckItem = row == null ? null : (EntrustDirectionModel)row.Item;
            Value = row == null ? 0 : CheckItem.EntrustDirection;
        }
    }

    /// <summary>
    /// 数据字典下拉框：DicNo 指定字典，行为其子项
    /// </summary>
    public class ComboDictionary : ComboBase
    {
        public static readonly DependencyProperty DicNoProperty = DependencyProperty.Register(
            "DicNo", typeof(int), typeof(ComboDictionary), new PropertyMetadata(0, OnListChanged));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(string), typeof(ComboDictionary),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnKeyChanged));
        public static readonly DependencyProperty CheckedItemProperty = DependencyProperty.Register(
            "CheckedItem", typeof(IDictionaryCache), typeof(ComboDictionary),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, onItemChanged));

        public int DicNo
        {
            get { return (int)GetValue(DicNoProperty); }
            set { SetValue(DicNoProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public IDictionaryCache CheckedItem
        {
            get { return (IDictionaryCache)GetValue(CheckedItemProperty); }
            set { SetValue(CheckedItemProperty, value); }
        }

        /// <summary>
        /// 按序号选中一行
        /// </summary>
        public new int SelectedItem
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        private static void onItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ComboDictionary combo = (ComboDictionary)d;
            IDictionaryCache item = (IDictionaryCache)e.NewValue;
            combo.Value = item == null ? null : item.SubDicNo;
        }

        protected override IEnumerable<ComboRow> LoadRows()
        {
            return Cache.DictionaryRows.Rows.Where(x => x.DicNo == DicNo && Included(x.SubDicNo))
                        .Select(x => new ComboRow { Key = x.SubDicNo, Text = x.SubDicName, Item = x });
        }

        protected override string CurrentKey()
        {
            return Value;
        }

        protected override void Picked(ComboRow row)
        {
            CheckedItem = row == null ? null : (IDictionaryCache)row.Item;
            Value = row == null ? null : row.Key;
        }
    }

    /// <summary>
    /// 产品下拉框，按可交易市场筛选
    /// </summary>
    public class ComboFund : ComboBase
    {
        public static readonly DependencyProperty MarketLimitProperty = DependencyProperty.Register(
            "MarketLimit", typeof(string), typeof(ComboFund), new PropertyMetadata(null, OnListChanged));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(string), typeof(ComboFund),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnKeyChanged));
        public static readonly DependencyProperty CheckedItemProperty = DependencyProperty.Register(
            "CheckedItem", typeof(Ijc_fundCache), typeof(ComboFund),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string MarketLimit
        {
            get { return (string)GetValue(MarketLimitProperty); }
            set { SetValue(MarketLimitProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Ijc_fundCache CheckedItem
        {
            get { return (Ijc_fundCache)GetValue(CheckedItemProperty); }
            set { SetValue(CheckedItemProperty, value); }
        }

        protected override IEnumerable<ComboRow> LoadRows()
        {
            return Cache.Funds.Rows.Where(x => tradesIn(x.MarketNos, MarketLimit))
                        .Select(x => new ComboRow { Key = x.FundId.ToString(), Text = x.FundCode + " " + x.FundName, Item = x });
        }

        internal static bool tradesIn(string marketNos, string marketLimit)
        {
            return string.IsNullOrEmpty(marketLimit) || (marketNos ?? "").Split(',').Contains(marketLimit);
        }

        protected override string CurrentKey()
        {
            return Value;
        }

        protected override void Picked(ComboRow row)
        {
            CheckedItem = row == null ? null : (Ijc_fundCache)row.Item;
            Value = row == null ? null : row.Key;
        }
    }

    /// <summary>
    /// 组合下拉框：所选产品下、可交易所选市场的组合
    /// </summary>
    public class ComboAsset : ComboBase
    {
        public static readonly DependencyProperty FundIdProperty = DependencyProperty.Register(
            "FundId", typeof(int), typeof(ComboAsset), new PropertyMetadata(0, OnListChanged));
        public static readonly DependencyProperty MarketLimitProperty = DependencyProperty.Register(
            "MarketLimit", typeof(string), typeof(ComboAsset), new PropertyMetadata(null, OnListChanged));
        public static readonly DependencyProperty EntrustDirectionLimitProperty = DependencyProperty.Register(
            "EntrustDirectionLimit", typeof(string), typeof(ComboAsset));
        public static readonly DependencyProperty TradePlatFormLimitProperty = DependencyProperty.Register(
            "TradePlatFormLimit", typeof(string), typeof(ComboAsset));
        public static readonly DependencyProperty StockTypeLimitProperty = DependencyProperty.Register(
            "StockTypeLimit", typeof(string), typeof(ComboAsset));
        public static readonly DependencyProperty FuturesInvestTypeLimitProperty = DependencyProperty.Register(
            "FuturesInvestTypeLimit", typeof(string), typeof(ComboAsset));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(string), typeof(ComboAsset),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnKeyChanged));
        public static readonly DependencyProperty CheckedItemProperty = DependencyProperty.Register(
            "CheckedItem", typeof(AssetCombo), typeof(ComboAsset),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public int FundId
        {
            get { return (int)GetValue(FundIdProperty); }
            set { SetValue(FundIdProperty, value); }
        }

        public string MarketLimit
        {
            get { return (string)GetValue(MarketLimitProperty); }
            set { SetValue(MarketLimitProperty, value); }
        }

        public string EntrustDirectionLimit
        {
            get { return (string)GetValue(EntrustDirectionLimitProperty); }
            set { SetValue(EntrustDirectionLimitProperty, value); }
        }

        public string TradePlatFormLimit
        {
            get { return (string)GetValue(TradePlatFormLimitProperty); }
            set { SetValue(TradePlatFormLimitProperty, value); }
        }

        public string StockTypeLimit
        {
            get { return (string)GetValue(StockTypeLimitProperty); }
            set { SetValue(StockTypeLimitProperty, value); }
        }

        public string FuturesInvestTypeLimit
        {
            get { return (string)GetValue(FuturesInvestTypeLimitProperty); }
            set { SetValue(FuturesInvestTypeLimitProperty, value); }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public AssetCombo CheckedItem
        {
            get { return (AssetCombo)GetValue(CheckedItemProperty); }
            set { SetValue(CheckedItemProperty, value); }
        }

        protected override IEnumerable<ComboRow> LoadRows()
        {
            return Cache.Combis.Rows.Where(x => x.FundId == FundId && ComboFund.tradesIn(x.MarketNos, MarketLimit))
                        .Select(x => new ComboRow { Key = x.CombiId.ToString(), Text = x.CombiCode + " " + x.CombiName, Item = new AssetCombo { CombiCache = x } });
        }

        protected override string CurrentKey()
        {
            return Value;
        }

        protected override void Picked(ComboRow row)
        {
            CheckedItem = row == null ? null : (AssetCombo)row.Item;
            Value = row == null ? null : row.Key;
        }
    }

    /// <summary>
    /// 证券下拉框：代码 名称
    /// </summary>
    public class ComboStockHorizontal : ComboBase
    {
        public static readonly DependencyProperty SelectedStockCacheProperty = DependencyProperty.Register(
            "SelectedStockCache", typeof(Ijc_stockCache), typeof(ComboStockHorizontal),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnKeyChanged));

        public event EventHandler<ComboStockEventArgs> ValueChangedEvent;

        public Ijc_stockCache SelectedStockCache
        {
            get { return (Ijc_stockCache)GetValue(SelectedStockCacheProperty); }
            set { SetValue(SelectedStockCacheProperty, value); }
        }

        protected virtual bool Accepts(jc_stockRow stock)
        {
            return true;
        }

        protected override IEnumerable<ComboRow> LoadRows()
        {
            return Cache.Stocks.Rows.Where(Accepts)
                        .Select(x => new ComboRow { Key = x.MarketNo + "|" + x.ReportCode, Text = x.ReportCode + " " + x.StockName, Item = x });
        }

        protected override string CurrentKey()
        {
            Ijc_stockCache stock = SelectedStockCache;
            return stock == null ? null : stock.MarketNo + "|" + stock.ReportCode;
        }

        protected override void Picked(ComboRow row)
        {
            Ijc_stockCache stock = row == null ? null : (Ijc_stockCache)row.Item;
            if (!ReferenceEquals(stock, SelectedStockCache))
            {
                SelectedStockCache = stock;
                if (ValueChangedEvent != null)
                {
                    ValueChangedEvent(this, new ComboStockEventArgs());
                }
            }
        }
    }

    public class O45RadioButton : RadioButton
    {
    }
}
