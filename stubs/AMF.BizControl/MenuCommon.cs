// Stand-in for the client's O.Menu.MenuCommon: view-model base, system parameters and common rules.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using AMF.GlobalContext;

namespace O.Menu.MenuCommon
{
    /// <summary>
    /// 视图模型基类：属性值按属性名保存
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        protected T GetValue<T>(Expression<Func<T>> property)
        {
            object value;
            return values.TryGetValue(nameOf(property), out value) ? (T)value : default(T);
        }

        protected void SetValue<T>(Expression<Func<T>> property, T value)
        {
            string name = nameOf(property);
            object old;
            bool changed = values.TryGetValue(name, out old) ? !Equals(old, value) : !Equals(default(T), value);
            values[name] = value;
            if (changed)
            {
                raise(name);
            }
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            raise(nameOf(property));
        }

        private void raise(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private static string nameOf<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }

    public enum EntrustViewType
    {
        EntrustView,
        EntrustWindow,
        EntrustBatch,
        EntrustQuick
    }

    /// <summary>
    /// 公司级系统参数，取自系统参数缓存
    /// </summary>
    public static class PubSysParamHelper
    {
        /// <summary>
        /// 价格、数量按合约最小变动单位控制
        /// </summary>
        public static string Company_Param_100013
        {
            get { return GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_sysparamvalue.GetPK(100013, false).ParamValue; }
        }

        /// <summary>
        /// 免密委托功能开启
        /// </summary>
        public static bool Company_Param_100034
        {
            get { return GContext.Get<AMF.Cache.Basic.IClientCacheReader>().jc_sysparamvalue.GetPK(100034, false).ParamValue == "1"; }
        }
    }

    public static class CommonFunc
    {
        /// <summary>
        /// The code shows no mapping, so the plainest rule is taken: every market trades on its
        /// own platform, numbered as the market.
        /// </summary>
        public static int GetFutureTradePlatformIdByMarketNo(int marketNo)
        {
            return marketNo;
        }

        /// <summary>
        /// Same plainest rule as for futures; direction and stock type do not change it.
        /// </summary>
        public static int GetSpotTradePlatformIdByMarketNo(int marketNo, int entrustDirection, int stockType)
        {
            return marketNo;
        }

        /// <summary>
        /// 个股期权业务：沪深两市（1、2）的期权方向（开平仓、行权、备兑锁定解锁）
        /// </summary>
        public static bool GetIsOp(int marketNo, int entrustDirection)
        {
            return (marketNo == 1 || marketNo == 2)
                && (entrustDirection.CheckEdIsBuySaleOpenClose() || entrustDirection.CheckEdIsXQ() || entrustDirection.CheckEdIsBD());
        }

