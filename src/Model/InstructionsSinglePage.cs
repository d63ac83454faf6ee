using System.Windows.Forms;
using JalreLix.Common;

namespace JalreLix.Model
{
	public class InstructionsSinglePage : Clock_center
	{
		WebBrowser webBrowserMain;
		public HtmlElement txttitleInstructions { get; set; }   //弹出窗体的标题
		public HtmlElement txtidinstructions { get; set; }    //文本描述
		public HtmlElement btncancal { get; set; }

		/// <summary>
		/// Must run after the page has loaded. Nothing checks the looked-up elements for null, so a
		/// missing "Instructions" element makes Getins throw.
		/// </summary>
		public InstructionsSinglePage(WebBrowser webBrowser)
		{
			this.webBrowserMain = webBrowser;
			HtmlDocument document = webBrowserMain.Document;
			txtidinstructions = document.All["Instructions"];
            btncancal = document.All["btnok"];
            
			this.Getins();
		}
		private void Getins()
		{
			txtidinstructions.InnerHtml = GlobalData.Notice;
		}

	}
}
