using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JalreLix.Utils;
using System.Collections.Specialized;
using JalreLix.Common;
using System.Text;
using System.IO;
using System.Web;
using System.Collections.Generic;
using JalreLix.Service;
using JalreLix.Controls;
using JalreLix.Properties;
using System.Drawing.Imaging;
using System.Threading;

namespace JalreLix
{
    [ComVisible(true)]
    public class MainForm : Form
    {
        private ClientService clientService;
        JalreLix.Controls.Popup host;
        private DownLoad download;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton ToolBtn;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        public System.Windows.Forms.WebBrowser webBrowserMain;
        private System.Windows.Forms.ToolStripButton changesound;
        /// <summary>
        /// 防止播放音频流会触发后退操作（在点后退的时候Cancel=true即可，其他导航操作不起作用）
        /// </summary>
        private bool isBackspace = false;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public MainForm()
        {
            InitializeComponent();
            Load += new EventHandler(MainForm_Load);
            FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
            Activated += new EventHandler(MainForm_Activated); 

            //保存结果到服务器线程
            var thread = new Thread(() =>
            {
                while (true)
                {
                    if (GlobalData.BeginSaveResult)
                    {
                        SaveResult.SaveResultToServer();
                    }
                    else
                    {
                        if (GlobalData.Userinfo != null && !string.IsNullOrEmpty(GlobalData.Userinfo.ExamineeSn))
                            SaveResult.UpdateClientConnect(GlobalData.Userinfo.ExamineeSn);
                    }

                    Thread.Sleep(60000);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                //开启屏蔽快捷键
                ShieldingHotkey.proc = new ShieldingHotkey.HookHandlerDelegate(ShieldingHotkey.HookCallback);
                ShieldingHotkey.mainform = this;
                ShieldingHotkey.BeginShield();

                //初始化全局变量
                GlobalData.InitData();

                GlobalData.BeginTime = GlobalData.ServerCurrentTime.AddMonths(60000);

                //开启关闭进程线程
                GlobalData.KillProcessThread = new Threads.KillProcessThread();
                GlobalData.KillProcessThread.Start();

                //程序入口页面
                webBrowserMain.Url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Html/index.html", UriKind.Absolute);

                toolStrip1.Location = new Point(Right - toolStrip1.Width - 10, Bottom - toolStrip1.Height);

                clientService = new ClientService(webBrowserMain);
                webBrowserMain.ObjectForScripting = clientService;

                GlobalData.MainForm = this;

                for (int i = 0; i < 50; i++)
                {
                    VolumeHelper.VolumeDown();
                }
                for (int i = 0; i < 25; i++)
                {
                    VolumeHelper.VolumeUp();
                }

                GetInputMethod getinput = new GetInputMethod(toolStrip1, ToolBtn, contextMenuStrip1, this);
                getinput.InitMenus();

                /*声音调节条*/
                CSharpWin.TrackBarEx trackBar = new CSharpWin.TrackBarEx();
                trackBar.Orientation = System.Windows.Forms.Orientation.Vertical;
                trackBar.TickStyle = System.Windows.Forms.TickStyle.Both;
                trackBar.ValueChanged += new System.EventHandler(trackBar_ValueChanged);
                trackBar.Maximum = 50;
                trackBar.Value = 25;//设置初始值为25

                host = new JalreLix.Controls.Popup(trackBar);
                host.Height = 200;
                host.Width = 45;
                host.Opacity = 0.6;

            }
            catch (Exception ex)
            {
                LogHelper.Error(LogHelper.GetExceptionTrace(ex));
                MessageBox.Show(ex.Message);
                Close();
            }
        }
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (JalreLix.Common.GlobalData.KillProcessThread != null)
            {
                JalreLix.Common.GlobalData.KillProcessThread.Stop();
            }
            if (JalreLix.Common.GlobalData.ServerTimer != null)
            {
                JalreLix.Common.GlobalData.ServerTimer.Stop();
            }
            if (download != null && !download.isStoped) download.Stop();
        }
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            #region 删除aduio_cache
            try
            {
                Directory.Delete(JalreLix.Common.GlobalData.GetFilePath(JalreLix.Common.PagerFileType.ExamPackage), true);
            }
            catch (Exception)
            {
            }
            #endregion
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            toolStrip1.Location = new Point(Right - toolStrip1.Width - 10, Bottom - toolStrip1.Height);
        }

        /// <summary>
        /// 导航正在进行之前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowserMain_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (isBackspace)
            {
                e.Cancel = true;
            }
        }

        public void SetCanNav()
        {
            isBackspace = false;
        }

