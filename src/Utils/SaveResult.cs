using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Linq;
using JalreLix.Common;

namespace JalreLix.Utils
{
    /// <summary>
    /// 考生答案：保存到服务器，与标准答案比较
    /// </summary>
    public class SaveResult
    {
        /// <summary>
        /// Posts every response id of the paper with its saved value ("" where there is none).
        /// Runs on MainForm's background thread, so any failure is only logged.
        /// </summary>
        public static void SaveResultToServer()
        {
            try
            {
                XElement root = new XElement("Result", PagerAttribute.GetQuestionNumber()
                    .Select(id => new XElement("Response", new XAttribute("id", id), GetSavedValue(id))));
                string param = "examineeSn=" + HttpUtility.UrlEncode(GlobalData.Userinfo.ExamineeSn) + "&result=" + HttpUtility.UrlEncode(root.ToString());
                HttpHelper.PostWebRequest(GlobalData.GetWebAddress(WebAddressType.saveResult), param, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogHelper.GetExceptionTrace(ex));
            }
        }

        /// <summary>
        /// 客户端心跳
        /// </summary>
        public static void UpdateClientConnect(string examineeSn)
        {
            HttpHelper.PostWebRequest(GlobalData.GetWebAddress(WebAddressType.clientConnect), "examineeSn=" + HttpUtility.UrlEncode(examineeSn), Encoding.UTF8);
        }

        /// <summary>
        /// 标准答案的根节点
        /// </summary>
        public static XmlNode GetRightResultRootNode()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(GlobalData.GetFilePath(PagerFileType.RightResult));
            return doc.DocumentElement;
        }

        /// <summary>
        /// The saved answer of the question: the value of each RESPONSE id that its Response
        /// attribute names, joined with ':' in that order; "" for an unknown question.
        /// </summary>
        public static string GetAnswerById(int questionId)
        {
            return string.Join(":", PagerAttribute.GetResponseNameById(questionId.ToString()).Split(':')
                .Where(name => name.Contains("RESPONSE")).Select(name => GetSavedValue(name.Split('_')[1])));
        }

        private static string GetSavedValue(string responseId)
        {
            string value;
            return SaveResponse.Response.TryGetValue(responseId, out value) ? value : "";
        }
    }
}
