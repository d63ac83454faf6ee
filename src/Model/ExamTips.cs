using System.Windows.Forms;
using JalreLix.Common;

namespace JalreLix.Model
{
	public class ExamTips : PopupPage
	{
		/// <summary>
		/// Must run after the page has loaded, like InstructionsSinglePage: writes the exam tips
		/// into the "ExamTips" element.
		/// </summary>
		public ExamTips(WebBrowser webBrowser)
		{
			HtmlDocument document = webBrowser.Document;
			document.All["ExamTips"].InnerHtml = GlobalData.languagestring.ExamTips;
		}
	}
}
