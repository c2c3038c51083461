/*
 * Lets a logged-in admin change the admin login: Page_Load calls function.check, and the submit
 * handler writes the new user name and the MD5 hash of the new password into XH_Config, the table
 * the login page reads.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace sellerex
{
    public class admin_admin : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button submit;
        public config cfg = new config();
        private OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            try
            {
                string userName = function.nohtml(Request["username"].ToString());
                string password = FormsAuthentication.HashPasswordForStoringInConfigFile(function.nohtml(Request["password"].ToString()),"md5");
                // The UPDATE has no WHERE clause, so every row of XH_Config gets the new
                // credentials.
                OleDbCommand myCmd = new OleDbCommand("UPDATE XH_Config SET username=?,[password]=?", connection);
                // OleDb binds ? placeholders by position, so parameters must be added in the order
                // of the SQL; the @ names are not used for matching.
                myCmd.Parameters.AddWithValue("@username", userName ?? string.Empty);
                myCmd.Parameters.AddWithValue("@password", password);
                myCmd.ExecuteNonQuery();
                function.successMsg("修改管理员信息成功");
            }
            catch (System.InvalidOperationException)
            {
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
