/*
 * Turns voter details on, votes twice on a new poll with personal fields, then checks the back
 * end's voter list, search, detail page and both kinds of deletion, restoring the default settings
 * in finally.
 */
using System;
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class UserTests
    {
        private readonly Site site;
        public UserTests(Site site) { this.site = site; }

        [Fact]
        public void VotersDetailsAreListedSearchedShownAndDeleted()
        {
            var b = new Browser(site);
            b.LogIn();
            string g = Guid.NewGuid().ToString("N");
            // restrictIP is off so one visitor can vote twice, and getuserinfo is on so the vote
            // form asks for details.
            b.Settings("False", "True", "24", "True");
            try
            {
                string sid = b.AddPoll("Voters " + g);
                string tid = b.AddTitle(sid, "V" + g);
                string answer = b.AddAnswer(tid, "W" + g);
                var visitor = new Browser(site);
                Assert.Contains("name=\"IdCard\"", visitor.Get("vote.aspx?sid=" + sid));
                foreach (string name in new[] { "Zhang", "Li" })
                {
                    // The details go in the same svote.aspx post as the answer, keyed by the
                    // form's field names.
                    Assert.Contains("您的投票已经成功提交", visitor.Post("svote.aspx?sid=" + sid, "vote", tid, answer, "name", name + g, "sex", "女", "IdCard", "110101",
                        "Tel", "13900000000", "Address", "北京", "Email", name + "@mail.test", "Content", "好"));
                }

                string list = b.Get("admin_user.aspx?sid=" + sid);
                Assert.Contains("所有用户：Voters " + g, list);
                Assert.Contains("Zhang" + g, list);
                Assert.Contains("Li" + g, list);
                // The ids come from the detail links that follow each voter's name in the list
                // just loaded.
                string zhang = b.IdAfter("Zhang" + g, "admin_userinfo.aspx?id="), li = b.IdAfter("Li" + g, "admin_userinfo.aspx?id=");
                string found = b.Post("admin_user.aspx?sid=" + sid, "SearchUser", "k", "Zhang" + g);
                Assert.Contains("Zhang" + g, found);
                Assert.DoesNotContain("Li" + g, found);

                string details = b.Get("admin_userinfo.aspx?id=" + zhang);
                foreach (string value in new[] { "Zhang" + g, "女", "110101", "13900000000", "北京", "Zhang@mail.test", "<td>好</td>" })
                {
                    Assert.Contains(value, details);
                }

                // One voter is deleted by its link and the other by ticking its row on a freshly
                // loaded list.
                b.Get("admin_user.aspx?act=del&id=" + zhang);
                b.Get("admin_user.aspx?sid=" + sid);
                b.Post("admin_user.aspx?sid=" + sid, "DelChoose", b.Tick(li), "on");
                list = b.Get("admin_user.aspx?sid=" + sid);
                Assert.DoesNotContain("Zhang" + g, list);
                Assert.DoesNotContain("Li" + g, list);
                // Non-numeric ids are refused on both the detail page and the delete link.
                Assert.Contains("参数不能为空且只能是数字", b.Get("admin_userinfo.aspx?id=1x"));
                Assert.Contains("参数不能为空且只能是数字", b.Get("admin_user.aspx?act=del&id=1x"));
            }
            finally
            {
                b.Settings("True", "True", "24", "False");
            }
        }
    }
}
