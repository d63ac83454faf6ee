/*
 * Checks the client's server-facing code against ExamServer: login and its messages, the server
 * clock, sizing and downloading the paper, sending saved responses, the heartbeat, and the answer
 * key lined up with saved responses. Each test calls Start first. Tests that point
 * GlobalData.WebAddress at an unreachable port or move LogHelper.gLogFileDir restore the old value
 * in finally so later tests still reach the server and the usual log folder. What the server
 * stored is read through Recorded by file name and examinee number.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using JalreLix.Common;
using JalreLix.Service;
using JalreLix.Utils;
using Xunit;
using static JalreLix.Tests.ExamServer;

namespace JalreLix.Tests
{
    /// <summary>
    /// Login, server time, paper download, answer saving, heartbeat and the answer key, against
    /// the exam server's stand-in.
    /// </summary>
    public class ServerTests
    {
        public ServerTests()
        {
            Start();
        }

        [Fact]
        public void LoginSetsTheExamineeOrReturnsWhatToShow()
        {
            var service = new ClientService(new System.Windows.Forms.WebBrowser());
            // Empty input gets the localized prompt without reaching the server; an unknown number
            // gets a fixed message text.
            Assert.Equal(GlobalData.languagestring.InputExamineeSn, service.Login(""));
            Assert.Equal("考生不存在", service.Login("99999999"));

            // Success returns an empty string and fills GlobalData.Userinfo, with PhotoUrl holding
            // only the file name.
            Assert.Equal("", service.Login("20260001"));
            Assert.Equal("Li Ming", GlobalData.Userinfo.EnName);
            Assert.Equal("HSK四级", GlobalData.Userinfo.SubjectName);
            Assert.Equal("20260001.png", GlobalData.Userinfo.PhotoUrl);

            string address = GlobalData.WebAddress;
            string logs = LogHelper.gLogFileDir;
            // Nothing is expected to listen on port 1, so Login takes its failure path.
            GlobalData.WebAddress = "http://127.0.0.1:1";
            // The failure is logged; a log file that can't be written is passed over.
            LogHelper.gLogFileDir = Path.Combine(Output, "Log");
            // A directory at the day's log file path, LOG_yyyyMMdd.log, makes writing the log
            // fail, and Login must still return Loginfailed.
            Directory.CreateDirectory(Path.Combine(LogHelper.gLogFileDir, "LOG_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
            try
            {
                Assert.Equal(GlobalData.languagestring.Loginfailed, service.Login("20260001"));
            }
            finally
            {
                GlobalData.WebAddress = address;
                LogHelper.gLogFileDir = logs;
            }
        }

        [Fact]
        public void InitDataTakesTheServerTimeAndKeepsItRunning()
        {
            // Each reading gives its connection back.
            for (int i = 0; i < 3; i++)
                Assert.NotEqual("", HttpHelper.GetResult(GlobalData.GetWebAddress(WebAddressType.getServerTime)));
            // ServerCurrentTime must start within 5 s of local time and, with ServerTimer running,
            // advance 1 to 3 s over a 2.5 s sleep; stopping the timer first keeps the value fixed
            // while it is checked.
            GlobalData.InitData();
            DateTime start = GlobalData.ServerCurrentTime;
            Assert.InRange((DateTime.Now - start).TotalSeconds, -5, 5);
            Thread.Sleep(2500);
            GlobalData.ServerTimer.Stop();
            Assert.InRange((GlobalData.ServerCurrentTime - start).TotalSeconds, 1, 3);
        }

        [Fact]
        public void PaperDownloadsAndUnpacksAsMainFormAsksForIt()
        {
            string getPaperSize = GlobalData.GetWebAddress(WebAddressType.getPaperSize);
            // An unknown subject gets a message; a known one gets the paper length, and long.Parse
            // throws if that reply is not a number.
            Assert.Equal("试卷不存在", HttpHelper.PostWebRequest(getPaperSize, "subjectName=" + HttpUtility.UrlEncode("YCT一级"), Encoding.UTF8));
            long size = long.Parse(HttpHelper.PostWebRequest(getPaperSize, "subjectName=" + HttpUtility.UrlEncode("HSK四级"), Encoding.UTF8));

            string path = GlobalData.GetFilePath(PagerFileType.paper);
            // Deleted first so the length check proves this download wrote the file.
            File.Delete(path);
            var download = new DownLoad();
            long received = 0;
            var done = new ManualResetEvent(false);
            // The last current value ShowInfo reports must equal the full size; after
            // DownloadCompleted the paper is also unpacked, shown by the PagerAttribute file and
            // the notice text.
            download.ShowInfo += (total, current, status) => received = current;
            download.DownloadCompleted += () => done.Set();
            download.BeginDownload(GlobalData.WebAddress + "/servlet/DownPaper.do", new NameValueCollection { { "p", "4" } }, path, size);

            Assert.True(done.WaitOne(10000));
            Assert.Equal(size, received);
            Assert.Equal(size, new FileInfo(path).Length);
            Assert.True(File.Exists(GlobalData.GetFilePath(PagerFileType.PagerAttribute)));
            Assert.Contains("HSK（四级）考试须知", GlobalData.Notice);
            File.Delete(path);

            // With the server out of reach MainForm says so and starts no download.
            new ClientService(new System.Windows.Forms.WebBrowser()).Login("20260001");
            string address = GlobalData.WebAddress;
            GlobalData.WebAddress = "http://127.0.0.1:1";
            bool told = false;
            // BeginDownLoad runs on this thread, so the timer ticks while it shows a modal form;
            // each tick closes every modal form and records that one appeared.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList())
                {
                    told = true;
                    box.Close();
                }
            };
            using (var form = new MainForm())
            {
                timer.Start();
                try
                {
                    typeof(MainForm).GetMethod("BeginDownLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                }
                finally
                {
                    timer.Stop();
                    GlobalData.WebAddress = address;
                }
                Assert.True(told);
                // The private download field staying null shows no DownLoad was created.
                Assert.Null(Field<DownLoad>(form, "download"));
            }
        }

        [Fact]
        public void SaveResultSendsEveryResponseWithItsAnswer()
        {
            new ClientService(new System.Windows.Forms.WebBrowser()).Login("20260001");
            UnpackPaper(4);
            SaveResponse.Save("RESPONSE_1", "A");
            SaveResponse.Save("RESPONSE_4A", "经常");

            SaveResult.SaveResultToServer();

            // The recorded result parses as XML with one Response element per id; ToDictionary
            // would throw on a repeated id.
            var responses = XElement.Parse(Recorded("results.json", "20260001")).Elements("Response")
                .ToDictionary(r => (string)r.Attribute("id"), r => r.Value);
            // Every response in the paper is sent in paper order, including 2, 3, 4B and 5 that
            // were never saved, which carry "".
            Assert.Equal(new[] { "1", "2", "3", "4A", "4B", "5" }, responses.Keys);
            Assert.Equal("A", responses["1"]);
            Assert.Equal("经常", responses["4A"]);
            Assert.Equal("", responses["4B"]);
        }

        [Fact]
        public void MainFormSendsTheHeartbeatOfALoggedInExaminee()
        {
            new ClientService(new System.Windows.Forms.WebBrowser()).Login("20260002");
            GlobalData.BeginSaveResult = false;

            using (new MainForm())
            {
                // Polls up to 50 times, 100 ms apart, about 5 s, for a client entry for 20260002,
                // then disposes the form.
                for (int i = 0; i < 50 && Recorded("clients.json", "20260002") == null; i++)
                    Thread.Sleep(100);
            }

            Assert.NotNull(Recorded("clients.json", "20260002"));
        }

        [Fact]
        public void AnswerKeyAndCandidateAnswerLineUp()
        {
            UnpackPaper(4);
            SaveResponse.Save("RESPONSE_3", "C");
            SaveResponse.Save("RESPONSE_4A", "经常");

            var key = SaveResult.GetRightResultRootNode();
            // One key node per question in paper order, so child 2 is question 3, whose answer is
            // C; GetAnswerById(4) ends in ':' because 4B was never saved.
            Assert.Equal(5, key.ChildNodes.Count);
            Assert.Equal("C", key.ChildNodes[2].Attributes["answer"].Value);
            Assert.Equal("C", SaveResult.GetAnswerById(3));
            // Several responses are joined with ':' in order, "" where there is none.
            Assert.Equal("经常:", SaveResult.GetAnswerById(4));
            Assert.Equal("", SaveResult.GetAnswerById(1));
            Assert.Equal("", SaveResult.GetAnswerById(99));
        }
    }
}
