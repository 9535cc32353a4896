using System;
using System.Web;
using System.Text.RegularExpressions;

namespace DrabeTra
{
    public class DrabeTra_fc
    {
        //是否为整数
        public static bool RteNum(string str)
        {
            return str != null && Regex.IsMatch(str, "^[0-9]+$");
        }

        //放入SQL单引号字符串中的文本
        public static string newstr(string str)
        {
            return str.Replace("'", "''");
        }

        //提示后返回，并结束输出
        public static void Show_Msg(string msg)
        {
            HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');history.back();</script>");
            HttpContext.Current.Response.End();
        }

        //提示后转到url
        public static void Show_Msg(string msg, string url)
        {
            HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';</script>");
        }
    }
}
