// Stand-in for the client's AMF.GlobalContext: service registry, session and user settings.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace AMF.GlobalContext
{
    /// <summary>
    /// 全局服务注册表：宿主（示例程序或测试）注册，模块按类型取用
    /// </summary>
    public static class GContext
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            lock (services)
            {
                services[typeof(T)] = service;
            }
        }

        public static T Get<T>()
        {
            lock (services)
            {
                object service;
                return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
            }
        }

        public static void OutTime(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }
    }

    public interface IOperatorInfo
    {
        int CompanyId { get; }
        bool CombiEnable { get; }
    }

    public interface IBizDate
    {
        int ZjBizDate { get; }
    }

    public interface IAppSession
    {
        IOperatorInfo OperatorInfo { get; }
        int OperatorNo { get; }
        IBizDate BizDate { get; }
    }

    public interface IUserConfig
    {
        string GetOpConfig(string menuNo, string configNo, int operatorNo);
    }

    public class OperatorInfo : IOperatorInfo
    {
        public int CompanyId { get; set; }
        public bool CombiEnable { get; set; }
    }

    public class BizDate : IBizDate
    {
        public int ZjBizDate { get; set; }
    }

    /// <summary>
    /// 登录会话：操作员、公司、业务日期
    /// </summary>
    public class AppSession : IAppSession
    {
        public AppSession()
        {
            OperatorInfo = new OperatorInfo();
            BizDate = new BizDate();
        }

        public IOperatorInfo OperatorInfo { get; set; }
        public int OperatorNo { get; set; }
        public IBizDate BizDate { get; set; }
    }

    /// <summary>
    /// 用户配置：按 菜单号|配置号 保存的取值，未配置时为空串
    /// </summary>
    public class UserConfig : IUserConfig
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void Set(string menuNo, string configNo, string value)
        {
            values[menuNo + "|" + configNo] = value;
        }

        public string GetOpConfig(string menuNo, string configNo, int operatorNo)
        {
            string value;
            return values.TryGetValue(menuNo + "|" + configNo, out value) ? value : "";
        }
    }
}
