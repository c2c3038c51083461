/*
 * Drives the login form through Browser against the shared Site and checks that only a right
 * password with the current captcha reaches the back end, and that logging out ends the session
 * again.
 */
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class LoginTests
    {
        private readonly Site site;
        public LoginTests(Site site) { this.site = site; }

        [Fact]
        public void RightPasswordAndCaptchaOpenTheBackEnd()
        {
            var b = new Browser(site);
            b.LogIn();
            // AllowAutoRedirect is off, so a successful login shows as a redirect Location on the
            // login post itself rather than as the next page.
            Assert.EndsWith("/admin_index.aspx", b.Last.Headers.Location.ToString());
            Assert.Contains("left.aspx", b.Get("admin_index.aspx"));
            Assert.Contains("login.aspx?XHType=logout", b.Get("left.aspx"));
        }

        [Fact]
        public void WrongPasswordOrCaptchaIsRefused()
        {
            var b = new Browser(site);
            b.Get("login.aspx");
            string code = b.Captcha();
            Assert.Contains("alert('密码错误')", b.Post("login.aspx", "login", "username", "admin", "password", "wrong", "yz", code));
            b.Get("login.aspx");
            // This code was already submitted once with the wrong password, so this post must not
            // redirect, even though its password is right.
            b.Post("login.aspx", "login", "username", "admin", "password", "admin", "yz", code);
            Assert.Null(b.Last.Headers.Location);
            b.Get("login.aspx");
            b.Captcha();
            Assert.Contains("alert('验证码错误')", b.Post("login.aspx", "login", "username", "admin", "password", "wrong", "yz", "????"));
            Assert.Contains("登录失败或超时", b.Get("main.aspx"));
        }

        [Fact]
        public void LogOutClosesTheBackEnd()
        {
            var b = new Browser(site);
            Assert.Contains("登录失败或超时", b.Get("admin_subject.aspx"));
            b.LogIn();
            Assert.DoesNotContain("登录失败或超时", b.Get("main.aspx"));
            b.Get("login.aspx?XHType=logout");
            Assert.Contains("登录失败或超时", b.Get("main.aspx"));
        }
    }
}
