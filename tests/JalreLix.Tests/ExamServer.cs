using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using JalreLix.Common;
using JalreLix.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalreLix.Tests
{
    /// <summary>
    /// Starts the exam server's stand-in on a free port of 127.0.0.1 and points the client at it.
    /// </summary>
    public static class ExamServer
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public static readonly string Output = Path.Combine(Path.GetTempPath(), "examserver-" + Guid.NewGuid().ToString("N"));
        private static Process server;

        public static void Start()
        {
            if (server != null)
                return;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("python3", $"stubs/examserver/examserver.py {port} {Output}") { WorkingDirectory = Root, UseShellExecute = false });
            AppDomain.CurrentDomain.DomainUnload += (s, e) => server.Kill();
            GlobalData.WebAddress = "http://127.0.0.1:" + port;
            for (int i = 0; i < 100 && HttpHelper.GetResult(GlobalData.GetWebAddress(WebAddressType.getServerTime)) == ""; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// What the server recorded for a key in one of its files (results.json, clients.json).
        /// </summary>
        public static string Recorded(string file, string key)
        {
            string path = Path.Combine(Output, file);
            return File.Exists(path) ? (string)JObject.Parse(File.ReadAllText(path))[key] : null;
        }

        /// <summary>
        /// Downloads and unpacks the paper of a subject id as the client does, drops the marks of
        /// earlier tests and forgets what was loaded before, as a restarted client would.
        /// </summary>
        public static void UnpackPaper(int subjectId)
        {
            Start();
            string zip = GlobalData.GetFilePath(PagerFileType.paper);
            new WebClient().DownloadFile(GlobalData.WebAddress + "/servlet/DownPaper.do?p=" + subjectId, zip);
            string dir = GlobalData.GetFilePath(PagerFileType.ExamPackage);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            UZip.ExtractDir(zip, dir);
            File.Delete(zip);
            File.Delete(GlobalData.GetFilePath(PagerFileType.NavBarMarked));
            Restart();
            // The exam page's tree loads the paper.
            _ = PagerAttribute.Pagernodelist;
        }

        public static void Restart()
        {
            typeof(PagerAttribute).GetField("pagernodelist", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            PagerAttribute.AllQuestionNodes = null;
            SaveResponse.Response = null;
            FilesList.Voicelist = null;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
