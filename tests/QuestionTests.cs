/*
 * Covers questions (titles) and their answers in the back end. It checks above all that a
 * question's count in the list is the sum of its answers' counts as answers are added, changed,
 * cleared and deleted. Every test logs in its own Browser and tags all texts with a new Guid, so
 * rows from different tests in the shared database do not mix.
 */
using System;
using Xunit;

namespace Sellerex.Tests
{
    [Collection("site")]
    public class QuestionTests
    {
        private readonly Site site;
        public QuestionTests(Site site) { this.site = site; }

        private Browser Admin()
        {
            var b = new Browser(site);
            b.LogIn();
            return b;
        }

        /// <summary>
        /// Matches a question row: its title cell, one cell of any content, the mode label as the
        /// page writes it, then the count cell. The pattern is built from raw text, so the titles
        /// used here contain only letters and hex digits.
        /// </summary>
        private static void HasCount(string list, string title, string ms, int count)
        {
            Assert.Matches(title + "</td><td>.*?</td><td>" + ms + "</td><td>" + count + "</td>", list);
        }

        [Fact]
        public void VoteCountIsTheSumOfItsAnswers()
        {
            var b = Admin();
            string g = Guid.NewGuid().ToString("N");
            string sid = b.AddPoll("Sum " + g);
            string tid = b.AddTitle(sid, "T" + g);
            string a1 = b.AddAnswer(tid, "A1" + g, "3");
            string a2 = b.AddAnswer(tid, "A2" + g, "4");
            // Two answers start at 3 and 4 votes, so the single-choice question lists 7.
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "T" + g, "单选", 7);

            Assert.Contains("value=\"A1" + g + "\"", b.Get("admin_question_modify.aspx?id=" + a1 + "&tid=" + tid));
            // The form also posts ttid with the question id; setting A1 to 10 votes moves the sum
            // to 10 + 4 = 14.
            string done = b.Post("admin_question_modify.aspx?id=" + a1 + "&tid=" + tid, "submit", "question", "A1" + g, "ps", "10", "ttid", tid);
            Assert.Contains("修改信息成功", done);
            Assert.Contains("&amp;tid=" + tid + "\">点此返回操作", done);
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "T" + g, "单选", 14);

