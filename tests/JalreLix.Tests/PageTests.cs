/*
 * Drives ClientService and MsgForm the way the exam pages call them through window.external, and
 * checks the bundled Html pages against the methods they call. xUnit builds a new PageTests for
 * every fact, so each test gets its own ClientService on its own WebBrowser, with Start run and
 * examinee 20260001 logged in. Tests that need the paper call UnpackPaper(4), then
 * GetPagerLeftTree before navigating, marking or submitting. Answers, marks and listening
 * positions are written through the service and read back from it, from the static PagerAttribute
 * and GlobalData, or from what Recorded returns for the examinee.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalreLix.Common;
using JalreLix.Service;
using JalreLix.Utils;
using Xunit;
using static JalreLix.Tests.ExamServer;

namespace JalreLix.Tests
{
    /// <summary>
    /// The pages' calls into ClientService, made as the pages make them, on the HSK四级 paper.
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// The service is per test instance, but GlobalData and PagerAttribute are static, so what
        /// they hold is not reset between tests by this field.
        /// </summary>
        private readonly ClientService service = new ClientService(new WebBrowser());

        /// <summary>
        /// Login needs the server running, so Start comes first.
        /// </summary>
        public PageTests()
        {
            Start();
            service.Login("20260001");
        }

        /// <summary>
        /// Reads a page from the Html folder beside the test binaries; File.ReadAllText throws if
        /// the page is missing, which fails the calling test.
        /// </summary>
        private static string Page(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Html", name));
        }

        [Fact]
        public void PagesCallOnlyWhatTheClientServesAndHoldWhatTheCodeLooksUp()
        {
            // Every page found is checked, so a newly added page is covered without listing it.
            foreach (string path in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Html"), "*.html"))
            {
                string name = Path.GetFileName(path);
                // Popups have MsgForm as their window.external; the main window has ClientService.
                Type external = new[] { "userinfo.html", "Instructions.html", "ExamTips.html" }.Contains(name) ? typeof(MsgForm) : typeof(ClientService);
                // Finds each window.external.Name( in the page text and requires a public method
                // of that name on the host type; GetMethod with only a name sees public members
                // only, and throws AmbiguousMatchException if the name is overloaded.
                foreach (Match call in Regex.Matches(File.ReadAllText(path), @"window\.external\.(\w+)\("))
                    Assert.True(external.GetMethod(call.Groups[1].Value) != null, name + " calls " + call.Groups[1].Value);
            }
            // These functions and ids are part of what the host code and the pages share; renaming
            // one in a page fails here.
            Assert.Contains("login.html", Page("index.html"));
            Assert.Contains("function ChangeDownloadStatus(status, processValue, processWidth, done)", Page("download.html"));
            Assert.Contains("function AnswerClick(", Page("exam.html"));
            Assert.Contains("function MarkClick(", Page("exam.html"));
            Assert.Contains("id=\"Instructions\"", Page("Instructions.html"));
            Assert.Contains("id=\"ExamTips\"", Page("ExamTips.html"));
            Assert.Contains("id=\"result\"", Page("result.html"));
            Assert.Contains("id=\"BtnLeave\"", Page("result.html"));
        }

        [Fact]
        public void UserInfoPopupShowsTheExamineeAndThePhoto()
        {
            MsgForm shown = null;
            // The timer ticks while ShowMsgForm has the popup up; a tick that finds an open
            // MsgForm runs its private panel1_MouseDown with a null sender and a left press at
            // (5,5), then calls btnok, and the form is kept in shown for the checks after
            // ShowMsgForm returns.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.OfType<MsgForm>().FirstOrDefault();
                if (shown != null)
                {
                    typeof(MsgForm).GetMethod("panel1_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(shown, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    shown.btnok();
                }
            };
            timer.Start();
            service.ShowMsgForm("UserInfo");
            timer.Stop();

            // The info is '|'-separated: the first six fields are compared with the examinee's
            // record and the seventh is a URL the photo is downloaded from.
            string[] info = shown.GetExamineeInfo().Split('|');
            Assert.Equal(new[] { "20260001", "Li Ming", "男", "E12345678", "北京考点", "HSK四级" }, info.Take(6));
            Assert.Equal("姓名", shown.GetLanguageStringproperty("EnName"));
            byte[] photo = new WebClient().DownloadData(info[6]);
            // The photo must match the file under Root byte for byte, so the URL has to resolve on
            // the running server.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Root, "stubs/examserver/data/photos/20260001.png")), photo);
        }

        [Fact]
        public void ExamShowsQuestionsAndKeepsTheirAnswers()
        {
            UnpackPaper(4);
            Restart();
            // Cleared first so the later check shows BeginExam is what set it.
            GlobalData.BeginSaveResult = false;

            string tree = service.GetPagerLeftTree();
            service.BeginExam();

            Assert.True(GlobalData.BeginSaveResult);
            Assert.Contains("id='101'", tree);
            Assert.Contains("id='203'", tree);
            Assert.Contains("id='5'", tree);
            Assert.Equal("1", service.Navigate("Top"));
            string question = service.GetQuestionHtml("1");
            Assert.Contains("name=\"RESPONSE_1\"", question);
            // Image sources in question HTML are pointed at the unpacked Images folder, so 1.png
            // appears under that path.
            Assert.Contains(GlobalData.GetFilePath(PagerFileType.Images) + "/1.png", question);
            // An image with an empty src is left as it is.
            File.WriteAllText(Path.Combine(GlobalData.GetFilePath(PagerFileType.Html), "2.html"), "<img src=\"\" />");
            Assert.Equal("<img src=\"\" />", service.GetQuestionHtml("2"));

            // Question 4 has two blanks; their answers come back joined with ':' in blank order,
            // so saving 4A then 4B gives their two values around one colon.
            service.SaveAnswer("RESPONSE_4A", "经常");
            service.SaveAnswer("RESPONSE_4B", "而且");
            Assert.Equal("经常:而且", service.GetAnswer("4"));
            // An unknown question shows nothing and leaves the current one.
            Assert.Equal("", service.GetQuestionHtml("99"));
            Assert.Equal("", service.GetAnswer("99"));
            // Next moves from question 1, the last one shown, to 2, proving the unknown id did not
            // change the current question.
            Assert.Equal("2", service.Navigate("Next"));
        }

        [Fact]
        public void TreeEntriesShowEachQuestionsState()
        {
            UnpackPaper(4);
            service.GetPagerLeftTree();
            service.SaveAnswer("RESPONSE_2", "B");
            PagerAttribute.MarkQuestion("3");

            // GetNavBarHtml(id, current): the current question gets #11C1EE, an answered one
            // lvEdited with AnswerClick, a marked one lvMarked with MarkClick, and an untouched
            // one no handler.
            Assert.Contains("#11C1EE", service.GetNavBarHtml("1", "1"));
            Assert.Contains("class='lvEdited' name='2' onclick='AnswerClick(this)'", service.GetNavBarHtml("2", "1"));
            Assert.Contains("class='lvMarked' name='3' onclick='MarkClick(this)'", service.GetNavBarHtml("3", "1"));
            Assert.DoesNotContain("onclick", service.GetNavBarHtml("4", "1"));
            // The current essay question takes its own form.
            Assert.Contains("index/MediaPlayTop.gif", service.GetNavBarHtml("5", "5"));
            // Being current does not replace the answered class for question 2.
            Assert.Contains("class='lvEdited' name='2'", service.GetNavBarHtml("2", "2"));
        }

        [Fact]
        public void NavigationStaysInThePartUntilItMovesOn()
        {
            UnpackPaper(4);
            service.GetPagerLeftTree();

            // Traced ids: Next stops at 2 and Previous at 1, Bottom from 1 goes to 3, Top from 4
            // goes back to 3, and Skip jumps to 5.
            Assert.Equal("1", service.Navigate("Top"));
            Assert.Equal("1", service.Navigate("Previous"));
            Assert.Equal("2", service.Navigate("Next"));
            Assert.Equal("2", service.Navigate("Next"));
            Assert.Equal("1", service.Navigate("Previous"));
            Assert.Equal("3", service.Navigate("Bottom"));
            Assert.Equal("4", service.Navigate("Next"));
            Assert.Equal("3", service.Navigate("Top"));
            Assert.Equal("5", service.Navigate("Skip"));
            // The last part: nothing after it.
            Assert.Equal("5", service.Navigate("Next"));
            Assert.Equal("5", service.Navigate("Bottom"));
            Assert.Equal("5", service.Navigate("Skip"));
        }

        [Fact]
        public void MarksSurviveARestart()
        {
            UnpackPaper(4);
            service.GetPagerLeftTree();
            service.MarkQuestion("2");
            service.MarkQuestion("4");
            service.RemoveMark("4");

            Restart();
            service.GetPagerLeftTree();

            // After Restart the tree is read back: 2 stays marked, 4 reads False after RemoveMark,
            // and never-marked 1 also carries Marked="False".
            Assert.Equal("True", PagerAttribute.GetQuestionNodeById("2").Attributes["Marked"].Value);
            Assert.Equal("False", PagerAttribute.GetQuestionNodeById("4").Attributes["Marked"].Value);
            Assert.Equal("False", PagerAttribute.GetQuestionNodeById("1").Attributes["Marked"].Value);
        }

        [Fact]
        public void ListeningPlaysTheVoiceFilesInOrderAndResumes()
        {
            UnpackPaper(4);
            string voice = GlobalData.GetFilePath(PagerFileType.Voice);

            // Each entry is the question id, '|', and the full path under the Voice folder; index
            // 3 is past the last file and returns an empty string.
            Assert.Equal("1|" + Path.Combine(voice, "1-1.wav"), service.GetVoiceFile(0));
            Assert.Equal("1|" + Path.Combine(voice, "1-2.wav"), service.GetVoiceFile(1));
            Assert.Equal("2|" + Path.Combine(voice, "2-1.wav"), service.GetVoiceFile(2));
            Assert.Equal("", service.GetVoiceFile(3));

            service.SaveListeningIndex("2", "7");
            // The two saved values come back joined with '&'.
            Assert.Equal("2&7", service.GetListeningIndex());
        }

        [Fact]
        public void SubmitSavesTheAnswersAndLeaveClosesTheClient()
        {
            UnpackPaper(4);
            var form = new MainForm();
            form.Show();
            // DoEvents lets the shown form process its pending messages before the service calls.
            Application.DoEvents();
            service.GetPagerLeftTree();
            service.SaveAnswer("RESPONSE_5", "他每天早上跑步。");

            service.Submit();
            Assert.Contains("他每天早上跑步。", Recorded("results.json", "20260001"));

            // Closing disposes the form and removes the unpacked exam package folder.
            service.CloseClient();
            Assert.True(form.IsDisposed);
            Assert.False(Directory.Exists(GlobalData.GetFilePath(PagerFileType.ExamPackage)));
        }
    }
}
