/*
 * Adds a poll question to xh_title: after function.check, submit_Click reads the subject id,
 * title, ms, list type and list row count from the form, calls function.showErr when a matching
 * title already exists, and inserts the new row.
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
    public class admin_title_add : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button submit;
        private OleDbConnection connection = new conn().CreateConnection();
	
        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            try
            {
                // Trim on a missing field throws NullReferenceException, so all five form fields
                // must be posted.
                string sid = Request["sid"].Trim();
                string title = Request["title"].Trim();
                string ms = Request["ms"].Trim();
                string listType = Request["listType"].Trim();
                string listRows = Request["listRows"].Trim();

                OleDbCommand myCmd = new OleDbCommand("select * from xh_title where title like ?", connection);
                // The % on both sides makes any existing title that contains the new one count as
                // a match: adding "color" is refused if "favourite color" exists.
                myCmd.Parameters.AddWithValue("@title", "%" + title.Trim() + "%");
                // CloseConnection makes closing the reader also close the connection.
                OleDbDataReader dataReader = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
                if (dataReader.HasRows)
                {
                    dataReader.Close();
                    function.showErr("已经存在此投票问题", Response, Request);
                }

                myCmd = new OleDbCommand("insert into xh_title(sid,title,ms,listtype,listrows) values(?,?,?,?,?)", connection);
                myCmd.Parameters.AddWithValue("@sid", sid);
                myCmd.Parameters.AddWithValue("@title", title);
                myCmd.Parameters.AddWithValue("@ms", ms);
                myCmd.Parameters.AddWithValue("@listtype", listType);
                myCmd.Parameters.AddWithValue("@listrows", listRows);
                myCmd.ExecuteNonQuery();
                myCmd.Dispose();
                function.successMsg("添加问题成功");
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
