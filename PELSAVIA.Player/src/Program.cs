/*
 * Entry point. It enables visual styles, picks GDI over GDI+ for default text rendering, then runs
 * the main player window on an STA thread.
 */
using System;
using System.Media;
using System.Windows.Forms;
using Gnerx.Tools;
using PELSAVIA.Player;
namespace PELSAVIA.Player
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FMMain());
        }
    }
}
