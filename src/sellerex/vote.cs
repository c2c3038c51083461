/*
 * Base voting page that reads one subject plus its questions (XH_Title) and answers (XH_Question)
 * for the sid request value into fields that subclasses render. LoadSubject must run before
 * AnswersOf, which filters the loaded answers table in memory by question id.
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
    /// <summary>
    /// vote 的摘要说明
    /// </summary>
    public class vote : Page
    {
        protected OleDbConnection connection = new conn().CreateConnection();
        protected string subject = "";
        protected DateTime qx;
        protected DataTable titles;
        protected DataTable answers;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        //读取投票主题和它的问题、答案，主题不存在时报错
        protected void LoadSubject()
        {
            // sid must be all digits, or the request ends here with an error page. It is still
            // passed as a parameter below.
            function.IsNumberOrEmpty(Request["sid"]);
            try
            {
                OleDbCommand myCmd = new OleDbCommand("SELECT [subject],[qx] FROM XH_Subject WHERE [id]=?", connection);
                myCmd.Parameters.AddWithValue("@sid", Request["sid"]);
                OleDbDataReader dataReader = myCmd.ExecuteReader();
                // showErr does not return, so GetString below is never reached without a subject
                // row. The reader is closed before the call because the code after it will not
                // run.
                if (!dataReader.Read())
                {
                    dataReader.Close();
                    function.showErr("该投票主题不存在", Response, Request);
                }
                subject = dataReader.GetString(0);
                qx = dataReader.GetDateTime(1);
                dataReader.Close();

                DataSet ds = new DataSet();
                OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM XH_Title WHERE [sid]=? ORDER BY [id]", connection);
                adapter.SelectCommand.Parameters.AddWithValue("@sid", Request["sid"]);
                // Questions and answers for the whole subject come from two queries, both ordered
                // by id, so AnswersOf needs no further database access.
                adapter.Fill(ds, "titles");
                adapter = new OleDbDataAdapter("SELECT * FROM XH_Question WHERE [sid]=? ORDER BY [id]", connection);
                adapter.SelectCommand.Parameters.AddWithValue("@sid", Request["sid"]);
                adapter.Fill(ds, "answers");
                titles = ds.Tables["titles"];
                answers = ds.Tables["answers"];
            }
            finally
            {
                connection.Close();
            }
        }

        //一个问题的答案
        protected DataRow[] AnswersOf(DataRow title)
        {
            // Select with no filter returns every loaded answer. Ids are compared as text, so an
            // answer belongs to a question when its tid's string form equals the question's id.
            return Array.FindAll(answers.Select(), answer => answer["tid"].ToString() == title["id"].ToString());
        }

        /// <summary>
        /// Even i gives the first colour, odd multiples of 3 the second, and everything else the
        /// third. For example, 0, 4 and 6 give #99CC00; 3 and 9 give #FF00FF; 1 and 5 give #CC99FF.
        /// </summary>
        public string ShowColor(int i)
        {
            if (0 == i % 2)
            {
                return "#99CC00";
            }
            else if (0 == i % 3)
            {
                return "#FF00FF";
            }

            return "#CC99FF";
        }
    }
}
