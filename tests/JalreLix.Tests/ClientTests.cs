using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JalreLix.Common;
using JalreLix.Controls;
using JalreLix.Service;
using JalreLix.Threads;
using JalreLix.Utils;
using Xunit;
using static JalreLix.Tests.ExamServer;

namespace JalreLix.Tests
{
    /// <summary>
    /// The window, the lock-down, the volume and the input method.
    /// </summary>
    public class ClientTests
    {
        [DllImport("winmm.dll")]
        private static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);

        private static MainForm OpenMainForm()
        {
            Start();
            var form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void StartOpensTheExamWindowAndClosingCleansUp()
        {
            var form = OpenMainForm();
            Directory.CreateDirectory(GlobalData.GetFilePath(PagerFileType.ExamPackage));

            Assert.False(form.IsDisposed);
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.Equal(2, Field<ToolStrip>(form, "toolStrip1").Items.Count);
            // Mono's WebBrowser has no engine and keeps no Url: the start page is checked as shipped.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Html/index.html")));
            Assert.IsType<ClientService>(form.webBrowserMain.ObjectForScripting);
            Assert.Same(form, GlobalData.MainForm);
            Assert.True(GlobalData.ServerTimer.Enabled);

            form.Close();
            Assert.False(GlobalData.ServerTimer.Enabled);
            Assert.False(Field<bool>(GlobalData.KillProcessThread, "runStatus"));
            Assert.False(Directory.Exists(GlobalData.GetFilePath(PagerFileType.ExamPackage)));
        }

        [Fact]
        public void HookSwallowsTheKeysThatLeaveTheExamOnly()
        {
            var win = new ShieldingHotkey.KBDLLHOOKSTRUCT { vkCode = (int)Keys.LWin };
            var altTab = new ShieldingHotkey.KBDLLHOOKSTRUCT { vkCode = (int)Keys.Tab, flags = 0x20 };
            var altF4 = new ShieldingHotkey.KBDLLHOOKSTRUCT { vkCode = (int)Keys.F4, flags = 0x20 };
            var tab = new ShieldingHotkey.KBDLLHOOKSTRUCT { vkCode = (int)Keys.Tab };
            var letter = new ShieldingHotkey.KBDLLHOOKSTRUCT { vkCode = (int)Keys.A, flags = 0x20 };

            Assert.Equal(1, ShieldingHotkey.HookCallback(0, IntPtr.Zero, ref win));
            Assert.Equal(1, ShieldingHotkey.HookCallback(0, IntPtr.Zero, ref altTab));
            Assert.Equal(1, ShieldingHotkey.HookCallback(0, IntPtr.Zero, ref altF4));
            Assert.Equal(0, ShieldingHotkey.HookCallback(0, IntPtr.Zero, ref tab));
            Assert.Equal(0, ShieldingHotkey.HookCallback(0, IntPtr.Zero, ref letter));
            // A negative code is handed on untouched.
            Assert.Equal(0, ShieldingHotkey.HookCallback(-1, IntPtr.Zero, ref win));
        }

        [Fact]
        public void KillProcessThreadClosesAProcessTheSettingNames()
        {
            // "wordpad" stands in the Process setting as the alias of notepad.
            Assert.Equal("wordpad", GlobalData.Process["notepad"]);
            string probe = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "wordpad");
            Directory.CreateDirectory(Path.GetDirectoryName(probe));
            File.Copy("/bin/sleep", probe);
            Process.Start("chmod", "+x " + probe).WaitForExit();
            var process = Process.Start(probe, "30");

            var killer = new KillProcessThread();
            killer.Start();
            bool exited = process.WaitForExit(5000);
            killer.Stop();

            Assert.True(exited);
        }

        [Fact]
        public void SoundButtonOpensTheBarThatSetsTheWaveVolume()
        {
            var form = OpenMainForm();
            var popup = Field<Popup>(form, "host");
            Field<ToolStrip>(form, "toolStrip1").Items["changesound"].PerformClick();
            Application.DoEvents();
            Assert.True(popup.Visible);

            var trackBar = (CSharpWin.TrackBarEx)((ToolStripControlHost)popup.Items[0]).Control;
            trackBar.Value = 40;

            uint volume;
            waveOutGetVolume(IntPtr.Zero, out volume);
            Assert.Equal(0xCCCCCCCCu, volume);
            form.Close();
        }

        [Fact]
        public void ChoosingAnInputLanguageUpdatesTheButton()
        {
            var form = OpenMainForm();
            var menu = Field<ContextMenuStrip>(form, "contextMenuStrip1");
            var button = Field<ToolStripButton>(form, "ToolBtn");
            Assert.NotEmpty(menu.Items);

            var item = (ToolStripMenuItem)menu.Items[menu.Items.Count - 1];
            item.PerformClick();

            Assert.True(item.Checked);
            Assert.Equal(item.Text, button.ToolTipText);
            Assert.Equal(((InputLanguage)item.Tag).Handle, Application.CurrentInputLanguage.Handle);
            form.Close();
        }
    }
}