        /// <summary>
        /// 窗体预览键发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowserMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            string url = webBrowserMain.Url.ToString();
            if (!url.ToLower().EndsWith("index.html") && !url.ToLower().EndsWith("login.html"))
            {
                if (e.KeyCode == Keys.Back)
                {
                    isBackspace = true;
                }
                else
                {
                    isBackspace = false;
                }
            }
        }

        /// <summary>
        /// 声音调节弹窗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changesound_Click(object sender, EventArgs e)
        {
            host.Show(toolStrip1, true);

        }


        /// <summary>
        /// 声音值改变时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_ValueChanged(object sender, EventArgs e)
        {
            CSharpWin.TrackBarEx trackBar = sender as CSharpWin.TrackBarEx;
            clientService.ChangeSound((trackBar.Value * 2).ToString());
        }

        public void GoToHtml(string htmlName)
        {
            this.webBrowserMain.Url = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Html/" + htmlName + ".html", UriKind.Absolute);
        }

        #region 下载试卷

        public void PagerDown()
        {
            //开启线程
            var thread = new Thread(BeginDownLoad);
            thread.IsBackground = true;
            thread.Start();

        }
        private void BeginDownLoad()
        {
            string path = GlobalData.GetFilePath(PagerFileType.paper);
            long paperSize = 0;
            if (!File.Exists(path))
            {
                #region 获取试卷大小

                string getpapersize = GlobalData.GetWebAddress(WebAddressType.getPaperSize);
                string postparam = "subjectName=" + HttpUtility.UrlEncode(GlobalData.Userinfo.SubjectName);
                string response = HttpHelper.PostWebRequest(getpapersize, postparam, Encoding.UTF8);
                if ("试卷不存在" == response)
                {
                    MessageBox.Show(GlobalData.languagestring.Examdoesnotexist);
                    return;
                }
                // An empty reply (the server out of reach) or any other text is no size.
                if (!long.TryParse(response, out paperSize))
                {
                    MessageBox.Show(GlobalData.languagestring.Downloadfailed);
                    return;
                }
                #endregion
            }
            else
            {
                paperSize = new FileInfo(path).Length;
            }
            download = new DownLoad();

            #region 进度界面显示

            download.ShowInfo += new DownLoad.ShowDownLoadInfo((total, current, statusText) =>
            {
                try
                {
                    this.Invoke((Action)(() =>
                    {
                        var processValue = ((int)((current * 100.0F) / total)).ToString();
                        var processWidth = (((float)current / total) * 417.0F).ToString();
                        webBrowserMain.Document.InvokeScript("ChangeDownloadStatus", new object[] { statusText, processValue, processWidth, false });
                    }));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    LogHelper.Error(LogHelper.GetExceptionTrace(ex));
                }

            });

            #endregion

            #region 下载完成时发生
            download.DownloadCompleted += new DownLoad.DownloadCompletedEventHandle(() =>
            {
                this.BeginInvoke((Action)(() =>
                {
                    var status = GlobalData.languagestring.Nextstepfortheexam;
                    var processValue = "100";
                    var processWidth = "417";
                    webBrowserMain.Document.InvokeScript("ChangeDownloadStatus", new object[] { status, processValue, processWidth, true });
                }));
            });
            #endregion



            var url = GlobalData.WebAddress + "/servlet/DownPaper.do";
            var param = new NameValueCollection();
            int subjectid = 0;
            switch (GlobalData.Userinfo.SubjectName)
            {
                case "HSK一级":
                    subjectid = 1;
                    break;
                case "HSK二级":
                    subjectid = 2;
                    break;
                case "HSK三级":
                    subjectid = 3;
                    break;
                case "HSK四级":
                    subjectid = 4;
                    break;
                case "HSK五级":
                    subjectid = 5;
                    break;
                case "HSK六级":
                    subjectid = 6;
                    break;
                case "HSKK(初级)":
                    subjectid = 7;
                    break;
                case "HSKK(中级)":
                    subjectid = 8;
                    break;
                case "HSKK(高级)":
                    subjectid = 9;
                    break;
                case "YCT一级":
                    subjectid = 10;
                    break;
                case "YCT二级":
                    subjectid = 11;
                    break;
                case "YCT三级":
                    subjectid = 12;
                    break;
                case "YCT四级":
                    subjectid = 13;
                    break;
                case "YCT(初级)":
                    subjectid = 14;
                    break;
                case "YCT(中级)":
                    subjectid = 15;
                    break;
            }
            param.Add("p", HttpUtility.UrlEncode(subjectid.ToString()));
            download.BeginDownload(url, param, path, paperSize);


        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.webBrowserMain = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolBtn = new System.Windows.Forms.ToolStripButton();
            this.changesound = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowserMain
            // 
            this.webBrowserMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserMain.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserMain.Location = new System.Drawing.Point(0, 0);
            this.webBrowserMain.Margin = new System.Windows.Forms.Padding(1);
            this.webBrowserMain.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserMain.Name = "webBrowserMain";
            this.webBrowserMain.ScrollBarsEnabled = false;
            this.webBrowserMain.Size = new System.Drawing.Size(981, 421);
            this.webBrowserMain.TabIndex = 0;
            this.webBrowserMain.WebBrowserShortcutsEnabled = false;
            this.webBrowserMain.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserMain_Navigating);
            this.webBrowserMain.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowserMain_PreviewKeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(243, 254, 253);
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolBtn,
            this.changesound});
            this.toolStrip1.Location = new System.Drawing.Point(758, 378);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(63, 33);
            this.toolStrip1.TabIndex = 1;
            // 
            // ToolBtn
            // 
            this.ToolBtn.AutoSize = false;
            this.ToolBtn.BackgroundImage = global::JalreLix.Properties.Resources.input;
            this.ToolBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ToolBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolBtn.Name = "ToolBtn";
            this.ToolBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.ToolBtn.Size = new System.Drawing.Size(30, 30);
            this.ToolBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // changesound
            // 
            this.changesound.AutoSize = false;
            this.changesound.BackgroundImage = global::JalreLix.Properties.Resources.audacity_3;
            this.changesound.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.changesound.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changesound.Image = global::JalreLix.Properties.Resources.audacity_3;
            this.changesound.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changesound.Margin = new System.Windows.Forms.Padding(0);
            this.changesound.Name = "changesound";
            this.changesound.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.changesound.Size = new System.Drawing.Size(30, 30);
            this.changesound.Click += new System.EventHandler(this.changesound_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(981, 421);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.webBrowserMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.HangulFull;
            this.Name = "MainForm";
            this.Text = "汉考";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
