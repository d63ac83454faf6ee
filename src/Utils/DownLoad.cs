using System;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using System.Net;
using JalreLix.Common;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace JalreLix.Utils
{
    /// <summary>
    /// Downloads the exam package once, then unpacks it into the ExamPackage folder and raises
    /// DownloadCompleted.
    /// </summary>
    public class DownLoad
    {
        public delegate void ShowDownLoadInfo(long total, long current,string statusText);

        private ShowDownLoadInfo showInfo;

        public event ShowDownLoadInfo ShowInfo
        {
            add { showInfo += value; }
            remove { showInfo -= value; }
        }
        public delegate void DownloadCompletedEventHandle();


        private DownloadCompletedEventHandle _DownloadCompleted;

        public event DownloadCompletedEventHandle DownloadCompleted
        {
            add
            {
                _DownloadCompleted += value;
            }
            remove
            {
                _DownloadCompleted -= value;
            }
        }

        public bool isStoped = true;

        WebClient client = new WebClient();

        /// <summary>
        /// If the package file already exists, the download is skipped and the existing file is
        /// unpacked. Handlers are added to the shared WebClient on every call that starts a
        /// download.
        /// </summary>
        public void BeginDownload(string url, NameValueCollection ps, string filename, long total)
        {
            try
            {
                if (File.Exists(filename))
                {
                    isStoped = true;
                    // showInfo is called here without a null check, so a ShowInfo handler must be
                    // subscribed before BeginDownload is called.
                    this.showInfo(total, total, GlobalData.languagestring.Downloadwait);
                    ExtractPaper();
                    return;
                }
                this.isStoped = false;
                LogHelper.Debug(url);
                client.DownloadProgressChanged += (sender, e) =>
                {
                    if (showInfo != null)
                    {
                        showInfo(total,e.BytesReceived, GlobalData.languagestring.Isdownloading);
                    }
                };
                client.DownloadDataCompleted += (sender, e) =>
                {
                    // isStoped is set before the error and cancel checks, so it is true whichever
                    // way the download ends.
                    isStoped = true;// 更改 是否停止为 T
                    if (e.Error != null)
                    {
                        MessageBox.Show(e.Error.Message,GlobalData.languagestring.Tips, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                    else
                    {
                        if (e.Cancelled) return;
                        this.showInfo(total, total, GlobalData.languagestring.Downloadwait);
                        byte[] data = e.Result;
                        // With FileMode.OpenOrCreate a longer leftover file would keep its
                        // trailing bytes. Existing files are normally caught by the check at the
                        // top of BeginDownload.
                        BinaryWriter writer = new BinaryWriter(new FileStream(filename, FileMode.OpenOrCreate));
                        writer.Write(data);
                        writer.Flush();
                        writer.Close();
                        ExtractPaper();
                    }
                };

                client.QueryString = ps;
                client.Encoding = Encoding.UTF8;
                client.DownloadDataAsync(new Uri(url));
            }
            catch (Exception ex)
            {
                LogHelper.Error("试卷下载失败。原因："+LogHelper.GetExceptionTrace(ex));
                MessageBox.Show(GlobalData.languagestring.Downloadfailed+":" + ex.Message);
                return;
            }
        }
        private void ExtractPaper()
        {
            // The old folder is deleted first so files from an earlier paper cannot mix with the
            // new one.
            String dir = GlobalData.GetFilePath(PagerFileType.ExamPackage);
            if (Directory.Exists(dir))
            {
                
                Directory.Delete(dir,true);
               
            }
            UZip.ExtractDir(GlobalData.GetFilePath(PagerFileType.paper), dir);
            if (this._DownloadCompleted!=null)
            {
                this._DownloadCompleted();
            }
           

        }
        public void Stop()
        {
            client.CancelAsync();
        }
    }
}
