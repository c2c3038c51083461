/*
 * Checks that the system settings form and the administrator account form change what the site
 * does, restoring defaults in finally because the Site and its database are shared with the other
 * test classes.
 */
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class SettingsTests
    {
        private readonly Site site;
        public SettingsTests(Site site) { this.site = site; }

        [Fact]
        public void SavedSettingsAreShownSelectedAndReachTheVoteCode()
        {
            var b = new Browser(site);
            b.LogIn();
            try
            {
                // Arguments run restrictIP, AllowView, refuseTime, getuserinfo, SystemUrl; each
                // saved value must come back as the selected option or as the field value.
                Assert.Contains("修改配置信息成功", b.Settings("False", "False", "6", "True", "http://votes.test/"));
                string page = b.Get("admin_system.aspx");
                Assert.Contains("name=\"restrictIP\"><option value=\"True\" >是</option><option value=\"False\" selected>", page);
                Assert.Contains("name=\"AllowView\"><option value=\"True\" >是</option><option value=\"False\" selected>", page);
                Assert.Contains("<option value=\"6\" selected>6</option>", page);
                Assert.Contains("name=\"getuserinfo\"><option value=\"True\" selected>", page);
                Assert.Contains("value=\"http://votes.test/\"", page);
                // The vote-code link now takes the new SystemUrl.
                Assert.Contains("http://votes.test/vote.aspx?sid=3", b.Get("vcode.aspx?id=3"));
            }
            finally
            {
                // The defaults the other tests expect, with SystemUrl back to the Settings
                // default.
                b.Settings("True", "True", "24", "False");
            }
            Assert.Contains("name=\"restrictIP\"><option value=\"True\" selected>", b.Get("admin_system.aspx"));
        }

        [Fact]
        public void TheChangedAccountIsTheOneThatLogsIn()
        {
            var b = new Browser(site);
            b.LogIn();
            Assert.Contains("value=\"admin\"", b.Get("admin_admin.aspx"));
            Assert.Contains("修改管理员信息成功", b.Post("admin_admin.aspx", "submit", "username", "boss", "password", "secret"));
            var boss = new Browser(site);
            try
            {
                boss.LogIn("boss", "secret");
                Assert.EndsWith("/admin_index.aspx", boss.Last.Headers.Location.ToString());
                var old = new Browser(site);
                old.LogIn();
                Assert.Null(old.Last.Headers.Location);
                Assert.Contains("登录失败或超时", old.Get("main.aspx"));
            }
            finally
            {
                // Get loads the account form first so that Post has its hidden fields; the old
                // credentials are put back for every later LogIn().
                boss.Get("admin_admin.aspx");
                boss.Post("admin_admin.aspx", "submit", "username", "admin", "password", "admin");
            }
        }
    }
}
