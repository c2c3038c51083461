/*
 * Adds a voting subject: after function.check in Page_Load, the submit handler looks for an
 * XH_Subject row with the same name, reports an error through function.showErr if one exists, and
 * otherwise inserts the subject with its qx value.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace sellerex
{
    public class admin_subject_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button submit;
        private OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            function.check();
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            try
            {
                string subject = function.nohtml(Request["subject"]);
                string qx = function.nohtml(Request["qx"]);

                OleDbCommand myCmd = new OleDbCommand("SELECT subject FROM XH_Subject WHERE subject=?", connection);
                // Null form values become empty strings, so a missing field still binds a
                // parameter value.
                myCmd.Parameters.AddWithValue("@subject", subject ?? string.Empty);
                OleDbDataReader dataReader = myCmd.ExecuteReader();
                // The reader is closed before the same command runs the INSERT, since an open
                // reader blocks further commands on its connection.
                if (dataReader.HasRows)
                {
                    function.showErr("该主题已经存在了", Response, Request);
                    dataReader.Close();
                }
                else
                {
                    dataReader.Close();

                    myCmd.CommandText = "INSERT INTO XH_Subject([subject],[QX]) values(?,?)";
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@subject", subject ?? string.Empty);
                    myCmd.Parameters.AddWithValue("@qx", qx ?? string.Empty);
                    myCmd.CommandType = CommandType.Text;
                    myCmd.ExecuteNonQuery();

                    function.successMsg("主题添加成功");
                }
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
