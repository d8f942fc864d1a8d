// Stand-in for the maker's Gnerx password prompt, written from how the shell calls it.
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>Asks for a password in a masked box.</summary>
    public class FMInputPassword : FMDialog
    {
        private readonly TextBox m_password = new TextBox { UseSystemPasswordChar = true };

        private FMInputPassword(string title)
            : base(title, 320, 120)
        {
            var panel = new Panel { Padding = new Padding(12) };
            m_password.Dock = DockStyle.Top;
            panel.Controls.Add(m_password);
            AddContent(panel);
            ActiveControl = m_password;
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        /// <summary>The typed password, or null when the user cancels.</summary>
        public static string Ask(string title)
        {
            using (var form = new FMInputPassword(title))
                return form.ShowModal() ? form.m_password.Text : null;
        }
    }
}
