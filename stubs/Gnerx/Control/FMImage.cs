// Stand-in for the maker's Gnerx image viewer, written from how the editor calls it.
using System.Drawing;
using System.Windows.Forms;
using Gnerx.Tools.Presentation.Display.Abstract;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>Shows an image at its full size, scrollable when larger than the dialog.</summary>
    public class FMImage : FMDialog
    {
        private FMImage(string title, Image image)
            : base(title, 640, 480)
        {
            var panel = new Panel { AutoScroll = true, BackColor = Color.White };
            panel.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize });
            AddContent(panel);
            AddButton("OK", DialogResult.OK);
            CancelButton = AcceptButton;
        }

        /// <summary>Shows image in a modal dialog; nothing happens for a null image.</summary>
        public static void ShowModal(string title, GImage image)
        {
            if (image == null)
                return;
            using (var form = new FMImage(title, image.ToImage()))
                form.ShowModal();
        }
    }
}
