using System.Text.RegularExpressions;

namespace Utils
{
    /// <summary>
    /// Format checks that DalverexTextBox runs on its whole text.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// 数字(支持小数)
        /// </summary>
        public static bool IsDouble(string str)
        {
            return Regex.IsMatch(str, @"^[+-]?[0-9]+(\.[0-9]+)?$");
        }

        /// <summary>
        /// 整数
        /// </summary>
        public static bool IsInt(string str)
        {
            return Regex.IsMatch(str, @"^[+-]?[0-9]+$");
        }

        /// <summary>
        /// 数字、字母和"_"
        /// </summary>
        public static bool IsNormal(string str)
        {
            return Regex.IsMatch(str, @"^[0-9A-Za-z_]+$");
        }

        /// <summary>
        /// 汉字
        /// </summary>
        public static bool IsCh(string str)
        {
            return Regex.IsMatch(str, @"^[\u4e00-\u9fa5]+$");
        }

        /// <summary>
        /// 邮箱地址
        /// </summary>
        public static bool IsEmail(string str)
        {
            return Regex.IsMatch(str, @"^[A-Za-z0-9._%+-]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)+$");
        }

        /// <summary>
        /// 数字和"-"
        /// </summary>
        public static bool IsPhone(string str)
        {
            return Regex.IsMatch(str, @"^[0-9-]+$");
        }

        /// <summary>
        /// 字母、数字和汉字
        /// </summary>
        public static bool IsNormalCh(string str)
        {
            return Regex.IsMatch(str, @"^[0-9A-Za-z\u4e00-\u9fa5]+$");
        }
    }
}
