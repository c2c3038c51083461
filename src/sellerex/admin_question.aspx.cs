/*
 * Serves the admin page that lists, searches, pages and deletes the answer rows stored in
 * xh_question, while keeping the vote totals in xh_title consistent. Page_Load first ends the
 * response for anyone without an admin session. On the first request it then handles an optional
 * single delete from the query string and binds the grid. The paging handlers rebind using the
 * same four-way choice of query, built from the tid and k request values. Both delete paths
 * subtract each removed answer's ps count from its title's vcount. GetSubject and GetTitle are
 * public lookups that turn an answer id into its subject name or a link to its title.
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
using sellerex;

namespace sellerex
{
    public class admin_question : System.Web.UI.Page
    {
        protected HtmlForm xhh;
        protected DataGrid table2;
        protected Button del;
        protected Button search;
        protected Label recordlbl;
        protected Label pageslbl;
        protected Label pagelbl;
        protected LinkButton first;
        protected LinkButton prev;
        protected LinkButton next;
        protected LinkButton last;

        /// <summary>
        /// Page-level connection used only by BindData, which closes it in its finally block. Every
        /// other database step creates its own connection from conn so it can be closed on its own.
        /// </summary>
        OleDbConnection connection = new conn().CreateConnection();   
        
        protected void Page_Load(object sender, EventArgs e)
        {
            //先检查是否是非法操作
            function.check();

            // A non-empty tid must be all digits. IsNumberOrEmpty writes an error page and ends
            // the response otherwise, and tid is concatenated straight into the query text below.
            if (!string.IsNullOrEmpty(Request["tid"]))
            {
                function.IsNumberOrEmpty(Request["tid"]);
            }

            // The delete and the initial bind run only on the first request. On postbacks,
            // rebinding is left to the paging and button handlers.
            if (!IsPostBack)
            {
                // A request carrying act=del and a numeric id deletes one answer. The listing
                // below still runs afterwards, so the page shows the rows that remain.
                if (!string.IsNullOrEmpty(Request["act"]) && Request["act"] == "del")   //删除
                {
                    if (!string.IsNullOrEmpty(Request["id"]))
                    {
                        function.IsNumberOrEmpty(Request["id"]);

                        OleDbConnection oleConn = new conn().CreateConnection();
                        try
                        {
                            //获取该选项的票数
                            OleDbCommand cmd = new OleDbCommand("select * from xh_question where id=" + Request["id"], oleConn);
                            // Reads the answer's vote count ps and its owning title id tid before
                            // the row is deleted, because they cannot be read afterwards. If no
                            // row matches, ps stays 0, so the later update subtracts nothing.
                            OleDbDataReader dr = cmd.ExecuteReader();

                            int ps = 0;
                            string tid = "";
                            if (dr.Read())
                            {
                                ps = Convert.ToInt32(dr["ps"]);
                                tid = dr["tid"].ToString();
                            }
                            dr.Close();

                            cmd.CommandText = "delete from xh_question where id=" + Request["id"];
                            cmd.ExecuteNonQuery();

                            //减去当前票数
                            cmd.CommandText = "update xh_title set vcount=vcount - " + ps.ToString() + " where id=?";
                            cmd.Parameters.AddWithValue("?", tid);
                            cmd.ExecuteNonQuery();

                        }
                        finally
                        {
                            // Closing in finally releases the connection even when one of the
                            // three commands throws.
                            oleConn.Close();
                        }
                    }
                }

                // The query has four filter cases: both tid and k, tid only, k only, or neither. k
                // always goes in as a LIKE parameter wrapped in %, so it matches anywhere in the
                // answer text, and results come newest first by id. Only the combined case trims
                // k. For example, k " red " becomes "%red%" here but "% red %" in the k-only case.
                if (!string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
                {
                    BindData("select * from xh_question where tid=" + Request["tid"] + " and question like ? order by id desc", "%" + Request["k"].Trim() + "%");
                }
                else if(!string.IsNullOrEmpty(Request["tid"]) && string.IsNullOrEmpty(Request["k"]))
                {
                    BindData("select * from xh_question where tid=" + Request["tid"] + " order by id desc");
                }
                else if(string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
                {
                    BindData("select * from xh_question where question like ? order by id desc", "%" + Request["k"] + "%");
                }
                else
                {
                    BindData("select * from xh_question order by id desc");
                }
            }
        }
      
        /// <summary>
        /// Fills a DataSet from sql with the values bound to its ? markers, binds the grid to it,
        /// then refreshes the status labels. The whole result set is loaded on each call. Any page
        /// index must be set on the grid before the call, because DataBind uses it to choose the
        /// rows shown.
        /// </summary>
        private void BindData(string sql, params object[] values)
        {
            try
            {
                OleDbDataAdapter adapter = new OleDbDataAdapter(sql, connection);
                foreach (object value in values)
                {
                    // Every value is added under the same name "?". OleDb binds positionally, so
                    // the order of values must match the order of ? markers in sql.
                    adapter.SelectCommand.Parameters.AddWithValue("?", value);
                }
                DataSet ds = new DataSet();
                adapter.Fill(ds, "binddata");

                // ds holds only the "binddata" table, so Tables[0] is that result.
                table2.DataSource = ds.Tables[0].DefaultView;
                table2.DataBind();

                // Called after DataBind so that PageCount reflects the newly bound rows.
                ShowStatus(ds.Tables[0].Rows.Count);
            }
            finally
            {
                // Closes the shared page connection after every bind, including a failed Fill.
                connection.Close();
            }
        }

        /// <summary>
        /// Shows the total rows, the page count and the 1-based current page. For example, 23 rows
        /// with a page size of 10 give PageCount 3, and CurrentPageIndex 0 displays as 1.
        /// </summary>
        private void ShowStatus(int rows)
        {
            recordlbl.Text = rows.ToString();
            pageslbl.Text = table2.PageCount.ToString();
            pagelbl.Text = (table2.CurrentPageIndex + 1).ToString();
        }

        /// <summary>
        /// Finds the subject name in two lookups: first the answer's sid from xh_question, then its
        /// subject text from xh_subject. A null or empty id returns an empty string without
        /// touching the database.
        /// </summary>
        public string GetSubject(string id)
        {
            string Subject = "";
            if (!string.IsNullOrEmpty(id))
            {
                OleDbConnection oleConn = new conn().CreateConnection();
                try
                {
                    OleDbCommand cmd = new OleDbCommand("select * from xh_question where id=" + id.Trim(), oleConn);
                    OleDbDataReader dr = cmd.ExecuteReader();

                    //获取subject的ID
                    string sid = "";
                    if (dr.Read())
                    {
                        sid = dr["sid"].ToString();
                    }
                    dr.Close();

                    //根据ID查找对应的主题名称
                    cmd.CommandText = "select subject from xh_subject where id=" + sid;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        Subject = dr["subject"].ToString();
                    }
                    dr.Close();
                    cmd.Dispose();
                }
                finally
                {
                    oleConn.Close();
                }
            }

            return Subject;
        }

        /// <summary>
        /// Uses the same two-step lookup as GetSubject, but goes through tid into xh_title. It
        /// returns an anchor that reopens this page filtered by that title. For example, title id 7
        /// named Color gives &lt;a href='admin_question.aspx?tid=7'&gt;Color&lt;/a&gt;.
        /// </summary>
        public string GetTitle(string id)
        {
            string Title = "";
            if (!string.IsNullOrEmpty(id))
            {
                OleDbConnection oleConn = new conn().CreateConnection();
                try
                {
                    OleDbCommand cmd = new OleDbCommand("select * from xh_question where id=" + id.Trim(), oleConn);
                    OleDbDataReader dr = cmd.ExecuteReader();

                    //获取title的ID
                    string tid = "";
                    if (dr.Read())
                    {
                        tid = dr["tid"].ToString();
                    }
                    dr.Close();

                    //根据ID查找对应的标题名称
                    cmd.CommandText = "select id,title from xh_title where id=" + tid;
                    dr = cmd.ExecuteReader();
                    if (dr.Read())
                    {
                        Title = "<a href='admin_question.aspx?tid=" + dr["id"].ToString() + "'>" + dr["title"].ToString() + "</a>";
                    }
                    dr.Close();
                    cmd.Dispose();
                }
                finally
                {
                    oleConn.Close();
                }
            }

            return Title;
        }

        /// <summary>
        /// Runs as each grid row is created. Each time it runs, the header and footer select-all
        /// boxes get CheckedChanged reattached, because dynamically attached handlers must be
        /// attached on every request to fire. Data rows get the hover class swap.
        /// </summary>
        protected void table2_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            //如果是绑定列表，则加入鼠标效果
            if (e.Item.ItemType == ListItemType.Header)
            {
                //绑定全选的checkbox
                CheckBox chkAll = (CheckBox)e.Item.FindControl("headerchk");
                chkAll.CheckedChanged += new EventHandler(this.checkbox_CheckedChanged);
            }
            else if (e.Item.ItemType == ListItemType.Footer)
            {
                //绑定全选的checkbox
                CheckBox chkAll = (CheckBox)e.Item.FindControl("footerchk");
                chkAll.CheckedChanged += new EventHandler(this.checkbox_CheckedChanged);
            }
            else if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //鼠标经过时，行背景色变
                DataGridItem Item = e.Item;
                Item.Attributes.Add("Id", "tabletitle2");
                Item.Attributes.Add("className", "out_TableTitle3");
                Item.Attributes.Add("onmouseover", "this.className='over_TableTitle3'");
                Item.Attributes.Add("onmouseout", "this.className='out_TableTitle3'");
            }
        }

        /// <summary>
        /// Copies the state of whichever select-all box changed (header or footer) to each row's
        /// choosechk box. table2.Items holds only the rows on the displayed page, so other pages
        /// are unaffected.
        /// </summary>
        private void checkbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            foreach (DataGridItem di in table2.Items)
            {
                CheckBox chk = (CheckBox)di.FindControl("choosechk");
                chk.Checked = cb.Checked;
            }
        }

        /// <summary>
        /// Gathers the ids of checked rows from each choosechk ToolTip into a comma list. For
        /// example, rows 4 and 9 give "4,9,", then "4,9" once the last comma is cut. It then
        /// subtracts each answer's ps from its title's vcount, deletes the rows and ends with a
        /// success page.
        /// </summary>
        protected void del_Click(object sender, EventArgs e)
        {
            string ids = "";
            foreach (DataGridItem di in table2.Items)
            {
                CheckBox chk = (CheckBox)di.FindControl("choosechk");
                if (chk.Checked == true)
                {
                    ids = ids + chk.ToolTip.Trim() + ",";
                }
            }

            //判断是否有选择要删除的项目
            if (string.IsNullOrEmpty(ids))
            {
                // showErr ends the response, so when nothing is checked execution stops here and
                // the Substring below never receives an empty string.
                sellerex.function.showErr("没有选中要删除的答案", Response, Request);
            }

            //去掉最后的逗号
            ids = ids.Substring(0, ids.Length - 1);

            OleDbConnection oleConn = new conn().CreateConnection();
            try
            {
                //减去所选答案的票数
                OleDbCommand cmd = new OleDbCommand("select * from xh_question where id in (" + ids.Trim() + ")", oleConn);
                OleDbDataReader dr = cmd.ExecuteReader();
                // One update command is reused for every answer read. Its two ? markers take that
                // row's ps and then its tid, in that order.
                OleDbCommand update = new OleDbCommand("update xh_title set vcount=vcount - ? where id=?", oleConn);
                while (dr.Read())
                {
                    // Clearing the parameters first stops each row's values from piling up after
                    // the previous row's.
                    update.Parameters.Clear();
                    update.Parameters.AddWithValue("?", dr["ps"]);
                    update.Parameters.AddWithValue("?", dr["tid"]);
                    update.ExecuteNonQuery();
                }
                dr.Close();

                // Rows are deleted only after all of their vote counts have been subtracted, while
                // ps and tid could still be read.
                cmd.CommandText = "delete from xh_question where id in (" + ids.Trim() + ")";
                cmd.ExecuteNonQuery();
            }
            finally
            {
                oleConn.Close();
            }

            // successMsg writes a full page and ends the response, so the grid is not rendered
            // again after a bulk delete.
            sellerex.function.successMsg("记录已成功删除");
        }

        protected void search_Click(object sender, EventArgs e)
        {
            // Moves the filter into the query string as a GET, so Page_Load runs the search on the
            // next request and paging keeps the same filter. Request looks tid and k up across the
            // query string and the posted form.
            Response.Redirect("admin_question.aspx?tid=" + Request["tid"] + "&k=" + Request["k"]);
        }

        protected void first_Click(object sender, EventArgs e)
        {
            // One handler serves the first, prev, next and last buttons, which are told apart by
            // CommandArgument. PREV and NEXT clamp to 0 and PageCount - 1; for example, NEXT on
            // the last of 3 pages leaves the index at 2.
            LinkButton lb = (LinkButton)sender;
            string cmd = lb.CommandArgument;
            switch (cmd)
            {
                case "FIRST":
                    table2.CurrentPageIndex = 0;
                    break;
                case "PREV":
                    if (table2.CurrentPageIndex > 0)
                        table2.CurrentPageIndex -= 1;
                    break;
                case "NEXT":
                    if (table2.CurrentPageIndex < table2.PageCount - 1)
                        table2.CurrentPageIndex += 1;
                    break;
                case "LAST":
                    table2.CurrentPageIndex = table2.PageCount - 1;
                    break;
            }

            // Rebinds with the same four filter cases as Page_Load, so the new page index applies
            // to the same result set.
            if (!string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where tid=" + Request["tid"] + " and question like ? order by id desc", "%" + Request["k"].Trim() + "%");
            }
            else if (!string.IsNullOrEmpty(Request["tid"]) && string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where tid=" + Request["tid"] + " order by id desc");
            }
            else if (string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where question like ? order by id desc", "%" + Request["k"] + "%");
            }
            else
            {
                BindData("select * from xh_question order by id desc");
            }
        }

        //按题目查看 连接到第几页的
        protected void table2_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // NewPageIndex comes from the grid's own pager. The rebind below repeats the filter
            // cases so the page counts stay consistent.
            table2.CurrentPageIndex = e.NewPageIndex;

            if (!string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where tid=" + Request["tid"] + " and question like ? order by id desc", "%" + Request["k"].Trim() + "%");
            }
            else if (!string.IsNullOrEmpty(Request["tid"]) && string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where tid=" + Request["tid"] + " order by id desc");
            }
            else if (string.IsNullOrEmpty(Request["tid"]) && !string.IsNullOrEmpty(Request["k"]))
            {
                BindData("select * from xh_question where question like ? order by id desc", "%" + Request["k"] + "%");
            }
            else
            {
                BindData("select * from xh_question order by id desc");
            }
            
        }
    }
}
