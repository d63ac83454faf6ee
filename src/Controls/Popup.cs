using System.Drawing;
using System.Windows.Forms;

namespace JalreLix.Controls
{
    /// <summary>
    /// 弹出层：承载一个控件的下拉窗口
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        private ToolStripControlHost host;

        public Popup(Control content)
        {
            AutoSize = false;
            Padding = Padding.Empty;
            host = new ToolStripControlHost(content);
            host.AutoSize = false;
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            Items.Add(host);
        }

        /// <summary>
        /// Opens the popup over the control, centred on it when center is true, else at its left edge.
        /// </summary>
        public void Show(Control control, bool center)
        {
            host.Size = Size;
            Show(control, new Point(center ? (control.Width - Width) / 2 : 0, -Height));
        }
    }
}
