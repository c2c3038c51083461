/*
 * Administers vote titles in xh_title through a paged DataGrid filtered by subject id (sid) and a
 * LIKE on the title text (k), both taken from the request. A first-load request with act=del and
 * id deletes one title and its answers. The delete button removes all checked titles the same way,
 * then redirects back with sid and k so the filter is kept. The paging handlers pick one of four
 * queries from whether sid and k are present and rebind. GetSubject and GetMs are public helpers
 * that turn a subject id into a link and a mode code into a label.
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
	public class admin_title : System.Web.UI.Page
	{
	    protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataGrid table2;
	    protected System.Web.UI.WebControls.Button delete;
	    protected System.Web.UI.WebControls.Button search;
        protected System.Web.UI.WebControls.Label recordlbl;
	    protected System.Web.UI.WebControls.Label pageslbl;
	    protected System.Web.UI.WebControls.Label pagelbl;
	    protected System.Web.UI.WebControls.LinkButton first;
	    protected System.Web.UI.WebControls.LinkButton prev;
	    protected System.Web.UI.WebControls.LinkButton next;
	    protected System.Web.UI.WebControls.LinkButton last;
        private OleDbConnection connection = new conn().CreateConnection();
        protected void Page_Load(object sender, System.EventArgs e)
	    {
		    function.check();
		    if(!IsPostBack)
		    {
			    if(Request["act"]!=null && Request["act"] == "del")
			    {
				    if(Request["id"]!=null)
				    {
					    // Set only after Commit, so the success message appears only when both
					    // deletes went through.
					    bool result=false;
					    connection.Close();
						connection.Open();
						OleDbTransaction tx=connection.BeginTransaction();
						try
						{
							OleDbCommand command=new OleDbCommand();
							command.Connection=connection;
							command.Transaction=tx;
							// One parameter serves both deletes: it matches the title row by id
							// and its answers by tid.
							command.Parameters.AddWithValue("?", Request["id"].Trim());
							command.CommandText="delete from xh_title where id=?";
							command.ExecuteNonQuery();
							command.CommandText="delete from xh_question where tid=?";
							command.ExecuteNonQuery();
							tx.Commit();
							result=true;
						}
						catch
						{
							tx.Rollback();
						}
						finally{connection.Close();}

					    if(result)
					    {
						    function.successMsg("记录成功删除!");
					    }
				    }
			    }
			    //如果来自搜索的
			    if( !String.IsNullOrEmpty(Request["sid"]) &&
				    !String.IsNullOrEmpty(Request["k"]) 
				    )
			    {
				    // Four-way choice on sid and k: sid=4 and k=color binds 4 and %color% to the
				    // two placeholders; k alone filters by title, sid alone by subject, and
				    // neither lists all titles.
				    BindData("select * from xh_title where sid=? and title like ?", Request["sid"].Trim(), "%"+Request["k"].Trim()+"%");
			    }
			    else if(String.IsNullOrEmpty(Request["sid"]) &&
				    !String.IsNullOrEmpty(Request["k"]) 
				    )
			    {
				    // k is not trimmed in this branch, so surrounding spaces become part of the
				    // pattern.
				    BindData("select * from xh_title where title like ?", "%"+Request["k"]+"%");
			    }
			    else if(!String.IsNullOrEmpty(Request["sid"]) &&
				    String.IsNullOrEmpty(Request["k"]) 
				    )
			    {
				    BindData("select * from xh_title where sid=?", Request["sid"].Trim());
			    }
			    else
			    {
				    BindData("select * from xh_title");
			    }			
		    }
	    }

        private void BindData(string sql, params object[] values)
        {
            try
            {
                // Values bind in order to the ? placeholders; Fill opens the connection if it is
                // closed, and finally closes it again.
                OleDbDataAdapter adapter = new OleDbDataAdapter(sql, connection);
                foreach (object value in values)
                {
                    adapter.SelectCommand.Parameters.AddWithValue("?", value);
                }
                DataSet ds = new DataSet();
                adapter.Fill(ds, "binddata");
                this.table2.DataSource = ds.Tables[0].DefaultView;
                this.table2.DataBind();
                ShowStatus(ds.Tables[0].Rows.Count);
            }
            finally { connection.Close(); }
        }
        private void ShowStatus(int cnt)
	    {
		    // cnt is the total row count; the grid's zero-based page index is shown plus one.
		    this.recordlbl.Text = cnt.ToString();
		    this.pageslbl.Text = this.table2.PageCount.ToString();
            this.pagelbl.Text = (this.table2.CurrentPageIndex + 1).ToString();
	    }

	    //绑定主题
	    public string GetSubject(string id)
	    {
		    string result = "不存在这样的主题";
			try
			{
				// Closing first lets Open succeed whatever state earlier calls on this page left
				// the connection in.
				connection.Close();
				connection.Open();
				OleDbCommand command = new OleDbCommand("select * from xh_subject where id=?", connection);
				command.Parameters.AddWithValue("?", id.Trim());
				OleDbDataReader reader=command.ExecuteReader();
				while(reader.Read())
				{
					// Builds a link back to this page filtered by that subject; if id matches no
					// row the default text is returned, and if several rows match the last one
					// wins.
					result="<a href='admin_title.aspx?sid="+reader["id"]+"'>"+reader["subject"]+"</a>";
				}
				reader.Close();
				command.Dispose();
            }
            finally { connection.Close(); }
            return result;
		}
   
	    public string GetMs(string ms)
	    {
		    // 1 maps to single choice and 2 to multiple choice; any other value, null included,
		    // gives an empty string.
		    if(ms == "1")
		    {
			    return "单选";
		    }
		    else if(ms == "2")
		    {
			    return "多选";
		    }
		    else
		    {
			    return "";
		    }
	    }
        protected void table2_ItemCreated(object sender, DataGridItemEventArgs e)
	    {
		    // The header and footer select-all boxes get their handler each time the grid creates
		    // its items, postbacks included.
		    if(e.Item.ItemType == ListItemType.Header)
		    {
			    CheckBox ck = (CheckBox) e.Item.FindControl("headerchk");
			    ck.CheckedChanged += new System.EventHandler(check_CheckedChange);
		    }
		    else if(e.Item.ItemType == ListItemType.Footer)
		    {
			    CheckBox ck = (CheckBox) e.Item.FindControl("footerchk");
			    ck.CheckedChanged += new System.EventHandler(check_CheckedChange);
		    }
		    else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		    {
			    DataGridItem dgtem = e.Item;
			    dgtem.Attributes.Add("className","out_TableTitle3");
			    dgtem.Attributes.Add("onmouseout","this.className='out_TableTitle3'");
			    dgtem.Attributes.Add("onmouseover","this.className='over_TableTitle3'");
		    }
	    }
        private void check_CheckedChange(object sender, System.EventArgs e)
        {
            // Copies the header or footer box state to every row's choosechk box.
            CheckBox ck = (CheckBox)sender;
            for (int i = 0; i < table2.Items.Count; i++)
            {
                DataGridItem dgitem = table2.Items[i];
                CheckBox ck1 = (CheckBox)dgitem.FindControl("choosechk");
                ck1.Checked = ck.Checked;
            }
        }

	    protected void delete_Click(object sender, System.EventArgs e)
	    {
		    // Collects each checked row's ToolTip plus a comma; rows 2 and 5 checked give 2,5, and
		    // the trailing comma is then removed.
		    string idvalue="";
		    //循环取得所有主题的ID
		    for(int i=0;i<table2.Items.Count;i++)
		    {
			    DataGridItem dgitem = table2.Items[i];
			    CheckBox ck1=(CheckBox)dgitem.FindControl("choosechk");
			    if(ck1.Checked)
			    {
				    idvalue += ck1.ToolTip.Trim()+",";
			    }
		    }
		    if(String.IsNullOrEmpty(idvalue.Trim()))
		    {
			    function.showErr("没有选中要删除的标题",Response,Request);
		    }
		    else
		    {
			    idvalue=idvalue.Substring(0,idvalue.Length-1);
		    }

			connection.Close();
			connection.Open();
			OleDbTransaction tx=connection.BeginTransaction();
			try
			{
				OleDbCommand command=new OleDbCommand();
				command.Connection=connection;
				command.Transaction=tx;
				string marks="";
				foreach(string one in idvalue.Trim().Split(','))
				{
					// One ? and one parameter per id, in the same order, shared by both deletes
					// because they have the same placeholder count.
					marks += marks.Length==0 ? "?" : ",?";
					command.Parameters.AddWithValue("?", one.Trim());
				}
				command.CommandText="delete from xh_title where id in ("+marks+")";
				command.ExecuteNonQuery();
				command.CommandText="delete from xh_question where tid in("+marks+")";
				command.ExecuteNonQuery();
				tx.Commit();
			}
			catch
			{
				tx.Rollback();
			}
			finally{connection.Close();}
		
		    // Redirects back with the current sid and k so the list reloads under the same filter
		    // after the delete.
		    Response.Redirect("admin_title.aspx?sid="+Request["sid"]+"&k="+Request["k"]);
	    }

	    protected void search_Click(object sender, System.EventArgs e)
	    {
            // Request's indexer looks in the query string, then form fields, cookies and server
            // variables, so whichever of these carries k and sid is copied into the new URL.
            Response.Redirect("admin_title.aspx?k=" + Request["k"] + "&sid=" + Request["sid"]);
	    }

	    protected void first_Click(object sender, System.EventArgs e)
	    {
		    LinkButton lbtn = (LinkButton)sender;
		    //获得传回的值
		    string s = lbtn.CommandArgument;
		    // FIRST and LAST jump to the ends, while NEXT and PREV stay within 0 to PageCount-1,
		    // so PREV on index 0 changes nothing.
		    switch (s)
		    {
		    case "FIRST":
			    this.table2.CurrentPageIndex = 0;
			    break;
		    case "NEXT":
			    if (this.table2.CurrentPageIndex < (this.table2.PageCount - 1))
				    this.table2.CurrentPageIndex += 1;
			    break;
		    case "PREV":
			    if (this.table2.CurrentPageIndex > 0)
				    this.table2.CurrentPageIndex -= 1;
			    break;
		    case "LAST":
			    this.table2.CurrentPageIndex = (this.table2.PageCount - 1);
			    break;
		    }
		    //绑定数据
		    if(!String.IsNullOrEmpty(Request["sid"]) && Request["k"]!=null)
		    {
			    // These branches test k only for presence, so an empty k together with a sid still
			    // takes the LIKE branch with %%, which matches every title that is not null.
			    BindData("select * from xh_title where sid=? and title like ?", Request["sid"].Trim(), "%"+Request["k"].Trim()+"%");
		    }
		    else if(String.IsNullOrEmpty(Request["sid"]) && Request["k"]!=null)
		    {
			    BindData("select * from xh_title where title like ?", "%"+Request["k"]+"%");
		    }
		    else if(!String.IsNullOrEmpty(Request["sid"]) && Request["k"]==null)
		    {
			    BindData("select * from xh_title where sid=?", Request["sid"].Trim());
		    }
		    else
		    {
			    BindData("select * from xh_title");
		    }
	    }
	    /// <summary>
	    /// Sets the grid's new index before rebinding with the same four-way query choice the
	    /// paging buttons use.
	    /// </summary>
	    protected void table2_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
	    {
			//新页面索引
			this.table2.CurrentPageIndex = e.NewPageIndex;
		    //绑定数据
		    if(!String.IsNullOrEmpty(Request["sid"]) && Request["k"]!=null)
		    {
			    BindData("select * from xh_title where sid=? and title like ?", Request["sid"].Trim(), "%"+Request["k"].Trim()+"%");
		    }
		    else if(String.IsNullOrEmpty(Request["sid"]) && Request["k"]!=null)
		    {
			    BindData("select * from xh_title where title like ?", "%"+Request["k"]+"%");
		    }
		    else if(!String.IsNullOrEmpty(Request["sid"]) && Request["k"]==null)
		    {
			    BindData("select * from xh_title where sid=?", Request["sid"].Trim());
		    }
		    else
		    {
			    BindData("select * from xh_title");
		    }
	    }
    }
}
