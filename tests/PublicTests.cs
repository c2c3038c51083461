/*
 * Votes as an anonymous visitor on the public pages and reads the tallies back, while an admin
 * Browser builds each poll and switches site settings. xUnit makes a new instance per test, so
 * each test gets its own login and Guid suffix. The settings, though, live in the one Site that
 * every class in the "site" collection shares, so each test sets the ones it relies on and some
 * restore them in finally.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class PublicTests
    {
        private readonly Site site;
        private readonly Browser admin;
        private readonly string g = Guid.NewGuid().ToString("N");
        public PublicTests(Site site)
        {
            this.site = site;
            admin = new Browser(site);
            admin.LogIn();
        }

        // a poll with a single choice question (A, B, C) and a multiple choice one (X, Y)
        private string[] Poll(string qx = "2099-12-31")
        {
            string sid = admin.AddPoll("Public " + g, qx);
            string single = admin.AddTitle(sid, "Single" + g), multiple = admin.AddTitle(sid, "Multiple" + g, "2");
            // Layout: 0 poll, 1 single question, 2 to 4 answers A, B, C, 5 multiple question (ms
            // "2"), 6 and 7 answers X, Y; every text ends in g so each test finds only its own
            // rows.
            return new[] { sid, single, admin.AddAnswer(single, "A" + g), admin.AddAnswer(single, "B" + g), admin.AddAnswer(single, "C" + g),
                multiple, admin.AddAnswer(multiple, "X" + g), admin.AddAnswer(multiple, "Y" + g) };
        }

        private static string Result(string page, string answer)
        {
            // Takes the text of the first class="result" cell after the answer's cell. Singleline
            // lets the lazy .*? cross line breaks, and a missing answer yields an empty string
            // rather than an exception.
            return Regex.Match(page, answer + "</td>.*?class=\"result\">([^<]*)<", RegexOptions.Singleline).Groups[1].Value;
        }

        [Fact]
        public void AVoteRaisesExactlyTheChosenAnswers()
        {
            admin.Settings("False", "True", "24", "False");
            string[] p = Poll();
            var visitor = new Browser(site);
            string form = visitor.Get("vote.aspx?sid=" + p[0]);
            Assert.Contains("action=\"svote.aspx?sid=" + p[0] + "\"", form);
            Assert.Contains("type=\"radio\" name=\"" + p[1] + "\" value=\"" + p[3] + "\"", form);
            Assert.Contains("type=\"checkbox\" name=\"" + p[5] + "\" value=\"" + p[7] + "\"", form);
            // Each question's field is named by its id and holds the chosen answer id; the
            // checkbox question sends several ids joined by a comma.
            Assert.Contains("您的投票已经成功提交", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[3], p[5], p[6] + "," + p[7]));
            visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[3], p[5], p[6]);

            // Two votes, B with X and Y, then B with X. B has 2 of 2 single votes (100%), X 2 of 3
            // multiple ones (67%), Y 1 of 3 (33%), and the back end lists the question's count as
            // their sum, 3.
            string results = visitor.Get("vt.aspx?sid=" + p[0]);
            Assert.Equal("0 票 0%", Result(results, "A" + g));
            Assert.Equal("2 票 100%", Result(results, "B" + g));
            Assert.Equal("0 票 0%", Result(results, "C" + g));
            Assert.Equal("2 票 67%", Result(results, "X" + g));
            Assert.Equal("1 票 33%", Result(results, "Y" + g));
            Assert.Matches("Multiple" + g + "</td><td>.*?</td><td>多选</td><td>3</td>", admin.Get("admin_title.aspx?sid=" + p[0]));
        }

        [Fact]
        public void ASecondVoteFromTheSameAddressCountsOnlyWithoutRestrictIP()
        {
            admin.Settings("True", "True", "24", "False");
            string[] p = Poll();
            var visitor = new Browser(site);
            Assert.Contains("您的投票已经成功提交", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[2]));
            // With restrictIP on, the same address voting again is refused and the tally stays at
            // one.
            Assert.Contains("您已经投过票了", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[2]));
            Assert.Equal("1 票 100%", Result(visitor.Get("vt.aspx?sid=" + p[0]), "A" + g));
            admin.Settings("False", "True", "24", "False");
            Assert.Contains("您的投票已经成功提交", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[2]));
            Assert.Equal("2 票 100%", Result(visitor.Get("vt.aspx?sid=" + p[0]), "A" + g));
        }

        [Fact]
        public void AClosedPollOrAnEmptyChoiceCountsNothing()
        {
            admin.Settings("False", "True", "24", "False");
            string[] p = Poll("2001-01-01");
            var visitor = new Browser(site);
            Assert.Contains("该投票已经到期", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[2]));
            admin.Get("admin_subject_modify.aspx?id=" + p[0]);
            admin.Post("admin_subject_modify.aspx?id=" + p[0], "save", "subject", "Public " + g, "qx", "2099-01-01");
            // After reopening, this sends an answer of the multiple question under the single
            // question's field; the page asks for a choice and nothing is counted.
            Assert.Contains("请选择投票选项", visitor.Post("svote.aspx?sid=" + p[0], "vote", p[1], p[6]));
            string results = visitor.Get("vt.aspx?sid=" + p[0]);
            Assert.Equal("0 票 0%", Result(results, "A" + g));
            Assert.Equal("0 票 0%", Result(results, "X" + g));
        }

        [Fact]
        public void ResultsNeedAllowViewAndEveryPageAKnownPoll()
        {
            string[] p = Poll();
            var visitor = new Browser(site);
            admin.Settings("False", "False", "24", "False");
            try
            {
                Assert.Contains("管理员没有开放投票结果", visitor.Get("vt.aspx?sid=" + p[0]));
            }
            finally
            {
                // Restored in finally so that later tests reading results do not find them hidden.
                admin.Settings("False", "True", "24", "False");
            }
            foreach (string page in new[] { "vote.aspx", "svote.aspx", "vt.aspx" })
            {
                Assert.Contains("参数不能为空且只能是数字", visitor.Get(page + "?sid=1x"));
                Assert.Contains("该投票主题不存在", visitor.Get(page + "?sid=999999"));
            }
        }
    }
}
