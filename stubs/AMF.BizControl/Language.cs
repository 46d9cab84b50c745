// Stand-in for the client's message resources: each message is its own key followed by the placeholders its callers fill.
namespace T.Common.LanguageDe.Properties
{
    public static class LanguageDe
    {
        public static string M5220026 { get { return "M5220026 {0}"; } }
        public static string M5740049 { get { return "M5740049"; } }
        public static string M5220064 { get { return "M5220064 {0}"; } }
        public static string M5220052 { get { return "M5220052 {0}"; } }
        public static string M5740092 { get { return "M5740092 {0} {1}"; } }
        public static string M5740079 { get { return "M5740079 {0}"; } }
        public static string M5210018 { get { return "M5210018 {0} {1}"; } }
        public static string M5210019 { get { return "M5210019 {0} {1}"; } }
        public static string M5740097 { get { return "M5740097 {0} {1} {2}"; } }
        public static string M5740098 { get { return "M5740098 {0} {1} {2}"; } }
        public static string M5220028 { get { return "M5220028 {0} {1}"; } }
        public static string M5220211 { get { return "M5220211 {0}"; } }
        public static string M5220212 { get { return "M5220212 {0}"; } }
        public static string M5220048 { get { return "M5220048 {0}"; } }
    }
}

namespace T.Common.LanguageDePub.Properties
{
    public static class LanguageDePub
    {
        public static string M5720087 { get { return "M5720087"; } }
        public static string M5740062 { get { return "M5740062"; } }
        public static string M5740061 { get { return "M5740061"; } }
        public static string M5740063 { get { return "M5740063"; } }
        public static string M5720090 { get { return "M5720090"; } }
    }
}
