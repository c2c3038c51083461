/*
 * Static helpers shared by the pages. They cover a fixed head fragment, error and success pages, a
 * login form fragment, an HTML stripper, the admin-session gate and a digits-only parameter check.
 * showErr, successMsg, check and IsNumberOrEmpty all stop the request through Response.End, so
 * callers rely on code after a failed check not running. The session value admin is the login
 * marker: check treats null or empty as logged out, and loginout sets it to empty.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Text.RegularExpressions;

namespace sellerex
{
    /// <summary>
    /// function 的摘要说明
    /// </summary>
    public static class function
    {
        /// <summary>
        /// 输入 header 头
        /// </summary>
        /// <param name="response"></param>
        public static void header(HttpResponse response)
        {
            // Writes meta and stylesheet tags into the response being built. showErr and
            // successMsg call it inside their head element.
            response.Write("<meta http-equiv=\"Content-Language\" content=\"zh-cn\">");
            response.Write("<meta http-equiv=\"Content-Type\" content=\"text/html\" charset=\"gb2312\">");
            response.Write("<meta http-equiv=\"author\" author=\"ralvitor\">");
            response.Write("<meta http-equiv=\"keyword\" content=\"ralvitor,雪晖投票,雪晖软件,程序开发,程序定制\">");
            response.Write("<meta http-equiv=\"description\" content=\"www.vendor.example,www.vendor-com.example,www.vendor-cn.example,雪晖软件拥有开发从C,C++,.NET,JAVA,ASP,PHP,DELPHIE等大部分语言WEB程序与软件系统的技术实力，欢迎大家定制各类程序！\">");
            response.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"css/css.css\"/>");
        }

        /// <summary>
        /// 页面报错函数
        /// </summary>
        /// <param name="msg">发生错误原因</param>
        /// <param name="response"></param>
        /// <param name="request"></param>
        public static void showErr(string msg, HttpResponse response, HttpRequest request)
        {
            // Builds a complete standalone page around msg, with a link back to the referring
            // page, then ends the response. msg is written as given while the referrer is
            // HTML-encoded; the callers shown pass fixed text.
            response.Write("<html>");
            response.Write("<head>");
            header(response);
            response.Write("<title>【雪晖投票系统】</title>");
            response.Write("</head>");
            response.Write("<body>");
            response.Write("<table width=\"40%\" border=\"0\" align=\"center\" cellpadding=\"5\" cellspacing=\"1\" bgcolor=\"#BBDDFF\" id=\"table2\" style=\"border-collapse: collapse; margin-top:50px;\">");
            response.Write("<tr>");
            response.Write("<td bgcolor=\"#ECF5FF\" align=\"center\" height=\"100\">");
            response.Write("<label id=\"errmsg\" name=\"errmsg\">" + msg + "</label><br/><br/>");
            response.Write("<a href=\"" + HttpUtility.HtmlEncode(request.ServerVariables["HTTP_REFERER"]) + "\">点击返回</a>");
            response.Write("</td>");
            response.Write("</tr>");
            response.Write("</table>");
            response.Write("</body>");
            response.Write("</html>");
            // Response.End throws ThreadAbortException to stop the page. Statements after a
            // showErr call do not run, though enclosing finally blocks still do.
            response.End();
        }

        /// <summary>
        /// 后台登录表单
        /// </summary>
        public static string login()
        {
            // Returns the admin login form markup. It starts with a closing brace and </script>,
            // so it must follow directly after an opened script block whose check() function the
            // form's onSubmit calls. The form posts username, password and yz to ?act=login.
            StringBuilder sb = new StringBuilder();
            sb.Append("}");
            sb.Append("</script>");
            sb.Append("<table width=\"100%\" height=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" id=\"table1\" style=\"border-collapse: collapse\">");
            sb.Append("<tr>");
            sb.Append("<td valign=\"top\">");
            sb.Append("<table width=\"40%\" border=\"1\" align=\"center\" cellpadding=\"5\" cellspacing=\"1\" bgcolor=\"#BFDFFF\" id=\"table2\" style=\"border-collapse: collapse; margin-top:50px;\">");
            sb.Append("<form action=?act=login method=post name=form1 onSubmit=\"return check()\">");
            sb.Append("<tr id=\"TableTitle2\">");
            sb.Append("<th colspan=\"2\">【雪晖投票系统】后台管理登录</th>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<td width=\"40%\" align=\"right\" bgcolor=\"#ECF5FF\"><b>用户名：</b></td>");
            sb.Append("<td bgcolor=\"#ECF5FF\"><input type=\"text\" name=\"username\"><label id=\"lbluser\"></label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<td width=\"40%\" align=\"right\" bgcolor=\"#ECF5FF\"><b>密&nbsp; 码：</b></td>");
            sb.Append("<td bgcolor=\"#ECF5FF\"><input type=\"password\" name=\"password\"><label id=\"lblpass\"></label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<td align=\"right\" bgcolor=\"#ECF5FF\"><b>验证码：</b></td>");
            sb.Append("<td bgcolor=\"#ECF5FF\"><input type=\"text\" name=\"yz\" size=\"8\"> <img src=\"GetCode.asp\" onClick=\"this.src='GetCode.asp'\">&nbsp;<label id=\"lblyz\"></label></td>");
            sb.Append("</tr>");
            sb.Append("<tr>");
            sb.Append("<td height=\"30\" colspan=\"2\" align=\"center\" bgcolor=\"#ECF5FF\"><input class=\"btn\" type=\"submit\" name=\"submit\" value=\"登 陆\"> <input class=\"btn\" type=\"reset\" name=\"reset\" value=\"取 消\"></td>");
            sb.Append("</tr>");
            sb.Append("</form>");
            sb.Append("</table>");
            sb.Append("</td>");
            sb.Append("</tr>");
            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public static string loginout(HttpSessionState session)
        {
            // An empty admin value is enough for check to treat the session as logged out. The
            // login form is returned for display.
            session["admin"] = "";
            return login();
        }

        /// <summary>
        /// 去除HTML标记
        /// </summary>
        public static string nohtml(string input)
        {
            // The steps run in order. Script blocks and their contents go first, then remaining
            // tags, line breaks followed by whitespace, and comment markers. Common entities are
            // then decoded, numeric ones dropped and stray angle brackets removed, and the result
            // is HTML-encoded and trimmed. Because decoding comes before the bracket removal,
            // "&lt;b&gt;" becomes "<b>" and then just "b".
            input = Regex.Replace(input, "<script[^>]*?>.*?</script>", "", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "<(.[^>]*)>", "", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "([\\r\\n])[\\s]+", "", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "-->", "", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "<--.*", "", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(quot|#34);", "\"", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(amp|#38);", "&", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(lt|#60);", "<", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(gt|#62);", ">", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(nbsp|#160);", " ", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(iexcl|#161);", "¡", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(cent|#162);", "¢", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(pound|#163);", "£", RegexOptions.IgnoreCase);
            input = Regex.Replace(input, "&(copy|#169);", "©", RegexOptions.IgnoreCase);
            // Numeric entities not listed above are removed entirely. For example, "&#65;"
            // disappears instead of becoming a letter.
            input = Regex.Replace(input, "&#(\\d+);", "", RegexOptions.IgnoreCase);
            input = input.Replace("<", "");
            input = input.Replace(">", "");
            input = input.Replace("\r\n", "");
            // Needs a current HTTP context, because HttpContext.Current is null outside a request.
            return HttpContext.Current.Server.HtmlEncode(input).Trim();
        }

        /// <summary>
        /// 检查是否已登录
        /// </summary>
        public static void check()
        {
            // An absent or empty admin session value counts as not logged in. The script alert
            // sends the browser to login.aspx, and End stops the calling page.
            if (HttpContext.Current.Session["admin"] == null || HttpContext.Current.Session["admin"].ToString() == string.Empty)
            {
                HttpContext.Current.Response.Write("<script language='javascript' type='text/javascript'>alert('登录失败或超时,请重新登录');location.href='login.aspx';</script>");
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 完成成功消息输出
        /// </summary>
        /// <param name="message"></param>
        public static void successMsg(string message)
        {
            // Uses the same page frame as showErr, plus a link to admin_index.aspx that targets
            // the top frame. It takes the request and response from HttpContext.Current instead of
            // as arguments.
            HttpResponse response = HttpContext.Current.Response;

            response.Write("<html>");
            response.Write("<head>");
            header(response);
            response.Write("<title>【雪晖投票系统】</title>");
            response.Write("</head>");
            response.Write("<body>");
            response.Write("<table width=\"40%\" border=\"0\" align=\"center\" cellpadding=\"5\" cellspacing=\"1\" bgcolor=\"#BBDDFF\" id=\"table2\" style=\"border-collapse: collapse; margin-top:50px;\">");
            response.Write("<tr>");
            response.Write("<td bgcolor=\"#ECF5FF\" align=\"center\" height=\"100\">");
            response.Write("<label id=\"msg\" name=\"msg\">" + message + "</label><br/><br/>");
            response.Write("<a href=\"" + HttpUtility.HtmlEncode(HttpContext.Current.Request.ServerVariables["HTTP_REFERER"]) + "\">点此返回操作</a>&nbsp&nbsp");
            response.Write("<a href=\"admin_index.aspx\" target='_top'>进入管理首页</a>");
            response.Write("</td>");
            response.Write("</tr>");
            response.Write("</table>");
            response.Write("</body>");
            response.Write("</html>");
            response.End();
        }

        /// <summary>
        /// 判断参数是否为非空数字
        /// </summary>
        public static void IsNumberOrEmpty(string sid)
        {
            HttpResponse response = HttpContext.Current.Response;

            // Null, empty or any non-digit character fails. For example, "12" passes while "-1",
            // "1.5" and " 3" fail. There is no length check, so a long digit string still passes.
            if (null == sid || "" == sid || false == IsNumber(sid))
            {
                showErr("参数不能为空且只能是数字", response, HttpContext.Current.Request);
            }
        }
        
        /// <summary>
        /// Returns true only when every character is an ASCII digit 0–9. Full-width and other
        /// Unicode digits fail. An empty string yields true, which IsNumberOrEmpty screens out
        /// beforehand.
        /// </summary>
        private static bool IsNumber(string s)
        {
            bool result = true;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] < '0' || s[i] > '9')
                {
                    result = false;
                    break;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
