using System;
using System.Windows.Forms;

namespace JalreLix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
