/*
 * Administers vote subjects: it lists XH_Subject rows in a paged DataGrid, filtered by a LIKE on
 * the subject text, and deletes them or resets their votes. On first load Page_Load dispatches on
 * act=delps to ClearVotes or act=del to DelSubject, then binds the list. Later postbacks go
 * through the paging, search and delete-selected handlers, and each rebinds with the same query.
 * Deletes cascade by sid into the title, question and user-info tables inside one transaction, and
 * the single-subject path also clears XH_IP. Every data method closes the shared connection field
 * when it ends.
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
	public class admin_subject : System.Web.UI.Page
	{
	protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataGrid datagrid1;
	protected System.Web.UI.WebControls.Button DelChoosed;
    protected System.Web.UI.WebControls.TextBox k;
    protected System.Web.UI.WebControls.Button Search;
    protected System.Web.UI.WebControls.Label records;
    protected System.Web.UI.WebControls.Label pages;
	protected System.Web.UI.WebControls.Label curpage;
	protected System.Web.UI.WebControls.LinkButton First;
	protected System.Web.UI.WebControls.LinkButton Prev;
	protected System.Web.UI.WebControls.LinkButton Next;
	protected System.Web.UI.WebControls.LinkButton Last;
        private OleDbConnection connection = new conn().CreateConnection();
        #region 方法
        protected void Page_Load(object sender, EventArgs e)
	    {
		    function.check();
		    // The delete or reset runs only on a first-load request that carries act, and it runs
		    // before the list is bound, so the grid already reflects the change.
		    if(!this.Page.IsPostBack)
		    {
			    if (Request["act"] == "delps") // 清空投票函数
			    {
					ClearVotes();
			    }
			    if (Request["act"] == "del") //删除投票函数
			    {
					DelSubject();
			    }
				// With an empty k the pattern is %%, which matches every subject that is not null.
				BindData("SELECT * FROM XH_Subject WHERE [Subject] LIKE ? ORDER BY [id] DESC", "%"+k.Text.Trim()+"%");
			    //绑定数据
		    }
	    }
	    //删除所有内容
	    private void DelSubject()
	    {
		    // Passes id to function.IsNumberOrEmpty before it is used in any statement.
		    function.IsNumberOrEmpty(Request["id"].ToString());
		    if(connection.State==ConnectionState.Closed)
		    {
			    connection.Open();
		    }
		    // All five deletes share this transaction, so a failure in any of them rolls back the
		    // others and leaves the subject in place.
		    OleDbTransaction tx=connection.BeginTransaction();
		    try
		    {
			    OleDbCommand command=connection.CreateCommand();
			    command.Transaction=tx;
			    // A single positional parameter is added once and reused by every statement below,
			    // each of which has exactly one placeholder; id 12 removes subject 12 and every
			    // Title, Question, UserInfo and IP row with sid 12.
			    command.Parameters.AddWithValue("?", Request["id"].Trim());
			    command.CommandText="DELETE FROM XH_Subject WHERE [id]=?";
			    command.ExecuteNonQuery();
			    command.CommandText="DELETE FROM XH_Title WHERE [sid]=?";
			    command.ExecuteNonQuery();
			    command.CommandText="DELETE FROM XH_Question WHERE [sid]=?";
			    command.ExecuteNonQuery();
			    command.CommandText="DELETE FROM XH_UserInfo WHERE [sid]=?";
			    command.ExecuteNonQuery();
			    command.CommandText="DELETE FROM XH_IP WHERE [sid]=?";
			    command.ExecuteNonQuery();
			    tx.Commit();
		    }
		    catch
		    {
			    // The exception is swallowed after the rollback, so Page_Load still goes on to
			    // bind the list.
			    tx.Rollback();
		    }
		    finally
		    {
			    connection.Close();
		    }
	    }
	    //清空投票
	    private void ClearVotes()
	    {
		    function.IsNumberOrEmpty(Request["id"].ToString());
		    if(connection.State==ConnectionState.Closed)
		    {
			    connection.Open();
		    }
		    // Resets votes for one subject as a unit: title vcount and answer ps drop to 0 and the
		    // XH_IP rows for that sid are deleted, or none of these changes happen.
		    OleDbTransaction tx=connection.BeginTransaction();
		    try
		    {
			    OleDbCommand command=connection.CreateCommand();
			    command.Transaction=tx;
			    command.Parameters.AddWithValue("?", Request["id"].ToString());
			    command.CommandText="UPDATE XH_Title SET [vcount]=0 WHERE sid=?";
			    command.ExecuteNonQuery();
			    command.CommandText="UPDATE XH_Question SET [ps]=0 WHERE sid=?";
			    command.ExecuteNonQuery();
			    command.CommandText="DELETE FROM XH_IP WHERE sid=?";
			    command.ExecuteNonQuery();
			    tx.Commit();
		    }
		    catch(Exception )
		    {
			    tx.Rollback();
		    }
		    finally
		    {
			    connection.Close();
		    }
	    }
	    //根据条件绑定投票主题数据
	    private void BindData(string sql, params object[] values)
	    {
		    try
		    {
			    // Values are added in order to match the ? placeholders in sql; Fill opens the
			    // connection itself when it is closed.
			    OleDbDataAdapter adapter=new OleDbDataAdapter(sql,connection);
			    foreach(object value in values)
			    {
				    adapter.SelectCommand.Parameters.AddWithValue("?", value);
			    }
			    DataSet ds=new DataSet();
			    adapter.Fill(ds,"xh_subject");
			    // The whole result is bound and the grid pages over it, so PageCount and
			    // CurrentPageIndex come from the grid, not from the query.
			    this.datagrid1.DataSource=ds.Tables["xh_subject"].DefaultView;
			    this.datagrid1.DataBind();
			    ShowStateInfo(ds.Tables["xh_subject"].Rows.Count);
			    // The empty-result message is raised after binding, so the counters already show 0
			    // records.
			    if(ds.Tables["xh_subject"].Rows.Count==0)
			    {
				    function.showErr("还没有找到任何投票主题",Response,Request);
			    }
		    }
		    finally
		    {
			    connection.Close();
		    }
	    }
	    //显示状态信息函数
	    //共..条记录 共...页 当前在...页 
	    private void ShowStateInfo(int recordcnt)
	    {
		    // recordcnt is the full row count; the grid's page index is zero-based, so the first
		    // page shows as 1.
		    this.records.Text = recordcnt.ToString();
		    this.pages.Text = this.datagrid1.PageCount.ToString();
            this.curpage.Text = (this.datagrid1.CurrentPageIndex + 1).ToString();
	    }

	    protected void datagrid1_ItemCreated(object sender, DataGridItemEventArgs e)
	    {
            // ItemCreated runs whenever the grid builds its items, including from view state on
            // postback, so the header and footer select-all handlers are attached each time the
            // items are created.
            if (e.Item.ItemType == ListItemType.Header)
		    {
			    CheckBox ck=(CheckBox)e.Item.FindControl("choose");
			    ck.CheckedChanged += new System.EventHandler(chk_CheckChanged);
		    }
            else if (e.Item.ItemType == ListItemType.Footer)
		    {
			    CheckBox ck=(CheckBox)e.Item.FindControl("chooseF");
			    ck.CheckedChanged += new System.EventHandler(chk_CheckChanged);
		    }
		    else if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
		    {
				// Rows start with out_TableTitle3 and swap to over_TableTitle3 on hover through
				// client-side handlers.
				e.Item.Attributes.Add("className","out_TableTitle3");
				e.Item.Attributes.Add("onmouseover","this.className='over_TableTitle3'");
				e.Item.Attributes.Add("onmouseout","this.className='out_TableTitle3'");
		    }
	    }
        protected void chk_CheckChanged(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;
            if (chk != null)
            {
                // Copies the header or footer box state to every row's IDchk box, checking or
                // clearing them all.
                for (int i = 0; i < datagrid1.Items.Count; i++)
                {
                    CheckBox ck1 = (CheckBox)datagrid1.Items[i].FindControl("IDchk");
                    ck1.Checked = chk.Checked;
                }
            }
        }
	    #endregion

	    #region//前台后台要用的共同函数
	    //判断日期是否到期
	    public string Invalid(DateTime dt)
	    {
		    // A date equal to or earlier than the current time counts as expired and comes back as
		    // red markup.
		    if(dt > DateTime.Now)
		    {
			    return "正常";
		    }
		    else
		    {
			    return "<font color='red'>到期</font>";
		    }
	    }
	    #endregion

	    #region//后台函数部分
       //判断搜索是否要改变表头
        public string SearchSubject(string value)
        {
            // A null or empty function.nohtml result gives the plain heading; otherwise that
            // result is appended after the arrow.
            if (function.nohtml(value) == null || function.nohtml(value) == String.Empty)
            {
                return "所有投票主题";
            }
            else
            {
                return "所有投票主题->搜索结果" + function.nohtml(value);
            }
        }
	    #region 导航页的代码
        protected void datagrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new index is set before rebinding, since DataBind renders whatever page index is
            // current at that moment.
            datagrid1.CurrentPageIndex = e.NewPageIndex;
            //绑定数据
            BindData("SELECT * FROM XH_Subject WHERE [Subject] LIKE ? ORDER BY [id] DESC", "%" + function.nohtml(k.Text.Trim()) + "%");
        }

        protected void First_Click(object sender, EventArgs e)
        {
            // CommandArgument picks the move; PREV and NEXT are bounded, so with PageCount 5 NEXT
            // on index 4 stays at 4 and PREV on index 0 stays at 0.
            string ss = ((LinkButton)sender).CommandArgument;
            switch (ss)
            {
                case "FIRST":
                    this.datagrid1.CurrentPageIndex = 0;
                    break;
                case "PREV":
                    if (this.datagrid1.CurrentPageIndex > 0)
                    {
                        this.datagrid1.CurrentPageIndex -= 1;
                    }
                    break;
                case "NEXT":
                    if (this.datagrid1.CurrentPageIndex < (this.datagrid1.PageCount - 1))
                        this.datagrid1.CurrentPageIndex += 1;
                    break;
                case "LAST":
                    this.datagrid1.CurrentPageIndex = (this.datagrid1.PageCount - 1);
                    break;
            }
            BindData("SELECT * FROM XH_Subject WHERE [Subject] LIKE ? ORDER BY [id] DESC", "%" + function.nohtml(k.Text.Trim()) + "%");
        }
	    #endregion
        #region  操作实例
        //删除所有所选的主题
        protected void DelChoosed_Click(object sender, EventArgs e)
        {
            // Gathers the ToolTip of each checked row into a comma-terminated list, e.g. 3,7,9,
            // for three checked rows.
            string vote_id = "";
            for (int i = 0; i < datagrid1.Items.Count; i++)
            {
                CheckBox ck1 = (CheckBox)datagrid1.Items[i].FindControl("IDchk");
                if (ck1.Checked)
                {
                    //得到ID
                    vote_id = vote_id + ck1.ToolTip.Trim() + ",";
                }
            }
            //是否选择项目
            if (vote_id == null || vote_id == String.Empty || vote_id == ",")
            {
                // A lone comma, from one checked row with a blank ToolTip, is treated as no
                // selection.
                function.showErr("没有主题被选中", Response, Request);
            }
            else
            {
                // Drops the trailing comma, turning 3,7,9, into 3,7,9.
                vote_id = vote_id.Substring(0, vote_id.Length - 1);
                try
                {
                    OleDbTransaction tx = connection.BeginTransaction();
                    OleDbCommand command = connection.CreateCommand();
                    command.Transaction = tx;
                    try
                    {
                        string marks = "";
                        foreach (string one in vote_id.Split(','))
                        {
                            // One ? per id, so three ids give ?,?,? and three parameters in the
                            // same order; all four deletes reuse this list because each has the
                            // same placeholder count.
                            marks += marks.Length == 0 ? "?" : ",?";
                            command.Parameters.AddWithValue("?", one.Trim());
                        }
                        command.CommandText = "DELETE FROM XH_Subject WHERE [ID] in (" + marks + ")";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM XH_Title WHERE [sid] in (" + marks + ")";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM XH_Question WHERE [sid] in (" + marks + ")";
                        command.ExecuteNonQuery();
                        command.CommandText = "DELETE FROM XH_UserInfo WHERE [sid] in (" + marks + ")";
                        command.ExecuteNonQuery();
                        // Commits only after all four tables are cleared; any failure rolls every
                        // delete back and the exception is swallowed.
                        tx.Commit();
                    }
                    catch (Exception)
                    {
                        tx.Rollback();
                    }
                }
                finally { connection.Close(); }
                // Rebinds after the connection is closed so the grid drops the deleted rows.
                BindData("SELECT * FROM XH_Subject WHERE [Subject] LIKE ? ORDER BY [id] DESC", "%" + function.nohtml(k.Text.Trim()) + "%");
            }
        }
        //用主题的名称搜索
        protected void Search_Click(object sender, EventArgs e)
        {
            BindData("SELECT * FROM XH_Subject WHERE [Subject] LIKE ? ORDER BY [id] DESC", "%" + function.nohtml(k.Text.Trim()) + "%");
        }
        #endregion
        #endregion
    }
}
