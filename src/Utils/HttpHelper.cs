/*
 * Sends HTTP requests with HttpWebRequest and returns the response body as a string: a plain GET,
 * a form-encoded POST and an XML POST for SOAP-style calls. Each method catches every exception,
 * writes its message and stack trace through LogHelper.Error, and then returns what it has, which
 * is an empty string when the request or read fails. None of them checks the status code itself;
 * an error status that makes GetResponse throw ends in the catch.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace JalreLix.Utils
{
    /// <summary> 
    /// Http操作类 
    /// </summary> 
    public class HttpHelper
    {
        /// <summary>
        /// The body is decoded by StreamReader's default UTF-8 reading, which only detects a byte
        /// order mark, whatever charset the server declares.
        /// </summary>
        public static String GetResult(String webaddress)
        {
            try
            {
                HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(webaddress);                //创建WebRequest对象   
                using (HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse())    //返回Web请求的响应   
                using (Stream receiveStream = myHttpWebResponse.GetResponseStream())                          //创建Stream对象   
                using (StreamReader readerOfStream = new StreamReader(receiveStream))                           //用StreamReader对象输出请求的返回数据
                    return readerOfStream.ReadToEnd();
            }
            catch (Exception ex)
            {

                LogHelper.Error(LogHelper.GetExceptionTrace(ex));
                // Callers get "" both for a failure and for an empty body.
                return "";

            }
        }

        /// <summary> 
        /// 提交POST请求 
        /// </summary> 
        /// <param name="postUrl">POST 请求路径</param> 
        /// <param name="paramData">POST 参数</param> 
        /// <param name="dataEncode">编码</param> 
        /// <returns>返回请求响应值</returns> 
        public static string PostWebRequest(string postUrl, string paramData, Encoding dataEncode)
        {
            string ret = string.Empty;
            try
            {
                // ContentLength must be the byte count in dataEncode, not the character count, so
                // the body is encoded first; in UTF-8 a Chinese character takes three bytes.
                // paramData is sent as is, so it must already be in escaped name=value&name=value
                // form.
                byte[] byteArray = dataEncode.GetBytes(paramData); //转化 
                HttpWebRequest webReq = (HttpWebRequest)WebRequest.Create(new Uri(postUrl));
                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                webReq.ContentLength = byteArray.Length;

                // Disposing the request stream before GetResponse completes the body, and exactly
                // ContentLength bytes must be written to it.
                using (Stream newStream = webReq.GetRequestStream())
                    newStream.Write(byteArray, 0, byteArray.Length);//写入参数 


                using (HttpWebResponse response = (HttpWebResponse)webReq.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    ret = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogHelper.GetExceptionTrace(ex));
            }
            return ret;
        }

        /// <summary>
        /// 用户端通过Soap协议与服务器进行XML通信
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="xdoc">Soap的Xml封包</param>
        /// <returns>返回Xml格式的字符串</returns>
        public static string PostXml(string url, XmlDocument xdoc)
        {
            StreamReader myStreamReader = null;
            StringBuilder strbd = new StringBuilder();
            string retString = string.Empty;
            string sRequest = string.Empty;
            try
            {
                sRequest = xdoc.OuterXml;
                // Length is the byte count of the UTF-8 text, so characters outside ASCII are sent
                // as they are.
                UTF8Encoding encoding = new UTF8Encoding();
                int length = encoding.GetByteCount(sRequest);
                //通信处理

                HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                myHttpWebRequest.Method = "POST";  //HTTP方法为POST
                // Timeout is in milliseconds and limits both getting the request stream and
                // GetResponse. A slow server therefore leads to a logged error and an empty
                // result.
                myHttpWebRequest.Timeout = 3000;   //连接时间设置为3秒
                myHttpWebRequest.ContentType = "text/xml";  //Soap标准Http的ContentType为"text/xml"
                myHttpWebRequest.Credentials = CredentialCache.DefaultNetworkCredentials;//取得或设置验证请求的安全性凭据

                myHttpWebRequest.ContentLength = length;   //数据的长度，即Xml字节的长度

                // bytes comes from the same encoder as length, so writing length bytes sends the
                // whole array.
                byte[] bytes = encoding.GetBytes(sRequest);
                using (Stream requestStream = myHttpWebRequest.GetRequestStream())
                    requestStream.Write(bytes, 0, length); //将请求数据写入发送流

                // 从服务器取回应答信息
                HttpWebResponse response = (HttpWebResponse)myHttpWebRequest.GetResponse();

                myStreamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);//返回的value内容


                string info = myStreamReader.ReadToEnd();
                // AppendLine("\n") puts a newline and a line break before the body, and
                // AppendLine(info) adds a line break after it. Callers therefore get the body
                // surrounded by line breaks, not the raw response.
                strbd.AppendLine("\n");
                strbd.AppendLine(info);

                //关闭连接
                if (myStreamReader != null)
                {
                    myStreamReader.Close();
                    myStreamReader = null;
                }
            }
            catch (Exception exp)
            {
                LogHelper.Error(LogHelper.GetExceptionTrace(exp));
            }
            finally
            {
                // The result is taken in finally, so after a failure it holds whatever was
                // appended before the exception, normally nothing.
                retString = strbd.ToString();

                if (myStreamReader != null)
                {
                    myStreamReader.Dispose();
                }
            }

            return retString;
        }

    }
}
