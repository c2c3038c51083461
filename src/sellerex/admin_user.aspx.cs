/*
 * Lists, searches and deletes rows of XH_UserInfo, the voter details that voting stores when the
 * setting for them is on. On first load the page either deletes one row given by act=del and id,
 * or binds the DataGrid through BindSQL, which picks one of four queries from the k value (matched
 * against the name column) and the sid value. The paging links and the grid's own pager change
 * CurrentPageIndex and then rebind through BindSQL, and DelChoose deletes the ticked rows. After
 * each bind, ShowStatus fills the record, page and current-page labels.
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
    public class admin_user : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.DataGrid table2;
        protected System.Web.UI.WebControls.Button DelChoose;
        protected System.Web.UI.WebControls.Button SearchUser;
        protected System.Web.UI.WebControls.Label records;
        protected System.Web.UI.WebControls.Label pages;
        protected System.Web.UI.WebControls.Label curpage;
        protected System.Web.UI.WebControls.LinkButton first;
        protected System.Web.UI.WebControls.LinkButton prev;
        protected System.Web.UI.WebControls.LinkButton next;
        protected System.Web.UI.WebControls.LinkButton last;
        private OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
            // Only a first, non-postback request runs these branches; on postbacks the grid is
            // bound by the button and paging handlers.
            if (!IsPostBack)
            {
                // A non-empty sid takes priority, so act=del is not acted on when sid is also
                // present.
                if (Request["sid"] != null && Request["sid"].Trim() != "")
                {
                    function.IsNumberOrEmpty(Request["sid"].Trim());

                    BindSQL();
                }
                else
                {
                    //删除用户
                    if (Request["act"] != null && Request["act"] == "del")
                    {
                        // In this branch the row is deleted and BindSQL is not called.
                        if (Request["id"] != null && Request["id"] != "")
                        {
                            function.IsNumberOrEmpty(Request["id"]);

                            OleDbCommand myCmd;
                            try
                            {
                                if (connection.State == ConnectionState.Closed)
                                {
                                    connection.Open();
                                }
                                myCmd = new OleDbCommand("DELETE FROM XH_UserInfo WHERE [id]=?", connection);
                                myCmd.Parameters.AddWithValue("@id", Request["id"].Trim());
                                myCmd.ExecuteNonQuery();
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }
                    else if (Request["k"] != null && Request["k"] != string.Empty)
                    {
                        BindSQL();
                    }
                    else
                    {
                        BindSQL();
                    }
                }
            }
        }

        /// <summary>
        /// values are added in the order of the ? marks in sql. The whole result is loaded into the
        /// DataSet; Fill leaves an already open connection open, so finally closes it.
        /// </summary>
        private void BindData(string sql, params string[] values)
        {
            try
            {
                OleDbDataAdapter conDs = new OleDbDataAdapter(sql, connection);
                foreach (string value in values)
                {
                    conDs.SelectCommand.Parameters.AddWithValue("?", value);
                }
                DataSet myDs = new DataSet();
                conDs.Fill(myDs, "userinfo");
                table2.DataSource = myDs.Tables["userinfo"].DefaultView;
                table2.DataBind();
                // ShowStatus reads PageCount, which DataBind sets, so it must run after the bind.
                ShowStatus(myDs.Tables["userinfo"].Rows.Count);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Returns the subject name for Request["sid"], or an empty string when none matches; with
        /// several matches the last one wins.
        /// </summary>
        public string GetSubject()
        {
            string output = string.Empty;

            function.IsNumberOrEmpty(Request["sid"]);

            try
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }
                OleDbCommand myCmd = connection.CreateCommand();
                myCmd.CommandText = "SELECT [Subject] FROM XH_Subject WHERE [id]=?";
                myCmd.Parameters.AddWithValue("@id", Request["sid"].Trim());
                OleDbDataReader dataReader = myCmd.ExecuteReader();
                
                while (dataReader.Read())
                {
                    output = dataReader.GetString(0);
                }
                dataReader.Close();
            }
            catch (System.InvalidOperationException)
            {

            }
            finally
            {
                connection.Close();
            }

            return output;
        }

        /// <summary>
        /// Attaches the select-all handler to the header and footer check boxes each time those
        /// grid items are created, since handlers on dynamically created items must be attached
        /// again on every request.
        /// </summary>
        protected void table2_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                CheckBox headerChk = (CheckBox)e.Item.FindControl("ChooseAllHeader");
                headerChk.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            }
            if (e.Item.ItemType == ListItemType.Footer)
            {
                CheckBox footerChk = (CheckBox)e.Item.FindControl("ChooseAllFooter");
                footerChk.CheckedChanged += new EventHandler(Chk_CheckedChanged);
            }
            // Only data rows get the hover class swap; header and footer keep their style.
            if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
            {
                e.Item.Attributes.Add("className", "out_TableTitle3");
                e.Item.Attributes.Add("onmouseover", "this.className='over_TableTitle3'");
                e.Item.Attributes.Add("onmouseout", "this.className='out_TableTitle3'");
            }
        }

        /// <summary>
        /// Either the header or the footer box copies its checked state to the chkItem of every row
        /// on the current page.
        /// </summary>
        private void Chk_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            CheckBox headerChk = (CheckBox)sender;
            for (int i = 0; i < table2.Items.Count; i++)
            {
                CheckBox chkItem = (CheckBox)table2.Items[i].FindControl("chkItem");
                chkItem.Checked = headerChk.Checked;
            }
        }

        /// <summary>
        /// Returns the search heading containing the trimmed k, or the all-users heading when k is
        /// empty.
        /// </summary>
        public string GetKValue()
        {
            if (Request["k"] != null && Request["k"].Trim() != string.Empty)
            {
                return "搜索用户(" + Request["k"].Trim() + ")";
            }
            else
            {
                return "所有用户";
            }
        }

        /// <summary>
        /// Four cases from k and sid: both set, only sid, only k, neither. Example: k=li and sid=3
        /// runs the first query with "%li%" and "3". A k of only spaces together with a sid still
        /// takes the first branch, where "%%" matches every name.
        /// </summary>
        private void BindSQL()
        {
            if (Request["k"] != null && Request["k"] != string.Empty && Request["sid"] != null && Request["sid"] != string.Empty)
            {
                BindData("SELECT * FROM XH_UserInfo WHERE [name] LIKE ? and [sid]=?", "%" + Request["k"].Trim() + "%", Request["sid"].Trim());
            }
            else if ((Request["k"] == null || Request["k"].Trim() == string.Empty) && Request["sid"] != null && Request["sid"] != string.Empty)
            {
                BindData("SELECT * FROM XH_UserInfo WHERE [sid]=?", Request["sid"].Trim());
            }
            else if (Request["k"] != null && Request["k"].Trim() != string.Empty && (Request["sid"] == null || Request["sid"].Trim() == string.Empty))
            {
                BindData("SELECT * FROM XH_UserInfo WHERE [name] LIKE ?", "%" + Request["k"].Trim() + "%");
            }
            else
            {
                BindData("SELECT * FROM XH_UserInfo");
            }
        }

        protected void SearchUser_Click(object sender, EventArgs e)
        {
            BindSQL();
        }

        /// <summary>
        /// The ToolTip of each ticked chkItem is used as a row id; the ids are joined with commas,
        /// e.g. ids 4 and 9 give "4,9" for the IN list.
        /// </summary>
        protected void DelChoose_Click(object sender, EventArgs e)
        {
            string userId = string.Empty;
            for (int i = 0; i < table2.Items.Count; i++)
            {
                CheckBox chkItem = (CheckBox)table2.Items[i].FindControl("chkItem");
                if (chkItem.Checked == true)
                {
                    userId = userId + chkItem.ToolTip + ",";
                }
            }

            // Nothing ticked leaves userId empty, and that case goes to function.showErr.
            if (userId.Trim() == string.Empty || userId == ",")
            {
                function.showErr("未选择任何用户", Response, Request);
            }

            // Drops the trailing comma.
            userId = userId.Substring(0, userId.Length - 1);

            OleDbCommand myCmd;

            try
            {
                if (connection.State == ConnectionState.Closed)
                {
                    connection.Open();
                }

                myCmd = new OleDbCommand("DELETE FROM XH_UserInfo WHERE [ID] IN(" + userId + ")", connection);
                myCmd.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// records shows the total number of rows returned by the query, not the number on the
        /// current page.
        /// </summary>
        private void ShowStatus(int counts)
        {
            records.Text = counts.ToString();
            pages.Text = table2.PageCount.ToString();
            curpage.Text = (table2.CurrentPageIndex + 1).ToString();
        }

        /// <summary>
        /// Returns "?sid=3" for sid=3, and an empty string when no sid is given.
        /// </summary>
        public string FormAction()
        {
            if (Request["sid"] != null && Request["sid"] != string.Empty)
            {
                return "?sid=" + Request["sid"].Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Shared handler for all four paging links, told apart by CommandArgument. PREV stops at
        /// page 0, NEXT stops on the last page and LAST jumps to PageCount - 1. Example: with 3
        /// pages on index 2, NEXT leaves the index at 2.
        /// </summary>
        protected void first_Click(object sender, System.EventArgs e)
        {
            LinkButton b = (LinkButton)sender;
            string cmdArg = b.CommandArgument;
            switch (cmdArg)
            {
                //首页
                case "FIRST":
                    table2.CurrentPageIndex = 0;
                    break;
                //上一页
                case "PREV":
                    if (table2.CurrentPageIndex > 0)
                        table2.CurrentPageIndex -= 1;
                    break;
                //下一页
                case "NEXT":
                    if (table2.CurrentPageIndex + 1 != table2.PageCount)
                    {
                        table2.CurrentPageIndex += 1;
                    }
                    break;
                //尾页
                case "LAST":
                    table2.CurrentPageIndex = table2.PageCount - 1;
                    break;
                default:
                    break;
            }
            // Rebinding after the index change is what makes the grid show the new page.
            BindSQL();
        }

        /// <summary>
        /// Handles the grid's own pager, using the page index it supplies.
        /// </summary>
        protected void table2_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            table2.CurrentPageIndex = e.NewPageIndex;
            BindSQL();
        }

    }
}
