/*
 * Records a vote for the subject named by sid. Page_Load uses LoadSubject, qx, titles and
 * AnswersOf from the vote base class. It rejects an expired subject and an empty selection and,
 * when IP restriction is on, a repeat vote inside the waiting period. Then, in one transaction, it
 * adds one to ps for each chosen answer, recomputes vcount for every title, logs the IP and, when
 * configured, stores the voter's form details in XH_UserInfo.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class svote : vote
    {
        protected new void Page_Load(object sender, System.EventArgs e)
        {
            config cfg = new config();
            LoadSubject();
            // A deadline equal to or before the current time counts as expired.
            if (qx <= DateTime.Now)
            {
                function.showErr("该投票已经到期", Response, Request);
            }

            //每个问题所选的答案，只认本问题的答案
            string chosen = "";
            // Each title's form value is keyed by its id and may hold several comma-separated
            // answer ids. Only ids that belong to that title's own answers are kept, so an id
            // posted under another title is ignored. Example: title 7 posting "12,30" where only
            // answer 12 belongs to title 7 adds just "12,".
            foreach (DataRow title in titles.Rows)
            {
                string values = Request.Form[title["id"].ToString()] ?? "";
                foreach (DataRow answer in AnswersOf(title))
                {
                    if (Array.IndexOf(values.Split(','), answer["id"].ToString()) >= 0)
                    {
                        chosen += answer["id"] + ",";
                    }
                }
            }
            if (chosen == "")
            {
                function.showErr("请选择投票选项", Response, Request);
            }

            try
            {
                connection.Open();
                OleDbCommand myCmd = connection.CreateCommand();
                // Counts votes for this sid from the same address within the last getRefuseTime
                // hours; with 24, a vote 23 hours ago blocks and one 25 hours ago does not.
                if (cfg.getRestrictIP())
                {
                    myCmd.CommandText = "SELECT COUNT(*) FROM XH_IP WHERE [sid]=? AND [ip]=? AND [vtime]>?";
                    myCmd.Parameters.AddWithValue("@sid", Request["sid"]);
                    myCmd.Parameters.AddWithValue("@ip", Request.UserHostAddress);
                    myCmd.Parameters.AddWithValue("@vtime", DateTime.Now.AddHours(-cfg.getRefuseTime()));
                    if (Convert.ToInt32(myCmd.ExecuteScalar()) > 0)
                    {
                        function.showErr("您已经投过票了，" + cfg.getRefuseTime() + "小时内不能再投", Response, Request);
                    }
                }

                // Everything up to Commit runs in one transaction; if any statement throws, Commit
                // is skipped and the uncommitted work is rolled back when finally closes the
                // connection.
                OleDbTransaction tx = connection.BeginTransaction();
                myCmd.Transaction = tx;
                // TrimEnd drops the last comma so Split yields only real ids.
                foreach (string id in chosen.TrimEnd(',').Split(','))
                {
                    myCmd.CommandText = "UPDATE XH_Question SET [ps]=[ps]+1 WHERE [id]=?";
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@id", id);
                    myCmd.ExecuteNonQuery();
                }
                // Every title of the subject is recounted, not only those voted on; an empty SUM
                // for a title with no answers is stored as 0.
                foreach (DataRow title in titles.Rows)
                {
                    myCmd.CommandText = "SELECT SUM(ps) FROM XH_Question WHERE [tid]=?";
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@tid", title["id"]);
                    string num = myCmd.ExecuteScalar().ToString();
                    myCmd.CommandText = "UPDATE XH_Title SET [vcount]=? WHERE [id]=?";
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@vcount", num == "" ? "0" : num);
                    myCmd.Parameters.AddWithValue("@id", title["id"]);
                    myCmd.ExecuteNonQuery();
                }
                // The IP row is written even when IP restriction is off, so turning it on later
                // also counts earlier votes.
                myCmd.CommandText = "INSERT INTO XH_IP([sid],[ip],[vtime]) VALUES(?,?,?)";
                myCmd.Parameters.Clear();
                myCmd.Parameters.AddWithValue("@sid", Request["sid"]);
                myCmd.Parameters.AddWithValue("@ip", Request.UserHostAddress);
                myCmd.Parameters.AddWithValue("@vtime", DateTime.Now);
                myCmd.ExecuteNonQuery();
                if (cfg.getUserInfo())
                {
                    myCmd.CommandText = "INSERT INTO XH_UserInfo([sid],[name],[sex],[IdCard],[Tel],[Address],[Email],[Content]) VALUES(?,?,?,?,?,?,?,?)";
                    myCmd.Parameters.Clear();
                    myCmd.Parameters.AddWithValue("@sid", Request["sid"]);
                    // Values are added in the column order of the INSERT; each one passes through
                    // function.nohtml, and a missing field becomes an empty string.
                    foreach (string field in new string[] { "name", "sex", "IdCard", "Tel", "Address", "Email", "Content" })
                    {
                        myCmd.Parameters.AddWithValue("@" + field, function.nohtml(Request.Form[field] ?? ""));
                    }
                    myCmd.ExecuteNonQuery();
                }
                tx.Commit();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
