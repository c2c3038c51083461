/*
 * Shows vote results only when the allow-view setting is on, loading the subject through
 * LoadSubject from vote, and gives the page Percent to turn an answer's votes into a whole-number
 * share of its question's total.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace sellerex
{
    public class vt : vote
    {
        protected new void Page_Load(object sender, System.EventArgs e)
        {
            config cfg = new config();
            if (!cfg.getAllowView())
            {
                function.showErr("管理员没有开放投票结果", Response, Request);
            }
            LoadSubject();
        }

        //答案票数占问题总票数的百分比
        public int Percent(object ps, object total)
        {
            int all = Convert.ToInt32(total);
            // A total of 0 returns 0 instead of dividing. Otherwise Math.Round rounds half to
            // even: 1 of 3 gives 33, 2 of 3 gives 67, and 1 of 8 (12.5) gives 12.
            if (0 == all)
            {
                return 0;
            }
            return (int)Math.Round(Convert.ToInt32(ps) * 100.0 / all);
        }
    }
}
