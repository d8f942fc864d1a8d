/*
 * Applies edits from the preferences grid to the game model and controls the collapsible side
 * panels. When a grid value changes, the options are copied into the model. Passwords are compared
 * against a "<Hidden>" marker to tell whether the user typed a new one. The left and right panels
 * collapse or restore on click, and whether a panel is collapsed is judged only from its current
 * width. Disposal releases the designer components before the base form.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.AppFramework.WinForm;
using Gnerx.Tools;
using Gnerx.Tools.Control;
using Gnerx.Tools.Control.Common;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.IO;
using Gnerx.Tools.Logging;
using Gnerx.Tools.Threading;
using PELSAVIA.Core;
using PELSAVIA.Editor;
using PELSAVIA.Editor.Pluggin.Interface;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor
{
    public partial class FMMain : FMNoTitleForm
    {
		private void ppyPreferences_PropertyValueChanged( object s, PropertyValueChangedEventArgs e )
		{
            string hidden = "<Hidden>";
            GameEditorOptions options = ppyPreferences.SelectedObject as GameEditorOptions;
			if ( options != null )
			{
				Engine.Model.Game.Author = options.Author;
                Engine.Model.Game.Title = options.Title;
				Engine.Model.Game.GoToChapterText = options.GoToChapter;
				Engine.Model.Game.DefaultActionPrintedPrefix = options.DefaultActionPrefix;
				Engine.Model.Game.Language = options.Language;
                Engine.Model.Game.SceneRatio = options.SceneRatio;
				Engine.Model.DefaultFont = options.DefaultFont;

				// The grid holds "<Hidden>" when a password exists and an empty string when none
				// does, so any other value means a new password was typed; the edit password is
				// saved only if the confirmation dialog succeeds.
				if ( options.PasswordEdition !=
					( Engine.HasEditPassword ? hidden : string.Empty ) )
				{
					if ( FMPasswordChange.ShowAndConfirm(
						Translations.PasswordConfirmationEdition,
						hidden,
						options.PasswordEdition ) )
					{
						Engine.SaveEditionPassword( options.PasswordEdition );
						// Resetting the field to the marker removes the typed text from the grid
						// and makes the next comparison match, so later unrelated property edits
						// don't save the password again.
						options.PasswordEdition = Engine.HasEditPassword ? hidden : string.Empty;
						Engine.SetStatus( Translations.PasswordChangeEdition );
					}
					else
					{
						Engine.SetStatus( Translations.PasswordsNotMatching );
					}
				}

				if ( options.PasswordRead !=
					( Engine.HasReadPassword ? hidden : string.Empty ) )
				{
					// Unlike the edit password, the read password is saved without a confirmation
					// dialog.
					Engine.SaveReadPassword( options.PasswordRead );
					options.PasswordRead = Engine.HasReadPassword ? hidden : string.Empty;
				}

				Version version;
				// A string that doesn't parse, such as "1.x", leaves the model's version
				// unchanged.
				if ( Version.TryParse( options.Version, out version ) )
				{
					Engine.Model.Game.Version = version;
				}

                UI_MediasList_Refresh();
            }
        }

        #region Retractable panels

        void tsbLeftPanel_Click( object sender, EventArgs e )
        {
            tsbMainPreferences.Checked = false;
            tsbMainStatistics.Checked = false;

            ( sender as ToolStripButton ).Checked = true;

            if ( tsbMainPreferences.Checked )
            {
                tbcLeftPanelProperties.SelectedTab = tbpLeftPanelPropertiesPreferences;
            }

            if ( tsbMainStatistics.Checked )
            {
                tbcLeftPanelProperties.SelectedTab = tbpLeftPanelPropertiesStatistics;
            }
        }

        private void tlsLeftPanelRetractable_Click( object sender, EventArgs e )
        {
            // The panel counts as collapsed when it is narrower than the toolbar plus 5 pixels;
            // with a 25px toolbar, a 28px panel is restored to its saved width, while a 300px
            // panel saves 300 and shrinks to 25.
            if ( pnlLeftPanel.Width < ( tlsLeftPanelRetractable.Width + 5 ) )
            {
                pnlLeftPanel.Width = m_oldPnlLeftPanelWidth;
                return;
            }
            m_oldPnlLeftPanelWidth = pnlLeftPanel.Width;
            pnlLeftPanel.Width = tlsLeftPanelRetractable.Width;
        }

        private void tlsRightPanelRetractable_Click( object sender, EventArgs e )
        {
            // Same toggle as the left panel, with its own saved width.
            if ( pnlRightPanel.Width < ( tlsRightPanelRetractable.Width + 5 ) )
            {
                pnlRightPanel.Width = m_oldPnlRightPanelWidth;
                return;
            }
            m_oldPnlRightPanelWidth = pnlRightPanel.Width;
            pnlRightPanel.Width = tlsRightPanelRetractable.Width;
        }

        #endregion Retractable panels

        protected override void Dispose(bool disposing)
        {
            // The designer components are released only on explicit disposal, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
