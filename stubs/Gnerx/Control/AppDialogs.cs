// Stand-in for the maker's Gnerx text input dialogs, written from how the editor calls them.
using System.Windows.Forms;
using Gnerx.Tools.Control.WinForm;

namespace Gnerx.AppFramework.WinForm
{
    /// <summary>A multi-line text editor in a dialog; one instance can be shown many times.</summary>
    public class FMInputBox : FMDialog
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Vertical };

        public FMInputBox()
            : base("Edit", 560, 400)
        {
            AddContent(m_text);
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        /// <summary>The text as the user left it.</summary>
        public string TextData => m_text.Text;

        /// <summary>Shows text for editing; true when the user confirms with OK.</summary>
        public bool ShowAndEdit(string text)
        {
            m_text.Text = text?.Replace("\r\n", "\n").Replace("\n", "\r\n");
            ActiveControl = m_text;
            return ShowModal();
        }
    }

    /// <summary>Confirmation of a new password.</summary>
    public static class FMPasswordChange
    {
        /// <summary>
        /// Asks the user to type newPassword again; true only when it matches and is confirmed.
        /// The placeholder shown for a hidden password is never accepted as a new one.
        /// </summary>
        public static bool ShowAndConfirm(string title, string hiddenPlaceholder, string newPassword)
        {
            if (newPassword == hiddenPlaceholder)
                return false;
            string typed = FMInputPassword.Ask(title);
            return typed != null && typed == (newPassword ?? string.Empty);
        }
    }

    /// <summary>Asks for the address and credentials of a server.</summary>
    public class FMConnection : FMDialog
    {
        private readonly TextBox m_uri = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_login = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };

        public FMConnection()
            : base("Connection", 420, 180)
        {
            var table = new TableLayoutPanel { ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, "Address", m_uri);
            AddRow(table, "Login", m_login);
            AddRow(table, "Password", m_password);
            AddContent(table);
            AddButton("Cancel", DialogResult.Cancel);
            AddButton("OK", DialogResult.OK);
        }

        public string URI { get { return m_uri.Text; } set { m_uri.Text = value; } }
        public string Login { get { return m_login.Text; } set { m_login.Text = value; } }
        public string Password { get { return m_password.Text; } set { m_password.Text = value; } }

        private static void AddRow(TableLayoutPanel table, string label, TextBox box)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
        }

        /// <summary>Shows the dialog; true when the user confirms with OK.</summary>
        public bool ShowAndChoose()
        {
            ActiveControl = m_uri;
            return ShowModal();
        }
    }
}
