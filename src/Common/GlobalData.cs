using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using JalreLix.Model;
using JalreLix.Threads;
using JalreLix.Utils;

namespace JalreLix.Common
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// 考试服务器地址
        /// </summary>
        public static string WebAddress = ConfigurationManager.AppSettings["WebAddress"];

        /// <summary>
        /// 本地文件目录，为空时为程序目录
        /// </summary>
        public static string LocalDirectory = string.IsNullOrEmpty(ConfigurationManager.AppSettings["LocalDirectory"])
            ? AppDomain.CurrentDomain.BaseDirectory : ConfigurationManager.AppSettings["LocalDirectory"];

        /// <summary>
        /// 考试期间关闭的进程，配置为 "name:alias;name:alias"
        /// </summary>
        public static Dictionary<string, string> Process = (ConfigurationManager.AppSettings["Process"] ?? "")
            .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':'))
            .ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : p[0]);

        public static LanguageString languagestring = new LanguageString();

        public static UserInfo Userinfo;

        public static bool BeginSaveResult;

        public static DateTime BeginTime;

        public static DateTime ServerCurrentTime;

        public static System.Timers.Timer ServerTimer;

        public static KillProcessThread KillProcessThread;

        public static MainForm MainForm;

        /// <summary>
        /// 考试须知
        /// </summary>
        public static string Notice
        {
            get { return IOHelper.ReadTextFile(GetFilePath(PagerFileType.Notice)); }
        }

        /// <summary>
        /// 读取服务器时间，并每秒走时
        /// </summary>
        public static void InitData()
        {
            ServerCurrentTime = DateTime.ParseExact(HttpHelper.GetResult(GetWebAddress(WebAddressType.getServerTime)), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            ServerTimer = new System.Timers.Timer(1000);
            ServerTimer.Elapsed += (sender, e) => ServerCurrentTime = ServerCurrentTime.AddSeconds(1);
            ServerTimer.Start();
        }

        public static string GetFilePath(PagerFileType type)
        {
            switch (type)
            {
                case PagerFileType.paper:
                    return Path.Combine(LocalDirectory, "paper.zip");
                case PagerFileType.ExamPackage:
                    return Path.Combine(LocalDirectory, "ExamPackage");
                case PagerFileType.PagerAttribute:
                    return Path.Combine(GetFilePath(PagerFileType.ExamPackage), "PagerAttribute.xml");
                case PagerFileType.Notice:
                    return Path.Combine(GetFilePath(PagerFileType.ExamPackage), "Notice.html");
                case PagerFileType.RightResult:
                    return Path.Combine(GetFilePath(PagerFileType.ExamPackage), "RightResult.xml");
                case PagerFileType.NavBarMarked:
                    return Path.Combine(LocalDirectory, "NavBarMarked.xml");
                case PagerFileType.LocalInfo:
                    return Path.Combine(LocalDirectory, "LocalInfo.xml");
                default:
                    // Html, Images, Voice
                    return Path.Combine(GetFilePath(PagerFileType.ExamPackage), type.ToString());
            }
        }

        public static string GetWebAddress(WebAddressType type)
        {
            return WebAddress + "/servlet/" + type + ".do";
        }
    }
}
