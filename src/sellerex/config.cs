/*
 * Loads the site configuration from XH_Config each time an instance is constructed, then exposes
 * each field through a getter. Fields are read by column position. Positions 0–4 are strings
 * (username, password, site name, site URL, system URL), 5, 6 and 8 are booleans, and 7 is an
 * integer. If the table is empty, the strings stay empty, the flags false and refuseTime 0. With
 * several rows, the last row read wins.
 */
using System;

using System.Data;
using System.Data.OleDb;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    /// <summary>
    /// config 的摘要说明
    /// </summary>
    public class config : Page
    {
        protected HtmlForm form1;
        /// <summary>
        /// Field initializers run before the constructor body, so this connection already exists
        /// when the constructor queries with it.
        /// </summary>
        OleDbConnection connection = new conn().CreateConnection();

        private string username = "";
        private string password = "";
        private string webName = "";
        private string webUrl = "";
        private string SystemUrl = "";
        private bool restrictIP;
        private bool allowView;
        private bool userInfo;
        private int refuseTime;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public config()
        {
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT * FROM XH_Config", connection);
                OleDbDataReader cReader = cmd.ExecuteReader();
                if (cReader.HasRows)
                {
                    // Each row overwrites every field, so the last row read decides the settings.
                    while (cReader.Read())
                    {
                        username = cReader.GetString(0);
                        password = cReader.GetString(1);
                        webName = cReader.GetString(2);
                        webUrl = cReader.GetString(3);
                        SystemUrl = cReader.GetString(4);
                        restrictIP = cReader.GetBoolean(5);
                        allowView = cReader.GetBoolean(6);
                        refuseTime = cReader.GetInt32(7);
                        userInfo = cReader.GetBoolean(8);
                    }
                }
            }
            finally
            {
                // Closed in finally; after that the instance holds only the copied values.
                connection.Close();
            }
        }

        #region 获取配置信息
        public string getUsername()
        {
            return username;
        }

        public string getPassword()
        {
            return password;
        }

        public string getWebName()
        {
            return webName;
        }

        public string getWebUrl()
        {
            return webUrl;
        }

        public string getSystemUrl()
        {
            return SystemUrl;
        }

        public bool getRestrictIP()
        {
            return restrictIP;
        }

        public bool getAllowView()
        {
            return allowView;
        }

        public int getRefuseTime()
        {
            return refuseTime;
        }

        public bool getUserInfo()
        {
            return userInfo;
        }
        #endregion
    }
}