        /// <summary>
        /// 价格单位的小数位数：0.01 为 2，0.2 为 1，1 为 0
        /// </summary>
        public static int PriceIntervalToDecimalCount(double interval)
        {
            string text = ((decimal)interval).ToString(CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return point < 0 ? 0 : text.TrimEnd('0').Length - point - 1;
        }

        /// <summary>
        /// 个人参数：用户配置里取值为 "1" 即开启
        /// </summary>
        public static bool GetPersonParams(string menuNo, string paramName)
        {
            return GContext.Get<IUserConfig>().GetOpConfig(menuNo, paramName, GContext.Get<IAppSession>().OperatorNo) == "1";
        }

        /// <summary>
        /// 期货最小变动价位，取自期货信息；合约不在缓存中时为 0
        /// </summary>
        public static double GetFuturesInterval(int marketNo, string reportCode)
        {
            return GContext.Get<AMF.Cache.DerCache.IClientCacheReader>().ys_futuresinfo.GetPK(marketNo, reportCode, false).PriceInterval;
        }

        /// <summary>
        /// The code does not show the price type codes, so the plainest ones are taken: '0' is an
        /// instruction without a price limit.
        /// </summary>
        public static bool CheckInsPriceTypeIsUnLimited(char insPriceType)
        {
            return insPriceType == '0';
        }

        /// <summary>
        /// '1' is a limited-price instruction (plainest code, as above).
        /// </summary>
        public static bool CheckInsPriceTypeIsLimited(this char insPriceType)
        {
            return insPriceType == '1';
        }

        /// <summary>
        /// 取分隔串的第 index 段，不存在时为空串
        /// </summary>
        public static string GetColEx(string text, int index, char separator = '|')
        {
            string[] cols = (text ?? "").Split(separator);
            return index >= 0 && index < cols.Length ? cols[index] : "";
        }

        /// <summary>
        /// 买入开仓、卖出平仓、卖出开仓、买入平仓（32-35）
        /// </summary>
        public static bool CheckEdIsBuySaleOpenClose(this int entrustDirection)
        {
            return entrustDirection >= 32 && entrustDirection <= 35;
        }

        /// <summary>
        /// 备兑锁定、解锁（63、64），标的券界面的方向
        /// </summary>
        public static bool CheckEdIsBD(this int entrustDirection)
        {
            return entrustDirection == 63 || entrustDirection == 64;
        }

        /// <summary>
        /// 行权（28、29），价格框显示为行权价格
        /// </summary>
        public static bool CheckEdIsXQ(this int entrustDirection)
        {
            return entrustDirection == 28 || entrustDirection == 29;
        }
    }
}

namespace O.EquityCommon
{
    public class SpotEntrustEntity
    {
        public double PriceInterval { get; set; }
    }

    public static class EquityFunc
    {
        /// <summary>
        /// 行情显示格式：小数位与价格单位一致，如 0.2 为 "0.0"
        /// </summary>
        public static string SpotStockTypeQuotationFormat(double priceInterval)
        {
            int count = O.Menu.MenuCommon.CommonFunc.PriceIntervalToDecimalCount(priceInterval);
            return count == 0 ? "0" : "0." + new string('0', count);
        }

        public static string SpotStockTypeQuotationFormat(string priceInterval)
        {
            double interval;
            double.TryParse(priceInterval, NumberStyles.Any, CultureInfo.CurrentCulture, out interval);
            return SpotStockTypeQuotationFormat(interval);
        }

        /// <summary>
        /// 委托价须不劣于指令价：买入方向（32、35）不高于、卖出方向（33、34）不低于；指令价为 0 不限
        /// </summary>
        public static string JudgeIfBestPrice(int entrustDirection, double insPrice, double entrustPrice)
        {
            if (insPrice <= 0)
            {
                return "";
            }
            if ((entrustDirection == 32 || entrustDirection == 35) && entrustPrice > insPrice)
            {
                return string.Format("委托价格{0}不能高于指令价格{1}", entrustPrice, insPrice);
            }
            if ((entrustDirection == 33 || entrustDirection == 34) && entrustPrice < insPrice)
            {
                return string.Format("委托价格{0}不能低于指令价格{1}", entrustPrice, insPrice);
            }
            return "";
        }

        /// <summary>
        /// The snapshot holds no order book, so the plainest rule is taken: a valid snapshot with a
        /// last price gives that price, otherwise the default price.
        /// </summary>
        public static double GetBestPrice(AMF.QuotationService.IQuotationCache quotation, int priceLevel, int count, int entrustDirection, double defaultPrice)
        {
            if (quotation != null && quotation.Valid && quotation.LastPrice > 0)
            {
                return quotation.LastPrice;
            }
            return defaultPrice;
        }
    }

    public static class PositionCalculate
    {
        /// <summary>
        /// 成本单价 = 持仓成本 / 数量，数量为 0 时为 0
        /// </summary>
        public static double GetcostPrice(double amount, double currentCost)
        {
            return amount == 0 ? 0 : Math.Round(currentCost / amount, 4);
        }
    }
}
