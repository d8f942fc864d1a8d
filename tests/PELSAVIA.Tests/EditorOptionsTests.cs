/*
 * Checks the editor's tool options, game preferences, game passwords and confidentiality mode
 * through FMMain and, for opening a locked game, the player's form. The constructor points
 * XDG_CONFIG_HOME at a folder made for the test, so the config that is written,
 * PELSAVIAEditor/config.txt, lands there. Dispose stops any answer timer and restores the variable
 * and the UI cultures. Answer fills modal dialogs from a WinForms timer, whose ticks run while a
 * dialog is shown modally, so the handler that opened the dialog can return.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Presentation.Display;
using PELSAVIA.Core;
using PELSAVIA.Editor;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;

namespace PELSAVIA.Tests
{
    /// <summary>Tool options, game preferences and passwords, confidentiality, languages and shortcuts of the editor.</summary>
    public class EditorOptionsTests : IDisposable
    {
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-options-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes it, so Dispose can restore it; if it was unset this
        /// is null, and setting null removes the variable again.
        /// </summary>
        private readonly string m_configHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// Saved so Dispose can undo the language change made by the options test.
        /// </summary>
        private readonly CultureInfo m_culture = Thread.CurrentThread.CurrentUICulture;

        /// <summary>The programs keep their settings in a folder of this test only.</summary>
        public EditorOptionsTests()
        {
            Directory.CreateDirectory(m_directory);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_directory);
        }

        public void Dispose()
        {
            s_answers?.Dispose();
            s_answers = null;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_configHome);
            Thread.CurrentThread.CurrentUICulture = m_culture;
            // Null makes new threads use the system UI culture again.
            CultureInfo.DefaultThreadCurrentUICulture = null;
            Directory.Delete(m_directory, true);
        }

        /// <summary>
        /// Static, so a new call to Answer disposes the earlier timer and only one set of answers
        /// is ever active.
        /// </summary>
        private static System.Windows.Forms.Timer s_answers;

        /// <summary>
        /// Answers the next modal dialogs of type T in turn: each action fills one, which then closes
        /// with OK; a dialog beyond them is cancelled, so a test fails instead of waiting.
        /// </summary>
        internal static void Answer<T>(params Action<T>[] answers) where T : Form
        {
            s_answers?.Dispose();
            var queue = new Queue<Action<T>>(answers);
            T last = null;
            // Checks every 100 ms for a visible dialog of type T.
            s_answers = new System.Windows.Forms.Timer { Interval = 100 };
            s_answers.Tick += (sender, e) =>
            {
                // last skips the dialog just answered, because it can still be visible while
                // closing and must not use up a second answer.
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != last);
                if (dialog == null)
                    return;
                last = dialog;
                if (queue.Count == 0)
                {
                    dialog.DialogResult = DialogResult.Cancel;
                    return;
                }
                queue.Dequeue()(dialog);
                // Setting DialogResult closes the modal dialog and returns that result from
                // ShowDialog.
                dialog.DialogResult = DialogResult.OK;
            };
            s_answers.Start();
        }

        /// <summary>Types each password into the next password prompts.</summary>
        internal static void AnswerPasswords(params string[] passwords)
        {
            // Each password becomes an action that types it into the prompt's m_password box.
            Answer(passwords.Select(p => (Action<FMInputPassword>)(d => Field<TextBox>(d, "m_password").Text = p)).ToArray());
        }

        [Fact]
        public void ToolOptionsAreSavedReadBackAndTranslateTheEditor()
        {
            using (var form = new FMMain())
            {
                Assert.Equal("New game", Field<ToolStripButton>(form, "tsbFileNew").Text);
                Answer<FMOptions>(d =>
                {
                    var options = (ToolEditorOptions)d.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    Assert.Equal("PELSAVIA Native 2016", TypeDescriptor.GetProperties(options)["GraphView"].Converter.ConvertToString(options.GraphView));
                    options.Spoken = true;
                    options.MergedImageGenerationFormat = GImageFormat.Jpeg;
                    options.Language = CultureInfo.GetCultureInfo("fr");
                });
                // After OK, the editor is translated to French straight away and its config file
                // is written to the test folder.
                Call(form, "tsbToolOptions_Click", Field<ToolStripButton>(form, "tsbToolOptions"), EventArgs.Empty);
                Assert.Equal("Nouveau jeu", Field<ToolStripButton>(form, "tsbFileNew").Text);
                Assert.Equal("Libellé", Field<DataGridViewColumn>(form, "dgcFactLabel").HeaderText);
                Assert.Equal("Créer un fait (Ctrl+Alt+Insert)", Field<ToolStripButton>(form, "tsbCreateFact").ToolTipText);
                Assert.True(File.Exists(Path.Combine(m_directory, "PELSAVIAEditor", "config.txt")));
            }
            // The thread is set back to English, so French text on the second form can only come
            // from the saved config.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
            using (var form = new FMMain())
            {
                var engine = (PELSAVIA.Editor.Engine)Field<GApplicationWinform>(form, "m_application").Controler;
                Assert.True(engine.ConfigSpoken);
                Assert.Equal(GImageFormat.Jpeg, engine.ConfigMergedImageGenerationFormat);
                Assert.Equal("fr", engine.Application.Config.Language.Name);
                Assert.Equal("Nouveau jeu", Field<ToolStripButton>(form, "tsbFileNew").Text);
                Assert.Contains(CultureInfo.GetCultureInfo("fr"), engine.Application.Config.AvailableLanguages);
            }
        }

        [Fact]
        public void GamePreferencesGoToTheGameAndItsPasswordsAreAskedAtOpen()
        {
            string fileName = Path.Combine(m_directory, "locked.pelsavia");
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = (PELSAVIA.Editor.Engine)application.Controler;
                Call(application, "FileNew");
                var grid = Field<PropertyGrid>(form, "ppyPreferences");
                var preferences = (GameEditorOptions)grid.SelectedObject;
                preferences.Title = "Locked";
                preferences.Version = "2.1";
                preferences.PasswordRead = "read";
                preferences.PasswordEdition = "edit";
                // The change to the preferences shows one password prompt, which is answered with
                // the edit password.
                AnswerPasswords("edit");
                Call(form, "ppyPreferences_PropertyValueChanged", grid, null);
                Assert.Equal("Locked", engine.Model.Game.Title);
                Assert.True(engine.HasReadPassword && engine.HasEditPassword);
                // Once set, the password is shown as a placeholder, not as its value.
                Assert.Equal("<Hidden>", preferences.PasswordEdition);
                Assert.True(engine.SaveAs(fileName));
                engine.Close();

                // A wrong read password fails the open and leaves no game open.
                AnswerPasswords("wrong");
                Assert.False(application.FileOpen(fileName));
                Assert.False(engine.IsOpen);
                // The editor asks for both passwords, read first then edit; a wrong edit password
                // also fails the open.
                AnswerPasswords("read", "wrong");
                Assert.False(application.FileOpen(fileName));
                AnswerPasswords("read", "edit");
                Assert.True(application.FileOpen(fileName));
                // The version typed as "2.1" is stored as a Version.
                Assert.Equal(new Version(2, 1), engine.Model.Game.Version);
                Assert.Equal("Locked", ((GameEditorOptions)grid.SelectedObject).Title);
            }
            using (var player = new PELSAVIA.Player.FMMain())
            {
                // The player asks only for the read password.
                AnswerPasswords("read");
                Assert.True(Field<GApplicationWinform>(player, "m_application").FileOpen(fileName));
            }
        }

        [Fact]
        public void ConfidentialityIsLeftFromTheTrayOnlyWithItsPassword()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                application.Config.SaveConfidentialityPassword("hush");
                // The password is not stored as plain text in the config.
                Assert.NotEqual("hush", application.Config["Confidentiality.Password"]);
                // Entering confidentiality checks the button, shows the tray icon and hides the
                // media icon column.
                application.VerifyAndSetConfidentiality(true);
                Assert.True(Field<ToolStripButton>(form, "tsbConfidentiality").Checked);
                Assert.True(Field<NotifyIcon>(form, "ntiTray").Visible);
                Assert.False(Field<DataGridViewColumn>(form, "dgcFactMediaIcon").Visible);

                var box = Field<ToolStripTextBox>(form, "tbxTrayEnter");
                // Enter in the tray box tries the password: the wrong one keeps confidentiality
                // on, and the right one turns it off.
                foreach (string password in new[] { "wrong", "hush" })
                {
                    box.Text = password;
                    Call(box, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    Assert.Equal(password == "wrong", application.Config.IsConfidentialityEnabled);
                }
                Assert.True(Field<DataGridViewColumn>(form, "dgcFactMediaIcon").Visible);
                Assert.False(Field<NotifyIcon>(form, "ntiTray").Visible);
            }
        }
    }
}
