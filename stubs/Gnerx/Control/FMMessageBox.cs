// Stand-in for the maker's Gnerx message box, written from how the two programs call it.
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>The programs' message box; this stand-in shows the system one.</summary>
    public static class FMMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, buttons, icon, defaultButton);
        }
    }
}
