using System;
using JalreLix.Common;

using System.IO;

namespace JalreLix.Utils
{
    /// <summary>
    /// 日志输出（控制台、日志文件）
    /// </summary>
    public class LogHelper
    {
        public static bool ifShowError = true;
        public static bool ifShowException = true;
        public static bool ifShowWarn = true;
        public static bool ifShowLog = true;
        public static bool ifShowDebug = true;
        public static bool ifPrintToFile = true;
        public static bool ifShowInConsole = false;
        /// <summary>
        /// Log files go under the Log folder of GlobalData.LocalDirectory, one file per day.
        /// </summary>
        public static string gLogFileDir = Path.Combine( GlobalData.LocalDirectory,"Log");
        /// <summary>
        /// Set on the thread that is writing the log file, so that the write's own error report
        /// does not write to it again.
        /// </summary>
        [ThreadStatic]
        private static bool printing;


        public static void Error(string msg)
        {
            if (ifShowError) Print("[ERROR] " + msg);
        }

        public static void Exception(string msg)
        {
            if (ifShowException) Print("[EXCEPTION] " + msg);
        }

        public static void Warn(string msg)
        {
            if (ifShowWarn) Print("[WARN] " + msg);
        }

        public static void Log(string msg)
        {
            if (ifShowLog) Print("[LOG] " + msg);
        }

        public static void Debug(string msg)
        {
            if (ifShowDebug) Print("[DEBUG] " + msg);
        }


        /// <summary>
        /// Every line is stamped to the millisecond and appended to LOG_yyyyMMdd.log, so lines
        /// written after midnight go to the next day's file.
        /// </summary>
        public static void Print(string msg)
        {

            msg = "[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "]" + msg + "\r\n";
            if (ifShowInConsole) Console.Write(msg);
            if (ifPrintToFile && !printing)
            {
                if (!Directory.Exists(gLogFileDir))
                {
                    Directory.CreateDirectory(gLogFileDir);
                }
                // This write reports its own errors through LogHelper.Error; printing keeps that
                // report from writing the failing log file again.
                printing = true;
                IOHelper.WriteTextFile(gLogFileDir+"\\LOG_" + DateTime.Now.ToString("yyyyMMdd") + ".log", msg, true);
                printing = false;
            }
        }

        
        /// <summary>
        /// 获取异常跟踪信息（比如写异常日志）
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetExceptionTrace(Exception ex)
        {
            if (ex != null)
            {
                string msg = ex.Message + "\r\n";
                msg += ex.StackTrace;
                return msg;
            }
            else
                return "";
        }
    }
}
