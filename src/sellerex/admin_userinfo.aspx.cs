/*
 * Shows one user's stored personal details to an admin as a two-column grid of labels and values.
 * Page_Load checks the admin session and requires the id parameter to be all digits. BindData then
 * reshapes the selected record into seven rows.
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
    public class admin_userinfo : System.Web.UI.Page
    {
        protected DataGrid table1;

        OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            //先检查是否是非法操作
            function.check();

            // Without an id, nothing is bound and the grid shows no data.
            if (!(Request["id"] == null || "" == Request["id"]))
            {
                function.IsNumberOrEmpty(Request["id"]);
                BindData("SELECT [name],[sex],[IdCard],[Tel],[Address],[Email],[Content] FROM XH_UserInfo WHERE [id]=" + Request["id"].Trim());
            }
        }
        
        /// <summary>
        /// 格式调整为每两列显示个人数据
        /// </summary>
        /// <param name="sql"></param>
        private void BindData(string sql)
        {
            try
            {
                OleDbCommand command = new OleDbCommand(sql, connection);
                OleDbDataReader reader = command.ExecuteReader();

                DataTable tbl_userinfo = new DataTable();
                tbl_userinfo.Columns.Add("FirstColumn", System.Type.GetType("System.String"));
                tbl_userinfo.Columns.Add("SecondColumn", System.Type.GetType("System.String"));
                // Each matching record yields seven label/value rows, in the column order of the
                // SELECT. That field order must stay in step with the GetString indexes, and a
                // null field would make GetString throw.
                while (reader.Read())
                {
                    tbl_userinfo.Rows.Add("姓名:", reader.GetString(0));
                    tbl_userinfo.Rows.Add("性别:", reader.GetString(1));
                    tbl_userinfo.Rows.Add("身份证号码:", reader.GetString(2));
                    tbl_userinfo.Rows.Add("电话:", reader.GetString(3));
                    tbl_userinfo.Rows.Add("地址:", reader.GetString(4));
                    tbl_userinfo.Rows.Add("邮箱:", reader.GetString(5));
                    tbl_userinfo.Rows.Add("备注:", reader.GetString(6));
                }
                table1.DataSource = tbl_userinfo;
                table1.DataBind();
            }
            finally
            {
                // The shared connection is closed even when the read fails.
                connection.Close();
            }
        }
    }
}
