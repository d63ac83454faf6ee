using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

namespace JalreLix.Utils
{
    /// <summary>
    /// Resumes a download by appending to the existing file and requesting only the bytes after its
    /// current length.
    /// </summary>
    public class DownLoadPager
    {
        string downloadaddress = "";

        public DownLoadPager()
        {
        }

        public bool DownloadFile(string strFileName)
        {
            //打开上次下载的文件
            bool isSuccess = false;
            long lStartPos = 0;
            FileStream fs;
            WebResponse myResponse = null;
            if (File.Exists(strFileName))
            {
                fs = File.OpenWrite(strFileName);
                lStartPos = fs.Length;
                // OpenWrite starts at position 0, so seeking by the file length moves to the end,
                // and new bytes are appended instead of overwriting.
                fs.Seek(lStartPos, SeekOrigin.Current); //移动文件流中的当前指针
            }
            else
            {
                fs = new FileStream(strFileName, FileMode.Create);
                lStartPos = 0;
            }

            try
            {
                //打开网络连接
                HttpWebRequest myRequest = (HttpWebRequest)HttpWebRequest.Create(downloadaddress);
                if (lStartPos > 0)
                    myRequest.AddRange((int)lStartPos); //设置Range值//向服务器请求,获得服务器的回应数据流
                myResponse = myRequest.GetResponse();
                Stream myStream = myResponse.GetResponseStream();

                byte[] btContent = new byte[512];
                int intSize = 0;
                // A network response stream has no Length; the response gives it.
                long contentLength = myResponse.ContentLength;
                intSize = myStream.Read(btContent, 0, 512);
                while (intSize > 0)
                {
                    fs.Write(btContent, 0, intSize);
                    intSize = myStream.Read(btContent, 0, 512);
                }
                //完成之后关闭流
                fs.Close();
                myStream.Close();
                isSuccess = true;
            }
            catch (Exception ex)
            {
                fs.Close();
                if (myResponse != null) myResponse.Close();
                isSuccess = false;
                LogHelper.Error(ex.Message + ex.Source);
            }

            return isSuccess;
        }
    }
}
