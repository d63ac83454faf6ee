// Stand-in for CSharpWin.TrackBarEx of the outside CSharpWin control library, which no registry
// serves: MainForm uses only TrackBar's own members, so a plain TrackBar does the work.
using System.Windows.Forms;

namespace CSharpWin
{
    public class TrackBarEx : TrackBar
    {
    }
}
