using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using JalreLix.Common;
using JalreLix.Model;
using JalreLix.Utils;
using Newtonsoft.Json;

namespace JalreLix.Service
{
    /// <summary>
    /// 页面的 window.external：页面通过它调用客户端
    /// </summary>
    [ComVisible(true)]
    public class ClientService
    {
        private WebBrowser webBrowserMain;

        public ClientService(WebBrowser webBrowser)
        {
            webBrowserMain = webBrowser;
            webBrowserMain.DocumentCompleted += (sender, e) =>
            {
                if (webBrowserMain.Url.AbsoluteUri.EndsWith("result.html"))
                    new Result(webBrowserMain);
            };
        }

        /// <summary>
        /// 调节波形音量（百分比）
        /// </summary>
        public void ChangeSound(string value)
        {
            VolumeHelper.SetWaveVolume(int.Parse(value));
        }

        /// <summary>
        /// Returns "" once the server has answered the examinee, otherwise the text to show.
        /// </summary>
        public string Login(string examineeSn)
        {
            if (string.IsNullOrEmpty(examineeSn))
                return GlobalData.languagestring.InputExamineeSn;
            string reply = HttpHelper.PostWebRequest(GlobalData.GetWebAddress(WebAddressType.login), "examineeSn=" + HttpUtility.UrlEncode(examineeSn), Encoding.UTF8);
            if (reply == "")
                return GlobalData.languagestring.Loginfailed;
            if (!reply.StartsWith("{"))
                return reply;
            GlobalData.Userinfo = JsonConvert.DeserializeObject<UserInfo>(reply);
            return "";
        }

        /// <summary>
        /// 弹出考生信息、考试须知或考试提示（PageType 的名称）
        /// </summary>
        public void ShowMsgForm(string pageType)
        {
            using (MsgForm form = new MsgForm((PageType)Enum.Parse(typeof(PageType), pageType)))
                form.ShowDialog();
        }

        public void PagerDown()
        {
            GlobalData.MainForm.PagerDown();
        }

        public void BeginExam()
        {
            GlobalData.BeginSaveResult = true;
        }

        /// <summary>
        /// Loads the paper, applies the marks kept in NavBarMarked.xml and returns the left tree.
        /// </summary>
        public string GetPagerLeftTree()
        {
            string tree = GetPagerTree.GetPagerLeftTree();
            foreach (XmlNode question in PagerAttribute.AllQuestionNodes)
            {
                string id = question.Attributes["id"].Value;
                if (NavBarMarkedXmlHelper.GetNavBarState(id) == "True")
                    PagerAttribute.MarkQuestion(id);
            }
            return tree;
        }

        /// <summary>
        /// The tree entry of a question: the current one highlighted (an essay question in its own
        /// form), the others unselected.
        /// </summary>
        public string GetNavBarHtml(string id, string currentId)
        {
            if (id != currentId)
                return GetHtmlString.GetUnSelectHtmlString(id);
            if (PagerAttribute.GetItemTypeById(id) == PagerAttribute.ItemType.EssayQuestion.ToString())
                return GetHtmlString.GetListingHtmlString(id);
            return GetHtmlString.GetSelectHtmlString(id);
        }

        /// <summary>
        /// Makes the question current and returns its page; "" for an unknown id.
        /// </summary>
        public string GetQuestionHtml(string id)
        {
            XmlNode question = PagerAttribute.GetQuestionNodeById(id);
            if (question != null)
            {
                PagerAttribute.CurrentQuestion = question;
                PagerAttribute.CurrentQuestionType = question.ParentNode.ParentNode;
            }
            return GetQuestionString.GetQuestionHtmlString(id);
        }

        public string GetAnswer(string id)
        {
            return SaveResult.GetAnswerById(int.Parse(id));
        }

        public void SaveAnswer(string name, string value)
        {
            SaveResponse.Save(name, value);
        }

        /// <summary>
        /// Top, Previous, Next, Bottom or Skip; returns the id of the question that is then current.
        /// </summary>
        public string Navigate(string action)
        {
            switch (action)
            {
                case "Top":
                    PagerAttribute.Top();
                    break;
                case "Previous":
                    PagerAttribute.Previous();
                    break;
                case "Next":
                    PagerAttribute.Next(PagerAttribute.CurrentQuestion.Attributes["id"].Value);
                    break;
                case "Bottom":
                    PagerAttribute.Bottom();
                    break;
                case "Skip":
                    PagerAttribute.Skip();
                    break;
            }
            return PagerAttribute.CurrentQuestion.Attributes["id"].Value;
        }

        public void SetCanNav()
        {
            GlobalData.MainForm.SetCanNav();
        }

        public void MarkQuestion(string id)
        {
            PagerAttribute.MarkQuestion(id);
            NavBarMarkedXmlHelper.SaveNavBarState(id, "True");
        }

        public void RemoveMark(string id)
        {
            PagerAttribute.RemoveMark(id);
            NavBarMarkedXmlHelper.SaveNavBarState(id, "False");
        }

        /// <summary>
        /// The listening file at index in FilesList order as "question number|path", "" past the last.
        /// </summary>
        public string GetVoiceFile(int index)
        {
            if (FilesList.Voicelist == null)
                FilesList.GetFileList();
            if (index >= FilesList.Voicelist.Count)
                return "";
            VoiceFileInfo voice = FilesList.Voicelist[index];
            return voice.Number + "|" + voice.Filepath;
        }

        public void SaveListeningIndex(string index, string time)
        {
            SaveInfo.SaveListingIndex(index, time);
        }

        /// <summary>
        /// "index&amp;time" of the listening file to resume, "" when there is none.
        /// </summary>
        public string GetListeningIndex()
        {
            return SaveInfo.GetListingQuestionIndex();
        }

        /// <summary>
        /// 交卷：保存答案到服务器，显示成绩
        /// </summary>
        public void Submit()
        {
            SaveResult.SaveResultToServer();
            GlobalData.MainForm.GoToHtml("result");
        }

        public void CloseClient()
        {
            GlobalData.MainForm.Close();
        }
    }
}
