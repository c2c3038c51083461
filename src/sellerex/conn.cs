/*
 * Supplies the OleDb connection that most pages here create in a field initializer:
 * CreateConnection builds a Jet 4.0 connection to vote.mdb, found with Server.MapPath relative to
 * the current request, and returns it already open.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class conn : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            
        }
        public OleDbConnection CreateConnection() 
        {
            OleDbConnection conn = null;
            try
            {
                conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath("vote.mdb"));
                conn.Open();
                
            }
            catch (Exception ex)
            {
                // Open failures are thrown again as a plain Exception carrying only the message,
                // so the original exception type and stack are lost.
                throw new Exception(ex.Message);
            }
            return conn;
        }
    }
}
