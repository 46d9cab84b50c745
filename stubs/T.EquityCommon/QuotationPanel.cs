// Stand-in for the client's quote panel (T.EquityCommon.View): the chosen contract's snapshot, clickable prices and volume.
using System;
using System.Windows;
using System.Windows.Controls;
using AMF.Cache.Basic;
using AMF.GlobalContext;
using AMF.QuotationService;

namespace T.EquityCommon.View
{
    /// <summary>
    /// 行情面板：点击价格发出 QuotationDirect，点击数量发出 QuotationNumClick
    /// </summary>
    public class QuotationPanel : StackPanel
    {
        public static readonly DependencyProperty StockCacheProperty = DependencyProperty.Register(
            "StockCache", typeof(Ijc_stockCache), typeof(QuotationPanel), new PropertyMetadata(null, onStockChanged));

        public event EventHandler<QuotationChangeEventArgs> QuotationDirect;

        public event EventHandler<NumClickEventArgs> QuotationNumClick;

        public QuotationPanel()
        {
            Orientation = Orientation.Horizontal;
        }

        public Ijc_stockCache StockCache
        {
            get { return (Ijc_stockCache)GetValue(StockCacheProperty); }
            set { SetValue(StockCacheProperty, value); }
        }

        private static void onStockChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((QuotationPanel)d).Refresh();
        }

        public void Refresh()
        {
            Children.Clear();
            Ijc_stockCache stock = StockCache;
            if (stock == null)
            {
                return;
            }
            Children.Add(new TextBlock { Text = stock.ReportCode + " " + stock.StockName, Margin = new Thickness(0, 0, 8, 0) });
            IQuotationCache quotation = GContext.Get<IQuotationService>().GetSnapShot(stock.ReportCode, stock.MarketNo, true, ProxyQuotationType.ViewModel, true);
            if (!quotation.Valid)
            {
                return;
            }
            addPrice("最新", quotation.LastPrice, stock);
            addPrice("涨停", quotation.UplimitedPrice, stock);
            addPrice("跌停", quotation.DownlimitedPrice, stock);
            addPrice("昨收", quotation.PreClosePrice, stock);
            QuotationSnapshot snapshot = quotation as QuotationSnapshot;
            if (snapshot != null)
            {
                Button volume = new Button { Content = "量 " + snapshot.Volume };
                volume.Click += (sender, e) => QuotationNumClick?.Invoke(this, new NumClickEventArgs { Number = snapshot.Volume });
                Children.Add(volume);
            }
        }

        private void addPrice(string label, double price, Ijc_stockCache stock)
        {
            Button button = new Button { Content = label + " " + price };
            button.Click += (sender, e) => QuotationDirect?.Invoke(this, new QuotationChangeEventArgs { StockCode = stock.ReportCode, MarketNo = stock.MarketNo, Price = price });
            Children.Add(button);
        }
    }
}
