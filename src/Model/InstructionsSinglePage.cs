using System.Windows.Forms;
using JalreLix.Common;

namespace JalreLix.Model
{
	public class InstructionsSinglePage : PopupPage
	{
		WebBrowser webBrowserMain;
		public HtmlElement txttitleInstructions { get; set; }   //弹出窗体的标题
		public HtmlElement txtidinstructions { get; set; }    //文本描述
		public HtmlElement btnok { get; set; }

		/// <summary>
		/// Must run after the page has loaded. Nothing checks the looked-up elements for null, so a
		/// missing "Instructions" element makes GetInstructions throw.
		/// </summary>
		public InstructionsSinglePage(WebBrowser webBrowser)
		{
			this.webBrowserMain = webBrowser;
			HtmlDocument document = webBrowserMain.Document;
			txtidinstructions = document.All["Instructions"];
            btnok = document.All["btnok"];
            
			this.GetInstructions();
		}
		private void GetInstructions()
		{
			txtidinstructions.InnerHtml = GlobalData.Notice;
		}

	}
}
