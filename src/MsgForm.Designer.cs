using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace JalreLix
{
	[ComVisible(true)]
	public class MsgForm : Form
	{
	///   <summary>
	///   Required designer variable.
	///   </summary>
	private System.ComponentModel.IContainer components = null;
	public WebBrowser webBrowserMain;
		private Panel panel1;
		private PictureBox pictureBox1;
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
		private const int WM_SYSCOMMAND = 0x0112;
		private const int SC_MOVE = 0xF010;
		private const int HTCAPTION = 0x0002;
        public MsgForm(PageType infotype)
		{
			InitializeComponent();
			TopMost = true;
			switch (infotype)
			{
				case PageType.Instructions:

					this.Width = 1000;
					this.Height = 650;
					this.webBrowserMain.Url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Html/Instructions.html", UriKind.Absolute);
					break;
                case PageType.ExamTips://考试提示
                    this.Width = 1000;
					this.Height = 650;
                    this.webBrowserMain.Url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Html/ExamTips.html", UriKind.Absolute);
					break;
				case PageType.UserInfo://考生信息
                    webBrowserMain.Url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Html/userinfo.html", UriKind.Absolute);
					this.Width = 1000;
					this.Height = 650;
				 break;
			}
			webBrowserMain.ObjectForScripting = this;

		}
        private void webBrowserMain_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if (webBrowserMain.Url.AbsoluteUri.Contains("Instructions.html"))
			{
				new Model.InstructionsSinglePage(webBrowserMain);
			}
			else if (webBrowserMain.Url.AbsoluteUri.Contains("ExamTips.html"))
			{
				new Model.ExamTips(webBrowserMain);
			}

		}

		public void btnok()
		{
			Close();
		}
		public string GetExamineeInfo()
		{
			string pageinfo = JalreLix.Common.GlobalData.Userinfo.ExamineeSn + "|" + JalreLix.Common.GlobalData.Userinfo.EnName + "|" + JalreLix.Common.GlobalData.Userinfo.Sex + "|" +
				   JalreLix.Common.GlobalData.Userinfo.IdNumber + "|" + JalreLix.Common.GlobalData.Userinfo.ExamPointName + "|" + JalreLix.Common.GlobalData.Userinfo.SubjectName + "|" +
					JalreLix.Common.GlobalData.WebAddress + "/servlet/DownFile.do?photo=1&p=" + JalreLix.Common.GlobalData.Userinfo.PhotoUrl;
			return pageinfo;
		}
		public string GetLanguageStringproperty(string stringname)
		{
			System.Reflection.PropertyInfo myProperty = typeof(JalreLix.Model.LanguageString).GetProperty(stringname);
			return myProperty.GetValue(JalreLix.Common.GlobalData.languagestring, null).ToString();
		}

		private void pictureBox1_Click(object sender, EventArgs e)
		{
			Close();
		}


		///  <summary>
		///  Clean up any resources being used.
		///  </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgForm));
			this.webBrowserMain = new System.Windows.Forms.WebBrowser();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// webBrowserMain
			// 
			this.webBrowserMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserMain.IsWebBrowserContextMenuEnabled = false;
			this.webBrowserMain.Location = new System.Drawing.Point(2, 18);
			this.webBrowserMain.Margin = new System.Windows.Forms.Padding(1);
			this.webBrowserMain.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowserMain.Name = "webBrowserMain";
			this.webBrowserMain.ScrollBarsEnabled = false;
			this.webBrowserMain.Size = new System.Drawing.Size(1196, 640);
			this.webBrowserMain.TabIndex = 1;
			this.webBrowserMain.WebBrowserShortcutsEnabled = false;
			this.webBrowserMain.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserMain_DocumentCompleted);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(2, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1196, 16);
			this.panel1.TabIndex = 2;
			this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.pictureBox1.Image = global::JalreLix.Properties.Resources.close;
			this.pictureBox1.Location = new System.Drawing.Point(1180, 0);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(16, 16);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// MsgForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.SteelBlue;
			this.ClientSize = new System.Drawing.Size(1200, 660);
			this.Controls.Add(this.webBrowserMain);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MsgForm";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Instructions";
			this.Load += new System.EventHandler(this.MsgForm_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			ReleaseCapture();
			SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE | HTCAPTION, 0);
		}

		private void MsgForm_Load(object sender, EventArgs e)
		{
			Location = new Point(Location.X, Location.Y + 45);
		}
	}
}
