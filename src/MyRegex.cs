namespace MemberRiskClient
{
    /// <summary>
    /// 正则表达式
    /// </summary>
    public class MyRegex
    {
        /// <summary>
        /// 用户名称匹配：只能输入由数字、26个英文字母或者下划线组成的字符串 
        /// </summary>
        public static string Regex_string_1 = @"^[\u4e00-\u9fa5a-zA-Z0-9_]\w{0,30}$";

        /// <summary>
        /// 用户名称匹配：只能输入由数字、26个英文字母或者下划线组成的1-20字符
        /// </summary>
        public static string Regex_string_2 = @"^[a-zA-Z0-9_]\w{0,19}$";

        /// <summary>
        ///  用户名称匹配：由数字、26个英文字母或者下划线组成的字符串6-20位
        /// </summary>
        public static string Regex_string_3 = @"^[a-zA-Z0-9_]\w{5,19}$";

        /// <summary>
        /// 整数匹配
        /// </summary>
        public static string Regex_number = @"^[0-9]*$";

        /// <summary>
        /// 邮箱匹配 
        /// </summary>
        public static string Regex_email = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";

        /// <summary>
        /// 座机匹配 
        /// </summary>
        public static string Regex_telephone = @"^(\(\d{3,4}-\)|\d{3,4})?\d{7,8}$";

        /// <summary>
        /// 手机匹配
        /// </summary>
        public static string Regex_mobile = @"^(86)*0*1\d{10}$";

        /// <summary>
        /// 身份证循证匹配
        /// </summary>
        public static string Regex_peoplecard = @"^(\d{15}|\d{18})$";

        /// <summary>
        /// 邮政编码
        /// </summary>
        public static string Regex_zipcode = @"^[1-9]\d{5}(?!\d)$";

        /// <summary>
        /// 小数点后只能四位
        /// </summary>
        public static string Regex_Decimal_4 = @"^(0|[1-9]\d*)$|^(0|[1-9]\d*)\.(\d{1,4})$";

        /// <summary>
        /// 小数匹配
        /// </summary>
        public static string Regex_Decimal = @"^(0|[1-9]\d*)$|^(0|[1-9]\d*)\.(\d*?)$";
    }
}
