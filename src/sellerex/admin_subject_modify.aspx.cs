/*
 * Edits one vote subject chosen by the id request value. On first load it reads Subject and qx
 * from XH_Subject into the two text boxes; postbacks skip that read. Saving writes both boxes
 * back, each passed through function.nohtml, with an UPDATE keyed by the same id, then calls
 * function.successMsg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace sellerex
{
	public class admin_subject_modify : System.Web.UI.Page
	{
	    protected System.Web.UI.HtmlControls.HtmlForm form1;
	    protected System.Web.UI.WebControls.TextBox subject;
	    protected System.Web.UI.WebControls.RequiredFieldValidator validateSubject;
	    protected System.Web.UI.WebControls.TextBox qx;
	    protected System.Web.UI.WebControls.RequiredFieldValidator validateQx;
	    protected System.Web.UI.WebControls.Button save;
        private OleDbConnection connection = new conn().CreateConnection();
        protected void Page_Load(object sender, System.EventArgs e)
	    {
		    function.check();
		    // Returning on postback keeps the edited box text, because Page_Load runs before the
		    // save handler and would otherwise reload the stored values over it.
		    if(IsPostBack)
		    {
			    return;
		    }
		    //保存传入的值
		    string id = Request["id"].ToString();
		    try
		    {
			    OleDbCommand command = new OleDbCommand("SELECT [Subject],[qx] FROM XH_Subject WHERE [ID]=?", connection);
			    command.Parameters.AddWithValue("?", id);
			    OleDbDataReader reader = command.ExecuteReader();
			    while(reader.Read())
			    {
				    this.subject.Text = reader.GetString(0).Trim();
				    // qx is written in a fixed 24-hour pattern with the invariant culture, so the
				    // text does not depend on the server's regional settings.
				    this.qx.Text = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
			    }
		    }
		    finally{connection.Close();}
	    }

	    //单击保存按钮完成修改
	    protected void save_Click(object sender, System.EventArgs e)
	    {
		    string id = Request["id"].ToString();
		    if(id == null || id == String.Empty)
		    {
                function.showErr("参数值为空", Response, Request);
		    }
		    try
		    {
			    if(connection.State==ConnectionState.Closed)
			    {
				    connection.Open();
			    }
			    // Placeholders are positional, so Subject, qx and ID must be added in exactly that
			    // order.
			    OleDbCommand command=new OleDbCommand("UPDATE XH_Subject SET [Subject]=?,[qx]=? WHERE [ID]=?", connection);
			    command.Parameters.AddWithValue("?", function.nohtml(subject.Text.Trim()));
			    command.Parameters.AddWithValue("?", function.nohtml(qx.Text.Trim()));
			    command.Parameters.AddWithValue("?", id);
			    command.ExecuteNonQuery();
			    command.Dispose();
            }
            finally { connection.Close(); }
            // Reached only if the update raised no exception.
            function.successMsg("主题修改成功");
	    }
    }
}
