// Stand-in for the maker's Gnerx dialogs, written from how the two programs call them.
using System.Drawing;
using System.Windows.Forms;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>The frame shared by the dialogs: a title bar on top, a row of buttons at the bottom.</summary>
    public class FMDialog : FMNoTitleForm
    {
        private readonly FlowLayoutPanel m_buttons;

        public FMDialog(string title, int width, int height)
        {
            var titleBar = new CtrlTitleBar { Title = title, GripStyle = ToolStripGripStyle.Hidden };
            m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };
            Controls.Add(m_buttons);
            Controls.Add(titleBar);
            SetTitleBar(titleBar);
            ClientSize = new Size(width, height);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ShowIcon = false;
        }

        /// <summary>Adds a button at the right of the row; OK becomes the accept button, Cancel the cancel button.</summary>
        protected void AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result, FlatStyle = FlatStyle.Flat };
            m_buttons.Controls.Add(button);
            if (result == DialogResult.OK)
                AcceptButton = button;
            if (result == DialogResult.Cancel)
                CancelButton = button;
        }

        /// <summary>Adds the main content, filling the space between the title bar and the buttons.</summary>
        protected void AddContent(System.Windows.Forms.Control content)
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            content.BringToFront();
        }

        /// <summary>Shows the dialog themed, centred on the active or last opened form; true when closed with OK.</summary>
        protected bool ShowModal()
        {
            GThemeApparence.ApplyTo(this);
            Form owner = Form.ActiveForm ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null);
            if (owner == null)
                StartPosition = FormStartPosition.CenterScreen;
            return ShowDialog(owner) == DialogResult.OK;
        }
    }
}