            // Deleting A2 leaves 10, and deleting it again below still lists A1. Adding A3 with 5
            // and ticking A1 for deletion then leaves 5.
            b.Get("admin_question.aspx?act=del&id=" + a2);
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "T" + g, "单选", 10);
            Assert.Contains("A1" + g, b.Get("admin_question.aspx?act=del&id=" + a2));
            b.AddAnswer(tid, "A3" + g, "5");
            b.Post("admin_question.aspx?tid=" + tid, "del", b.Tick(a1), "on");
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "T" + g, "单选", 5);

            b.Get("admin_question_add.aspx?tid=" + tid);
            // A non-numeric vote count is refused with the same message as a non-numeric id.
            Assert.Contains("参数不能为空且只能是数字", b.Post("admin_question_add.aspx?tid=" + tid, "submit", "tid", tid, "question", "A4" + g, "ps", "many"));
            Assert.Contains("参数不能为空且只能是数字", b.Get("admin_question.aspx?tid=x"));
        }

        [Fact]
        public void ListSearchAndModifyQuestions()
        {
            var b = Admin();
            string g = Guid.NewGuid().ToString("N");
            string sid = b.AddPoll("List " + g);
            string t1 = b.AddTitle(sid, "Colour" + g);
            b.AddTitle(sid, "Fruit" + g, "2");
            b.AddAnswer(t1, "Red" + g);
            string list = b.Get("admin_title.aspx?sid=" + sid);
            // Fruit was added with ms "2", so it is listed as multiple choice with no votes.
            HasCount(list, "Fruit" + g, "多选", 0);
            Assert.Contains("当前第 <span id=\"pagelbl\">1</span> 页", list);
            b.Get("admin_title_add.aspx?sid=" + sid);
            Assert.Contains("已经存在此投票问题", b.Post("admin_title_add.aspx?sid=" + sid, "submit", "sid", sid, "title", "Colour" + g, "ms", "1", "listType", "1", "listRows", "1"));

            // The k query string filters the question list; "Fruit" plus six Guid digits matches
            // Fruit only, since Colour does not contain that text.
            string found = b.Get("admin_title.aspx?sid=" + sid + "&k=Fruit" + g.Substring(0, 6));
            Assert.Contains("Fruit" + g, found);
            Assert.DoesNotContain("Colour" + g, found);
            b.Get("admin_title.aspx?k=Fruit" + g + "&sid=");
            // Even with an empty sid and a next-page postback sent through __EVENTTARGET, the
            // record count label shows the single match.
            Assert.Contains("<span id=\"recordlbl\">1</span>", b.Post("admin_title.aspx?k=Fruit" + g + "&sid=", "__doPostBack:next"));
            found = b.Get("admin_question.aspx?k=Red" + g);
            Assert.Contains("admin_question.aspx?tid=" + t1 + "'>Colour" + g, found);
            Assert.Contains("List " + g, found);

            string form = b.Get("admin_title_modify.aspx?id=" + t1 + "&sid=" + sid);
            Assert.Contains("value=\"Colour" + g + "\"", form);
            Assert.Contains("<option value=\"1\" selected>单选", form);
            // Renaming Colour to the existing Fruit is refused, and the back link keeps the poll
            // id.
            string err = b.Post("admin_title_modify.aspx?id=" + t1 + "&sid=" + sid, "submit", "sid", sid, "title", "Fruit" + g, "ms", "1", "listType", "1", "listRows", "2");
            Assert.Contains("已经存在此投票问题", err);
            Assert.Contains("&amp;sid=" + sid + "\">点击返回", err);
            b.Get("admin_title_modify.aspx?id=" + t1 + "&sid=" + sid);
            Assert.Contains("标题信息修改成功", b.Post("admin_title_modify.aspx?id=" + t1 + "&sid=" + sid, "submit",
                "sid", sid, "title", "Shade" + g, "ms", "2", "listType", "2", "listRows", "3"));
            // The rename to Shade also switches to multiple choice, and the modify form then
            // selects 3 list rows.
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "Shade" + g, "多选", 0);
            Assert.Contains("<option value='3' selected>", b.Get("admin_title_modify.aspx?id=" + t1 + "&sid=" + sid));
        }

        [Fact]
        public void DeletedQuestionsTakeTheirAnswers()
        {
            var b = Admin();
            string g = Guid.NewGuid().ToString("N");
            string sid = b.AddPoll("Del " + g);
            string t1 = b.AddTitle(sid, "D1" + g), t2 = b.AddTitle(sid, "D2" + g), t3 = b.AddTitle(sid, "D3" + g);
            b.AddAnswer(t1, "X1" + g);
            b.AddAnswer(t2, "X2" + g);
            Assert.Contains("记录成功删除", b.Get("admin_title.aspx?act=del&id=" + t1));
            b.Get("admin_title.aspx?sid=" + sid);
            // Checkbox names come from the list just loaded; the answers of deleted questions must
            // then vanish from a search on the whole Guid too.
            b.Post("admin_title.aspx?sid=" + sid, "delete", b.Tick(t2), "on", b.Tick(t3), "on");
            string list = b.Get("admin_title.aspx?sid=" + sid);
            Assert.DoesNotContain("D2" + g, list);
            Assert.DoesNotContain("D3" + g, list);
            string answers = b.Get("admin_question.aspx?k=" + g);
            Assert.DoesNotContain("X1" + g, answers);
            Assert.DoesNotContain("X2" + g, answers);
        }

        [Fact]
        public void ClearingOrDeletingAPollReachesItsQuestionsAndAnswers()
        {
            var b = Admin();
            string g = Guid.NewGuid().ToString("N");
            string sid = b.AddPoll("Clear " + g);
            string tid = b.AddTitle(sid, "C" + g);
            b.AddAnswer(tid, "Y" + g, "5");
            // act=delps zeroes the counts, in the question's sum and in the answer row, while
            // act=del below removes the questions and answers themselves.
            b.Get("admin_subject.aspx?act=delps&id=" + sid);
            HasCount(b.Get("admin_title.aspx?sid=" + sid), "C" + g, "单选", 0);
            Assert.Contains("Y" + g + "</td><td>0</td>", b.Get("admin_question.aspx?tid=" + tid));
            b.Get("admin_subject.aspx?act=del&id=" + sid);
            Assert.DoesNotContain("C" + g, b.Get("admin_title.aspx?sid=" + sid));
            Assert.DoesNotContain("Y" + g, b.Get("admin_question.aspx?tid=" + tid));
        }
    }
}
