/*
 * Edits one answer option, a row of xh_question. GetQuestion and GetPs return the stored question
 * text and ps value for an id so the form can be filled. submit_Click reads the sid of the title
 * chosen in ttid, updates the option with that tid and sid, then recomputes that title's vcount as
 * the sum of the ps values of its options. Page_Load first calls function.check and passes the id
 * and tid query values to function.IsNumberOrEmpty.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class admin_question_modify : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form3;
        protected System.Web.UI.WebControls.Button submit;
        private OleDbConnection connection = new conn().CreateConnection();

        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
            function.IsNumberOrEmpty(Request["id"]);
            function.IsNumberOrEmpty(Request["tid"]);
        }

        public string GetQuestion(string id)
        {
            string w = "";
            OleDbCommand oleDbCommand;
            OleDbDataReader dataReader;

            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    // The field's connection is already open from CreateConnection, and Open on an
                    // open OleDbConnection throws, so it is closed first.
                    connection.Close();
                    connection.Open();
                    oleDbCommand = new OleDbCommand("select * from xh_question where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", id.Trim());
                    dataReader = oleDbCommand.ExecuteReader();
                    // If several rows match, the last one wins; when no row matches, the empty
                    // string is returned.
                    while (dataReader.Read())
                    {
                        w = dataReader["question"].ToString();
                    }
                    dataReader.Close();
                    oleDbCommand.Dispose();
                }
                finally
                {
                    connection.Close();
                }
            }

            return w;
        }

        /// <summary>
        /// Same lookup as GetQuestion but returns the ps column; a null or empty id returns ""
        /// without touching the database.
        /// </summary>
        public string GetPs(string id)
        {
            string w = "";
            OleDbCommand oleDbCommand;
            OleDbDataReader dataReader;

            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    connection.Close();
                    connection.Open();
                    oleDbCommand = new OleDbCommand("select * from xh_question where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", id.Trim());
                    dataReader = oleDbCommand.ExecuteReader();
                    while (dataReader.Read())
                    {
                        w = dataReader["ps"].ToString();
                    }
                    dataReader.Close();
                    oleDbCommand.Dispose();
                }
                finally
                {
                    connection.Close();
                }
            }

            return w;
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            try
            {
                string sid = "";
                connection.Close();
                connection.Open();

                // The option's sid is copied from its parent title, so the option follows the
                // subject of the title chosen in ttid; if ttid matches no title, sid stays empty.
                OleDbCommand myCmd = new OleDbCommand("select * from xh_title where id=?", connection);
                myCmd.Parameters.AddWithValue("@id", Request["ttid"].Trim());
                OleDbDataReader dr = myCmd.ExecuteReader();
                while (dr.Read())
                {
                    sid = dr["sid"].ToString();
                }
                dr.Close();
                // The same command is reused by changing CommandText and clearing parameters; the
                // values must be added in the order of the ? marks, with id last for the WHERE.
                myCmd.CommandText = "update xh_question set question=?,tid=?,sid=?,ps=? where id=?";
                myCmd.Parameters.Clear();
                myCmd.Parameters.AddWithValue("@question", Request["question"].Trim());
                myCmd.Parameters.AddWithValue("@tid", Request["ttid"].Trim());
                myCmd.Parameters.AddWithValue("@sid", sid.Trim());
                myCmd.Parameters.AddWithValue("@ps", Request["ps"].Trim());
                myCmd.Parameters.AddWithValue("@id", Request["id"]);
                myCmd.ExecuteNonQuery();

                // Only the title named in ttid is recounted. Example: options with ps 3, 5 and 2
                // give a vcount of 10.
                myCmd.CommandText = "select sum(ps) as ps from xh_question where tid=?";
                myCmd.Parameters.Clear();
                myCmd.Parameters.AddWithValue("@tid", Request["ttid"]);
                // With no options under the title, SUM yields DBNull, whose ToString is an empty
                // string.
                string ps = myCmd.ExecuteScalar().ToString();

                myCmd.CommandText = "update xh_title set vcount=? where id=?";
                myCmd.Parameters.Clear();
                myCmd.Parameters.AddWithValue("@vcount", ps);
                myCmd.Parameters.AddWithValue("@id", Request["ttid"]);
                myCmd.ExecuteNonQuery();

                myCmd.Dispose();
            }
            finally
            {
                connection.Close();
            }
            // Placed after the finally block, so the message appears only when every statement ran
            // without throwing.
            function.successMsg("修改信息成功");
        }
    }
}
