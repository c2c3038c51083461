/*
 * Admin page that checks the session and a digits-only id, then exposes the public voting URL for
 * that subject, built from the configured system URL.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    /// <summary>
    /// vcode 的摘要说明
    /// </summary>
    public class vcode : System.Web.UI.Page
    {
        protected HtmlForm form1;
        config cfg = new config();

        protected void Page_Load(object sender, EventArgs e)
        {
            //先检查是否是非法操作
            function.check();

            // If id is absent, ToString on the null value throws before IsNumberOrEmpty runs.
            string id = Request["id"].ToString();
            function.IsNumberOrEmpty(id);

        }

        public string SystemUrl()
        {
            // vote.aspx is appended directly, so the configured system URL needs a trailing slash.
            return cfg.getSystemUrl() + "vote.aspx?sid=" + function.nohtml(Request["id"].ToString());
        }
    }
}
