/*
 * Public voting page that loads the subject named by sid, then renders each question's answers as
 * radio buttons or checkboxes.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;

namespace sellerex
{
    public class vote1 : vote
    {
        protected config cfg = new config();

        protected new void Page_Load(object sender, EventArgs e)
        {
            LoadSubject();
        }

        //输出一个问题的答案：单选用radio，多选用checkbox
        public string ShowAnswers(DataRow title)
        {
            StringBuilder sb = new StringBuilder();
            // An ms value of 2 makes a checkbox group; any other value gives radios. All inputs of
            // one question share its id as their name, so a radio group allows only one choice.
            string type = title["ms"].ToString().Trim() == "2" ? "checkbox" : "radio";
            int rows = Convert.ToInt32(title["listrows"]);
            int n = 0;
            foreach (DataRow answer in AnswersOf(title))
            {
                //横向排列时每行listrows个答案，否则每行一个
                if (n > 0 && (title["listtype"].ToString().Trim() == "2" || rows < 1 || n % rows == 0))
                {
                    sb.Append("<br/>");
                }
                sb.Append("<label><input type=\"" + type + "\" name=\"" + title["id"] + "\" value=\"" + answer["id"] + "\"/>" + answer["question"] + "</label> ");
                n++;
            }
            return sb.ToString();
        }
    }
}
