// Stand-in for the maker's Gnerx about box, written from how the shell calls it.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Gnerx.AppFramework;

namespace Gnerx.Tools.Control.WinForm
{
    /// <summary>Shows the logo, product, version, links and conditions of a program.</summary>
    public class FMAbout : FMDialog
    {
        private FMAbout(GApplicationConfig config)
            : base("About " + config.Product, 520, 420)
        {
            AddContent(new TextBox { Text = config.Conditions?.Replace("\r\n", "\n").Replace("\n", "\r\n"), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BackColor = Color.White });
            var header = new Panel { Dock = DockStyle.Top, Height = 120 };
            var info = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            info.Controls.Add(new Label { Text = config.Product, AutoSize = true, Font = new Font(Font.FontFamily, 12, FontStyle.Bold) });
            info.Controls.Add(new Label { Text = "Version " + config.EditorVersion, AutoSize = true });
            foreach (string url in new[] { config.WebSiteUrl, config.ProjectUrl, config.CommunityUrl, config.FollowUrl })
            {
                if (String.IsNullOrEmpty(url))
                    continue;
                var link = new LinkLabel { Text = url, AutoSize = true };
                link.LinkClicked += (s, e) => Process.Start(url);
                info.Controls.Add(link);
            }
            header.Controls.Add(info);
            header.Controls.Add(new PictureBox { Image = config.Logo, SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left, Width = 120 });
            Controls.Add(header);
            // Docked after the title bar and the buttons, before the conditions that fill the rest.
            Controls.SetChildIndex(header, 1);
            AddButton("OK", DialogResult.OK);
        }

        public static void Show(GApplicationConfig config)
        {
            using (var form = new FMAbout(config))
                form.ShowModal();
        }
    }
}
