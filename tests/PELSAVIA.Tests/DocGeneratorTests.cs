/*
 * Drives the editor's main form FMMain through its documentation generator, reading and calling
 * private members by reflection through the Field and Call helpers imported from PlayerTests. Each
 * test instance makes the process's current directory a fresh temporary folder, so the screenshots
 * the generator writes under relative names land there and can be counted; Dispose restores the
 * previous directory and deletes the folder. One test checks the full screenshot run over every
 * language, the other checks that refreshing the UI does not overwrite a label set behind the
 * facts grid.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gnerx.AppFramework;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Tests
{
    public class DocGeneratorTests : IDisposable
    {
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-doc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured as a field initializer, before the constructor changes the current directory.
        /// </summary>
        private readonly string m_previousDirectory = Environment.CurrentDirectory;

        public DocGeneratorTests()
        {
            Directory.CreateDirectory(m_directory);
            // Relative file names such as "016_FR.png" resolve to this folder from here on.
            Environment.CurrentDirectory = m_directory;
        }

        public void Dispose()
        {
            // Restored before deleting, so the folder is no longer the working directory when it
            // is removed.
            Environment.CurrentDirectory = m_previousDirectory;
            Directory.Delete(m_directory, true);
        }

        /// <summary>Ctrl+Alt+Shift+F12 (code 111): one screenshot set a language, the last sample story left in the model, the language set back.</summary>
        [Fact]
        public void ShortcutWritesScreenshotsOfEachLanguage()
        {
            using (var form = new FMMain())
            {
                // Showing the form and pumping messages creates its handles and sizes before any
                // screenshot is taken.
                form.Show();
                Application.DoEvents();
                var application = Field<GApplicationWinform>(form, "m_application");
                string language = application.Config.Language.Name;

                Call(form, "m_application_OnShortcut", 111);

                string[] names = application.Config.AvailableLanguages.Select(l => l.Name.ToUpperInvariant()).ToArray();
                Assert.Contains("FR", names);
                // 27 pictures per available language; the list must include French.
                Assert.Equal(27 * names.Length, Directory.GetFiles(m_directory, "*.png").Length);
                foreach (string name in names)
                    Assert.True(File.Exists("016_" + name + ".png") && File.Exists("Conditions_wished_not_provided_" + name + ".png"), name);
                // Full-form screenshots take the form's size, while the condition examples below
                // take the graph panel's client size.
                using (var picture = new Bitmap("009_2_FR.png"))
                    Assert.Equal(form.Size, picture.Size);
                // The condition examples show the graph alone.
                using (var picture = new Bitmap("Conditions_and_FR.png"))
                    Assert.Equal(Field<Control>(form, "pnlGraph").ClientSize, picture.Size);
                // The run ends on the language that was active before it.
                Assert.Equal(language, application.Config.Language.Name);

                // Last picture: the fight needs the sword, not found yet.
                Model model = ((Engine)application.Controler).Model;
                // The model left behind is the last sample story: three facts, no start fact, and
                // one fight action whose sword condition is not met.
                Assert.Null(model.GetStartFact());
                Assert.Equal(3, model.Facts.Length);
                Action fight = model.Actions.Single();
                Condition condition = fight.Conditions.Single();
                Assert.True(condition.RequiredFactVisited);
                Assert.False(condition.ConditioningFact.Visited);
                Assert.True(fight.SourceFact.Visited);
            }
        }

        /// <summary>A label the generator sets behind the facts grid survives the refresh before each picture; a label typed in the grid is still written back.</summary>
        [Fact]
        public void RefreshKeepsLabelsSetBehindTheGrid()
        {
            using (var form = new FMMain())
            {
                form.Show();
                Application.DoEvents();
                var engine = (Engine)Field<GApplicationWinform>(form, "m_application").Controler;
                engine.Clear();
                Fact fact = engine.Model.SetFact("Fact", "Text", true, 0, 0);
                engine.SetCurrentFact(fact);
                // Refreshing for the current fact binds it to the grid; the row's label cell is
                // then put in edit mode.
                Call(form, "l_docGenerator_OnRefreshUI", false, true, true);
                var grid = Field<DataGridView>(form, "dgvFacts");
                grid.BeginEdit(true);

                // The label changes in the model while the grid cell is still being edited.
                engine.SetCurrentFactLabel("home.awakening");
                Call(form, "l_docGenerator_OnRefreshUI", false, true, true);
                // The refresh must not write the cell's old text back over the new label.
                Assert.Equal("home.awakening", fact.Label);

                grid.BeginEdit(true);
                grid.EditingControl.Text = "typed";
                // Moving the current cell ends the edit, which commits the typed text to the fact.
                grid.CurrentCell = grid[grid.CurrentCell.ColumnIndex, 0];
                Assert.Equal("typed", fact.Label);
            }
        }
    }
}
