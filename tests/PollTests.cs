/*
 * Exercises the poll pages of the back end with a freshly logged-in Browser per test. The tests
 * cover adding, listing, the duplicate check, search, modification, deleting one row or the ticked
 * ones, and the vote-code page. Poll names carry a new Guid so that tests sharing the one Site
 * database only look at their own rows.
 */
using System;
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class PollTests
    {
        private readonly Site site;
        public PollTests(Site site) { this.site = site; }

        private Browser Admin()
        {
            var b = new Browser(site);
            b.LogIn();
            return b;
        }

        [Fact]
        public void AddListSearchAndModifyAPoll()
        {
            var b = Admin();
            string name = "Poll " + Guid.NewGuid().ToString("N");
            string id = b.AddPoll(name);
            Assert.Contains(name + "</td><td>2099-12-31</td><td>正常</td>", b.Get("admin_subject.aspx"));
            b.Get("admin_subject_add.aspx");
            Assert.Contains("该主题已经存在了", b.Post("admin_subject_add.aspx", "submit", "subject", name, "qx", "2099-12-31"));

            b.Get("admin_subject.aspx");
            // The name is "Poll " plus 32 hex digits, so characters 8 to 17 are a run from inside
            // the Guid; finding the poll by that fragment shows the search matches part of a
            // subject.
            string found = b.Post("admin_subject.aspx", "Search", "k", name.Substring(8, 10));
            Assert.Contains("搜索结果", found);
            Assert.Contains(name, found);

            Assert.Contains("value=\"" + name + "\"", b.Get("admin_subject_modify.aspx?id=" + id));
            Assert.Contains("主题修改成功", b.Post("admin_subject_modify.aspx?id=" + id, "save", "subject", name + "x", "qx", "2001-02-03 04:05"));
            // A deadline in the past makes the list mark the renamed poll as expired, in red.
            Assert.Contains(name + "x</td><td>2001-02-03 04:05</td><td><font color='red'>到期</font>", b.Get("admin_subject.aspx"));
        }

        [Fact]
        public void DeleteOnePollAndTheTickedOnes()
        {
            var b = Admin();
            string g = Guid.NewGuid().ToString("N");
            string one = b.AddPoll("One " + g), two = b.AddPoll("Two " + g), three = b.AddPoll("Three " + g);
            Assert.DoesNotContain("One " + g, b.Get("admin_subject.aspx?act=del&id=" + one));
            Assert.Contains("没有主题被选中", b.Post("admin_subject.aspx", "DelChoosed"));
            // The list is reloaded first so that Tick finds the row checkboxes and Post sends this
            // page's hidden state.
            b.Get("admin_subject.aspx");
            b.Post("admin_subject.aspx", "DelChoosed", b.Tick(two), "on", b.Tick(three), "on");
            string list = b.Get("admin_subject.aspx");
            Assert.DoesNotContain("Two " + g, list);
            Assert.DoesNotContain("Three " + g, list);
        }

        [Fact]
        public void VoteCodeGivesThePublicAddressAndNeedsANumber()
        {
            var b = Admin();
            string id = b.AddPoll("Code " + Guid.NewGuid().ToString("N"));
            // The public address is built from SystemUrl, expected here to be the value
            // Browser.Settings posts by default.
            Assert.Contains("href=\"http://127.0.0.1:8080/vote.aspx?sid=" + id + "\"", b.Get("vcode.aspx?id=" + id));
            Assert.Contains("参数不能为空且只能是数字", b.Get("vcode.aspx?id=7x"));
            Assert.Contains("参数不能为空且只能是数字", b.Get("admin_subject.aspx?act=del&id=x"));
        }
    }
}
