/*
 * Edits an existing poll question in xh_title. Each helper reloads the row and returns one field
 * for the form: title returns the text, ms and ListType return " selected" when the stored value
 * equals the option being rendered, and ListRows writes the option list 1 to 20 straight into the
 * response. submit_Click requires all six form fields, refuses a title already used by another
 * row, then updates the row.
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
    public class admin_title_modify : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button submit;
        private OleDbConnection connection = new conn().CreateConnection();  
  
        protected void Page_Load(object sender, EventArgs e)
        {
            function.check();
        }

        /// <summary>
        /// The id argument only decides whether to query; the query binds Request["id"], so the row
        /// read always comes from the query string.
        /// </summary>
        public string title(string id)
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
                    oleDbCommand = new OleDbCommand("select * from xh_title where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", Request["id"]);
                    dataReader = oleDbCommand.ExecuteReader();
                    while(dataReader.Read())
                    {		
                        // Last matching row wins; no match returns an empty string.
                        w = dataReader["title"].ToString();
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
                 
            return w;
        }

        /// <summary>
        /// value is the option being rendered; the result starts with a space so it can follow
        /// other attributes directly. With an empty id, w stays empty and only an option value of
        /// "" or whitespace is marked.
        /// </summary>
        public string ms(string id, string value)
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
            
                    oleDbCommand= new OleDbCommand("select * from xh_title where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", Request["id"]);
                    dataReader=oleDbCommand.ExecuteReader();
                    while(dataReader.Read())
                    {		
                        w = dataReader["ms"].ToString().Trim();
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            
            if (w == value.Trim()) 
            {
                return " selected";
            }
            else
            {
                return "";				
            }
        }

        /// <summary>
        /// Same pattern as ms, for the listtype column.
        /// </summary>
        public string ListType(string id, string value)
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
                    oleDbCommand = new OleDbCommand("select * from xh_title where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", Request["id"]);
                    dataReader = oleDbCommand.ExecuteReader();
                    while (dataReader.Read())
                    {		
                        w = dataReader["listtype"].ToString().Trim();
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            
            if (w == value.Trim())
            {
                return " selected";
            }
            else
            {
                return "";
            }	 		 	
            
        }

        /// <summary>
        /// Unlike the other helpers, binds the id argument itself and writes to the response
        /// instead of returning a string.
        /// </summary>
        public void ListRows(string id)
        {            		
    		string w="";
			OleDbCommand oleDbCommand;
			OleDbDataReader dataReader;
			
			if(!string.IsNullOrEmpty(id))
			{
                try
                {
                    connection.Close();
                    connection.Open();

                    oleDbCommand = new OleDbCommand("select * from xh_title where id=?", connection);
                    oleDbCommand.Parameters.AddWithValue("@id", id);
                    dataReader = oleDbCommand.ExecuteReader();
                    while (dataReader.Read())
                    {
                        w = dataReader["listrows"].ToString();
                    }
                }
                finally
                {
                    connection.Close();
                }
			}
			
			// Only 1 to 20 are offered; a stored listrows outside that range, or none, leaves no
			// option selected. Example: stored 5 renders <option value='5' selected>5</option>.
			for(int i=1;i<=20;i++)
			{
				//i为列表行数
				if(w==i.ToString().Trim())
				{				
					Response.Write("<option value='" + i.ToString().Trim() + "' selected>" + i.ToString().Trim() + "</option>");
				}
				else
				{
					Response.Write("<option value='" + i.ToString().Trim() + "'>" + i.ToString().Trim() + "</option>");
				}
			}
         }

        protected void submit_Click(object sender, EventArgs e)
        {
            // If any of the six fields is missing or empty, nothing is changed and no message is
            // shown.
            if (!string.IsNullOrEmpty(Request["sid"]) && !string.IsNullOrEmpty(Request["title"]) && !string.IsNullOrEmpty(Request["ms"]) && !string.IsNullOrEmpty(Request["listType"]) && !string.IsNullOrEmpty(Request["listRows"]) && !string.IsNullOrEmpty(Request["id"]))
            {
                try
                {
                    connection.Close();
                    connection.Open();
                    // Exact-match duplicate test that skips the row being edited, so saving a
                    // question with its own unchanged title is allowed.
                    OleDbCommand myCmd = new OleDbCommand("select * from xh_title where title=? and id<>?", connection);
                    myCmd.Parameters.AddWithValue("@title", Request["title"].Trim());
                    myCmd.Parameters.AddWithValue("@id", Request["id"].Trim());
                    OleDbDataReader dataReader = myCmd.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Close();
                        function.showErr("已经存在此投票问题", Response, Request);
                    }
                    dataReader.Close();

                    // Bound by position: sid, title, ms, listType, listRows, then id for the
                    // WHERE.
                    myCmd = new OleDbCommand("update xh_title set sid=?,title=?,ms=?,listType=?,listRows=? where id=?", connection);
                    myCmd.Parameters.AddWithValue("@sid", Request["sid"].Trim());
                    myCmd.Parameters.AddWithValue("@title", Request["title"].Trim());
                    myCmd.Parameters.AddWithValue("@ms", Request["ms"].Trim());
                    myCmd.Parameters.AddWithValue("@listType", Request["listType"].Trim());
                    myCmd.Parameters.AddWithValue("@listRows", Request["listRows"].Trim());
                    myCmd.Parameters.AddWithValue("@id", Request["id"].Trim());
                    myCmd.ExecuteNonQuery();
                    myCmd.Dispose();
                }
                finally
                {
                    connection.Close();
                }
			    // Runs only when the update finished without throwing.
			    function.successMsg("标题信息修改成功");
            }
        }
    }
}
