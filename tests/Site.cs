/*
 * Runs one copy of the site for every test class in the "site" collection and gives tests a
 * cookie-keeping HTTP client to drive it. Site builds the project, copies web/ to a temporary
 * folder and adds a captcha reader page. It then launches start.sh on a free loopback port and
 * waits until login.aspx answers; Dispose stops the process tree and deletes the folder. Browser
 * keeps the last page it received so that Post can send that page's form state back, and its
 * helpers chain Get, Post and IdAfter to create rows and return their ids.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Sellerex.Tests
{
    // Builds the site, starts a copy of web/ with start.sh on a free loopback port and a fresh vote.mdb.
    public class Site : IDisposable
    {
        public readonly string Root;
        public readonly string Url;
        private readonly Process server;

        public Site()
        {
            string repo = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "sellerex.csproj"))) repo = Path.GetDirectoryName(repo);
            Run("dotnet", "build \"" + Path.Combine(repo, "sellerex.csproj") + "\"");
            Root = Path.Combine(Path.GetTempPath(), "sellerex-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(repo, "web"), "*", SearchOption.AllDirectories))
            {
                // Files whose names start with vote.mdb are left out of the copy.
                if (Path.GetFileName(file).StartsWith("vote.mdb")) continue;
                string target = Path.Combine(Root, Path.GetRelativePath(Path.Combine(repo, "web"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // reads the captcha as a person reads the image
            File.WriteAllText(Path.Combine(Root, "code.aspx"), "<%@ Page Language=\"C#\" %><%= Session[\"code\"] %>");
            // Port 0 lets the system pick a free port; the listener is closed again at once,
            // having served only to learn the number passed to start.sh.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            server = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(repo, "start.sh") + "\" " + port + " \"" + Root + "\"") { RedirectStandardOutput = true });
            var client = new HttpClient();
            // Polls login.aspx once a second for up to 120 tries; a refused connection surfaces as
            // AggregateException from .Result and just means another wait.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    if (client.GetAsync(Url + "login.aspx").Result.StatusCode == HttpStatusCode.OK) return;
                }
                catch (AggregateException) { }
                Thread.Sleep(1000);
            }
            throw new Exception("the site did not start");
        }

        private static void Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true });
            // Reading all output before WaitForExit keeps a full stdout pipe from blocking the
            // child; a non-zero exit throws with that output.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new Exception(output);
        }

        public void Dispose()
        {
            // Kill(true) ends the whole process tree, so processes started by start.sh stop
            // together with bash.
            server.Kill(true);
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<Site> { }

    // One visitor: keeps cookies and posts forms back with their hidden fields, as a browser does.
    public class Browser
    {
        private readonly HttpClient client;
        private string page = "";
        public HttpResponseMessage Last;

        public Browser(Site site)
        {
            // Cookies keep the session, and redirects are not followed, so tests can read Location
            // from Last.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
            {
                BaseAddress = new Uri(site.Url)
            };
        }

        public string Get(string path)
        {
            Last = client.GetAsync(path).Result;
            page = Last.Content.ReadAsStringAsync().Result;
            client.DefaultRequestHeaders.Referrer = new Uri(client.BaseAddress, path);
            return page;
        }

        // posts the last page's form to path, pressing the control named button
        public string Post(string path, string button, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // Copies the page's hidden ASP.NET fields, such as __VIEWSTATE, HTML-decoding their
            // values.
            foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // A button written "__doPostBack:name" fires a link postback by putting the text after
            // the 13-character prefix into __EVENTTARGET; any other button is sent under its own
            // name with a dummy value.
            if (button.StartsWith("__doPostBack:")) form["__EVENTTARGET"] = button.Substring(13);
            else form[button] = "x";
            // fields alternate name and value, so their count must be even; later pairs override
            // earlier ones and the hidden fields.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            Last = client.PostAsync(path, new FormUrlEncodedContent(form)).Result;
            page = Last.Content.ReadAsStringAsync().Result;
            return page;
        }

        // the form field of the row checkbox whose ToolTip is id
        public string Tick(string id)
        {
            return Regex.Match(page, "<span title=\"" + id + "\"><input [^>]*name=\"([^\"]+)\"").Groups[1].Value;
        }

        // the first number after text in the last page, e.g. a row's id in its links
        public string IdAfter(string text, string link)
        {
            int at = page.IndexOf(text);
            Assert.True(at >= 0, text + " not listed");
            // Searching only after text ties the id to that row, e.g. the first digits following
            // admin_subject_modify.aspx?id= after the poll's cell.
            return Regex.Match(page.Substring(at), Regex.Escape(link) + "(\\d+)").Groups[1].Value;
        }

        public string AddPoll(string subject, string qx = "2099-12-31")
        {
            Get("admin_subject_add.aspx");
            Post("admin_subject_add.aspx", "submit", "subject", subject, "qx", qx);
            Get("admin_subject.aspx");
            // Wrapping the name in > and < matches only a whole cell, not a longer name that
            // starts with it.
            return IdAfter(">" + subject + "<", "admin_subject_modify.aspx?id=");
        }

        public string AddTitle(string sid, string title, string ms = "1")
        {
            Get("admin_title_add.aspx?sid=" + sid);
            Post("admin_title_add.aspx?sid=" + sid, "submit", "sid", sid, "title", title, "ms", ms, "listType", "1", "listRows", "2");
            Get("admin_title.aspx?sid=" + sid);
            return IdAfter(">" + title + "<", "admin_title_modify.aspx?id=");
        }

        public string AddAnswer(string tid, string question, string ps = "0")
        {
            Get("admin_question_add.aspx?tid=" + tid);
            Post("admin_question_add.aspx?tid=" + tid, "submit", "tid", tid, "question", question, "ps", ps);
            Get("admin_question.aspx?tid=" + tid);
            return IdAfter(">" + question + "<", "admin_question_modify.aspx?id=");
        }

        public string Settings(string restrictIP, string allowView, string refuseTime, string userInfo, string systemUrl = "http://127.0.0.1:8080/")
        {
            Get("admin_system.aspx");
            return Post("admin_system.aspx", "btn", "WebName", "雪晖投票系统", "WebUrl", "http://127.0.0.1:8080/", "SystemUrl", systemUrl,
                "restrictIP", restrictIP, "AllowView", allowView, "refuseTime", refuseTime, "getuserinfo", userInfo);
        }

        public string Captcha()
        {
            // GetCode.aspx is fetched first so the session holds a code, and code.aspx, written by
            // Site, then echoes it back; neither call changes page, so Post still sends the login
            // form.
            client.GetAsync("GetCode.aspx").Result.EnsureSuccessStatusCode();
            return client.GetStringAsync("code.aspx").Result.Trim();
        }

        public string LogIn(string user = "admin", string password = "admin")
        {
            Get("login.aspx");
            string code = Captcha();
            return Post("login.aspx", "login", "username", user, "password", password, "yz", code);
        }
    }
}
