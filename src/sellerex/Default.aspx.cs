/*
 * Handles the admin login page. A logout query string blanks the session values and sends the
 * browser to login.aspx. The login button first checks the typed captcha against Session["code"],
 * then reads the row for the user name from XH_Config and compares the MD5 hash of the entered
 * password with the stored value. On success the user name is stored in Session["admin"] and the
 * browser goes to admin_index.aspx; a wrong captcha, user name or password writes an alert script
 * that returns to login.aspx and ends the response.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class _Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button login;
        /// <summary>
        /// CreateConnection already opens this connection when the page object is built, so each
        /// request starts with an open connection that login_Click closes in its finally block.
        /// </summary>
        private OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Request.QueryString["XHType"] == "logout")
            {
                // Both keys are set to empty strings rather than removed, so after logout
                // Session["code"] still exists but matches no captcha input.
                Session["code"] = "";
                Session["admin"] = "";
                Response.Redirect("login.aspx");
            }
        }

        protected void login_Click(object sender, EventArgs e)
        {
            try
            {
                string UserName;
                string PassWord;
                string code;
                string sql;

                UserName = function.nohtml(Request["username"]);
                // HashPasswordForStoringInConfigFile returns upper-case hex text, and both sides
                // are trimmed before comparing, so the stored password must be that same hex
                // string.
                PassWord = FormsAuthentication.HashPasswordForStoringInConfigFile(function.nohtml(Request["password"]), "md5").Trim();
                code = Request["yz"];
                // GetCode.aspx stores the code in upper case, so the input is trimmed and
                // upper-cased before the compare; a missing yz field fails at once.
                if (code == null || Session["code"].ToString() != code.Trim().ToUpper())
                {
                    Response.Write("<script language='javascript' type='text/javascript'>alert('验证码错误');location.href='login.aspx';</script>");
                    connection.Close();
                    Response.End();
                }

                sql = "SELECT username,[password] FROM XH_Config where username=?";
                OleDbCommand myCmd = new OleDbCommand(sql, connection);
                myCmd.Parameters.AddWithValue("@username", UserName);
                OleDbDataReader dataReader = myCmd.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // Exact, case-sensitive compare with the trimmed stored name; only the first
                    // returned row is checked.
                    if (UserName != dataReader.GetString(0).Trim())
                    {
                        Response.Write("<script language='javascript' type='text/javascript'>alert('用户名错误');location.href='login.aspx';</script>");
                        connection.Close();
                        Response.End();
                    }
                    if (PassWord != dataReader.GetString(1).Trim())
                    {
                        Response.Write("<script language='javascript' type='text/javascript'>alert('密码错误');location.href='login.aspx';</script>");
                        connection.Close();
                        Response.End();
                    }

                    Session["admin"] = dataReader.GetString(0).Trim();
                    Response.Redirect("admin_index.aspx");
                }

            }
            catch (System.Exception)
            {

            }
            finally
            {
                connection.Close();
                // The captcha is removed after every attempt, so each new login try needs a fresh
                // image from GetCode.aspx.
                Session.Remove("code");
            }
        }

    }
}
