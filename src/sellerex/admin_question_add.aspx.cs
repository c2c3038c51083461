/*
 * Adds one answer to a vote title. On submit it checks that tid and question are present, looks up
 * the subject id (sid) of title tid, and inserts the answer into xh_question. It then recomputes
 * the title's vcount as the sum of ps over all its answers. One OleDbCommand is reused for all
 * four statements on the page's connection, with its positional parameters cleared between texts,
 * and the connection is closed in finally.
 */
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
    public class admin_question_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button submit;
        /// <summary>
        /// Created when the page object is constructed, so each request works on its own
        /// connection.
        /// </summary>
        private OleDbConnection connection = new conn().CreateConnection();
        protected void Page_Load(object sender, System.EventArgs e)
	    {
		    connection.Close();
		    function.check();
	    }

	    protected void submit_Click(object sender, System.EventArgs e)
	    {
		    if(String.IsNullOrEmpty(Request["tid"]))
		    {
                function.showErr("请先选择投票问题", Response, Request);
		    }
		    else
		    {
			    if(String.IsNullOrEmpty(Request["question"]))
			    {
                    function.showErr("答案不能为空", Response, Request);
			    }
			    function.IsNumberOrEmpty(Request["ps"]); 
			    try
			    {
				    // Closing first lets Open succeed whatever state the connection was left in,
				    // since Open on an already open connection throws.
				    connection.Close();
				    connection.Open();
				    OleDbCommand command=new OleDbCommand("select sid from xh_title where id=?",connection);
				    command.Parameters.AddWithValue("?", Request["tid"]);
				    OleDbDataReader reader=command.ExecuteReader();
				    // Stays empty if no title has id tid; if several rows matched, the last one
				    // read wins.
				    string sid="";
				    while(reader.Read())
				    {
					    sid=reader["sid"].ToString().Trim();
				    }
				    reader.Close();
				    // OleDb binds ? placeholders by position only, so leftover parameters must be
				    // cleared before a text with a different number of placeholders.
				    command.Parameters.Clear();
				    command.CommandText="insert into xh_question(tid,sid,question,ps) values(?,?,?,?)";
				    command.Parameters.AddWithValue("?", Request["tid"].Trim());
				    command.Parameters.AddWithValue("?", sid.Trim());
				    command.Parameters.AddWithValue("?", Request["question"].Trim());
				    command.Parameters.AddWithValue("?", Request["ps"].Trim());
				    command.ExecuteNonQuery();
				    //更新输入条目
				    command.Parameters.Clear();
				    // Keeps the title's vcount equal to the total ps of its answers, the new one
				    // included: answers with ps 3 and 5 plus a new one with 2 give vcount 10.
				    command.CommandText="select sum(ps) as ps from xh_question where tid=?";
				    command.Parameters.AddWithValue("?", Request["tid"].Trim());
				    string num=command.ExecuteScalar().ToString();
				    command.Parameters.Clear();
				    command.CommandText="update xh_title set vcount=? where id=?";
				    command.Parameters.AddWithValue("?", num);
				    command.Parameters.AddWithValue("?", Request["tid"].Trim());
				    command.ExecuteNonQuery();
                }
                finally { connection.Close(); }
                // Placed after the finally block, so an exception in any statement skips the
                // success message.
                function.successMsg("添加投票答案成功");
		    }
	    }
    }
}
