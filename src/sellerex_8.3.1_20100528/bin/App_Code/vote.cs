using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;

namespace sellerex
{
    /// <summary>
    /// vote 的摘要说明
    /// </summary>
    public class vote : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public string ShowColor(int i)
        {
            if (0 == i % 2)
            {
                return "#99CC00";
            }
            else if (0 == i % 3)
            {
                return "#FF00FF";
            }

            return "#CC99FF";
        }
    }
}
