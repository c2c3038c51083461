/*
 * Shows and saves the site settings. WebName, WebUrl and SystemUrl pass through values read by
 * config, while RestrictIP, RefuseTime, AllowView and UserInfo return "selected" when the stored
 * setting matches the option value passed in, so the page can mark the current choice in each
 * list. btn_Click writes all seven settings back to XH_Config in one UPDATE.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class admin_system : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button btn;
        config cfg = new config();
        private OleDbConnection connection = new conn().CreateConnection();
 
        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
        }

        public string WebName()
        {
            return cfg.getWebName();
        }

        public string WebUrl()
        {
            return cfg.getWebUrl();
        }

        public string SystemUrl()
        {
            return cfg.getSystemUrl();
        }

        public string RestrictIP(string bRestrict)
        {
            // Compared as trimmed lower-case text, so a stored boolean (True) matches the option
            // value "true".
            if (cfg.getRestrictIP().ToString().Trim().ToLower() == bRestrict.Trim().ToLower())
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }

        public string RefuseTime(string time)
        {
            // Exact text compare with no trimming; a stored 24 matches only the option value "24".
            if (cfg.getRefuseTime().ToString() == time)
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }

        public string AllowView(string allow)
        {
            // Lower-cased like RestrictIP, but only the option value is trimmed.
            if (cfg.getAllowView().ToString().ToLower() == allow.Trim().ToLower())
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }

        public string UserInfo(string userInfo)
        {
            if (cfg.getUserInfo().ToString().ToLower().Trim() == userInfo.Trim().ToLower())
            {
                return "selected";
            }
            else
            {
                return "";
            }
        }
      

        protected void btn_Click(object sender, EventArgs e)
        {
            try
            {
                // CreateConnection already opens the connection, so this only reopens it if it was
                // closed earlier in the request.
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                // No WHERE clause: every XH_Config row receives these values. Parameters are bound
                // by position in this exact order.
                string strSql = "UPDATE XH_Config SET [webname]=?,[weburl]=?,[systemurl]=?" +
                ",[restrictIP]=?,[allowview]=?,[refuseTime]=?,[getuserinfo]=?";

                OleDbCommand myCmd = new OleDbCommand(strSql, connection);
                myCmd.Parameters.AddWithValue("@webname", Request["WebName"] ?? string.Empty);
                myCmd.Parameters.AddWithValue("@weburl", Request["WebUrl"] ?? string.Empty);
                myCmd.Parameters.AddWithValue("@systemurl", Request["SystemUrl"] ?? string.Empty);
                // Unlike the three text fields above, these four are passed without an
                // empty-string fallback.
                myCmd.Parameters.AddWithValue("@restrictIP", Request["restrictIP"]);
                myCmd.Parameters.AddWithValue("@allowview", Request["AllowView"]);
                myCmd.Parameters.AddWithValue("@refuseTime", Request["refuseTime"]);
                myCmd.Parameters.AddWithValue("@getuserinfo", Request["getuserinfo"]);
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }

            // Reached only if the update did not throw.
            function.successMsg("修改配置信息成功");
        }
    }
}
