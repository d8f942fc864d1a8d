/*
 * Drives the editor form FMMain as a user would, by setting its controls and calling its event
 * handlers by name, then checks the Engine and Model those handlers write to. Each test opens its
 * own form and starts a new game through NewGame, so the engine's current fact is the start fact
 * of that game. ClickCell and EditCell wrap the grid work, and Rtf and Plain convert between plain
 * text and RTF so stored descriptions can be compared as text. Dialogs the handlers open are
 * answered through Answering and Confirmed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.AppFramework.WinForm;
using Gnerx.Tools.Control.WinForm;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;
using Action = PELSAVIA.Core.Data.Action;
using CoreResources = PELSAVIA.Core.Properties.Resources;

namespace PELSAVIA.Tests
{
    /// <summary>A story written from the editor's panels alone, then played there.</summary>
    public class EditorWritingTests
    {
        /// <summary>
        /// Shows the form before FileNew, so the new game is loaded into a live form. The returned
        /// engine is the application's controller, cast to Engine.
        /// </summary>
        private static Engine NewGame(FMMain form)
        {
            form.Show();
            Call(Field<GApplicationWinform>(form, "m_application"), "FileNew");
            return (Engine)Field<GApplicationWinform>(form, "m_application").Controler;
        }

        /// <summary>
        /// Stands in for the user's pick in the fact chooser. It sets the selection and closes with
        /// OK, so the code that opened the chooser sees an accepted choice.
        /// </summary>
        private static void Choose(FMFactsList chooser, Fact fact)
        {
            chooser.SelectedFact = fact;
            chooser.DialogResult = DialogResult.OK;
        }

        /// <summary>Clicks a cell of a grid of the form, making its row current first as the mouse does.</summary>
        private static void ClickCell(FMMain form, string grid, string column, int row)
        {
            var view = Field<DataGridView>(form, grid);
            int index = Field<DataGridViewColumn>(form, column).Index;
            view.CurrentCell = view[index, row];
            // The handler name is built from the grid's field name, so "dgvFacts" calls
            // "dgvFacts_CellContentClick".
            Call(form, grid + "_CellContentClick", view, new DataGridViewCellEventArgs(index, row));
        }

        /// <summary>
        /// Types into one cell of the actions grid through its real editing control, so the grid's
        /// own parsing and binding commit the value on EndEdit. For example, "3" typed in
        /// AutoExecutionDelay reaches the action as the integer 3.
        /// </summary>
        private static void EditCell(FMMain form, string column, int row, string text)
        {
            var view = Field<DataGridView>(form, "dgvFactActions");
            view.CurrentCell = view[Field<DataGridViewColumn>(form, column).Index, row];
            view.BeginEdit(true);
            view.EditingControl.Text = text;
            view.EndEdit();
        }

        /// <summary>
        /// Gives the RTF a RichTextBox makes from plain text, so facts can be given descriptions in
        /// the format the editor stores.
        /// </summary>
        private static string Rtf(string text)
        {
            using (var box = new RichTextBox { Text = text })
                return box.Rtf;
        }

        /// <summary>
        /// Reads RTF back as plain text and trims trailing newlines, so a stored "Own text."
        /// compares equal to "Own text.".
        /// </summary>
        private static string Plain(string rtf)
        {
            using (var box = new RichTextBox { Rtf = rtf })
                return box.Text.TrimEnd('\n');
        }

        /// <summary>
        /// A fact made in the list keeps the text typed in the one before; it is labelled from the box,
        /// put in a parent through the chooser (whose text then comes first, its own stored alone),
        /// commented, made the start and flagged.
        /// </summary>
        [Fact]
        public void FactsAreCreatedLabelledPlacedDescribedCommentedAndFlagged()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact start = engine.CurrentFact;
                var text = Field<CtlEditRichTextBox>(form, "rtbFactDescription");
                // Replacing the whole selection types the start fact's text. Nothing commits it
                // until the next fact is created, as the check on start below shows.
                text.SelectAll();
                text.SelectedText = "At the edge of a forest.";
                Call(form, "tsbFactCreateFact_Click", null, EventArgs.Empty);
                Fact wolves = engine.CurrentFact;
                // The start fact kept the typed text although no Leave event ran, because creating
                // a fact stored the box into the fact being left.
                Assert.Equal("At the edge of a forest.", Plain(start.DirectRtfText));
                Assert.Same(wolves, Field<BindingSource>(form, "bdsFacts").Current);
                // The new fact is placed with a larger Y than the start fact.
                Assert.True(wolves.Y > start.Y);

                // Setting the label box's text is enough; the label reaches the fact without
                // another call.
                Field<ToolStripTextBox>(form, "tbxFactLabel").Text = "Wolves";
                Assert.Equal("Wolves", wolves.Label);
                // Row 1 is wolves, the row after start. Clicking its parent cell opens the fact
                // chooser, which is answered with start.
                Answering<FMFactsList>(d => Choose(d, start), () => ClickCell(form, "dgvFacts", "dgcFactParent", 1));
                Assert.Same(start, wolves.ParentFact);

                // The button is checked by hand before its Click handler runs, as a real click
                // would toggle it. The box then shows the parent's text on the line above the
                // fact's own default description.
                Field<ToolStripButton>(form, "tsbInheritParentText").Checked = true;
                Call(form, "tsbInheritParentText_Click", null, EventArgs.Empty);
                Assert.Equal("At the edge of a forest.\n" + CoreResources.DefaultTextFactDescription, text.Text);
                // Moving the caret to the end makes the typed words go after the fact's own part.
                text.Select(text.TextLength, 0);
                text.SelectedText = " Three wolves.";
                // Leaving the box stores only the fact's own text, so the parent's line is not
                // saved into wolves.
                Call(form, "rtbFactDescription_Leave", null, EventArgs.Empty);
                Assert.Equal(CoreResources.DefaultTextFactDescription + " Three wolves.", Plain(wolves.DirectRtfText));

                // The comment dialog is answered by filling its text box and pressing OK.
                Answering<FMInputBox>(d =>
                {
                    Field<TextBox>(d, "m_text").Text = "Count them";
                    d.DialogResult = DialogResult.OK;
                }, () => Call(form, "tsbFactComment_Click", null, EventArgs.Empty));
                var comment = Field<ToolStripButton>(form, "tsbFactComment");
                // The comment is kept on the fact and shown on the button, which is checked and
                // carries the comment as its tooltip.
                Assert.Equal(new object[] { "Count them", true, "Count them" }, new object[] { wolves.Comment, comment.Checked, comment.ToolTipText });

                // Makes the current fact, wolves, the model's start fact.
                Call(form, "tsbDefineStartFact_Click", null, EventArgs.Empty);
                Assert.Same(wolves, engine.Model.GetStartFact());
                // Toggle buttons are checked before their handlers run, as with the inheritance
                // button above.
                Field<ToolStripButton>(form, "tsbMediaExtractMerged").Checked = true;
                Call(form, "tsbMediaExtractMerged_CheckedChanged", null, EventArgs.Empty);
                Field<ToolStripButton>(form, "tsbStateManagement").Checked = true;
                Call(form, "tsbStateManagement_Click", null, EventArgs.Empty);
                // Clicking the visited cell in wolves' row sets its InitialyVisited flag, and no
                // dialog is answered for it.
                ClickCell(form, "dgvFacts", "dgcFactInitialyVisited", 1);
                Assert.True(wolves.MediaGenerateMerged && wolves.StateManagement && wolves.InitialyVisited);
            }
        }

        /// <summary>
        /// Actions are added (with a new destination or not), described, led and conditioned through the
        /// chooser, given a prefix, a delay and an area inline, followed with Go, and deleted.
        /// </summary>
        [Fact]
        public void ActionsAreAddedChainedConditionedEditedFollowedAndDeleted()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact start = engine.CurrentFact;
                var grid = Field<DataGridView>(form, "dgvFactActions");
                // Adding an action together with its destination creates a new fact. It also opens
                // the description cell for editing at once, so typing goes straight into it.
                Call(form, "tsbAddActionAndDestinationFact_Click", null, EventArgs.Empty);
                Action enter = engine.CurrentAction;
                Fact forest = enter.DestinationFact;
                Assert.Contains(forest, engine.Model.Facts);
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EditingControl.Text = "Enter the forest";
                // EndEdit commits the typed text as the action's description.
                grid.EndEdit();
                Assert.Equal("Enter the forest", enter.Description);

                // A plain action is added with no destination fact.
                Call(form, "tsbAddFactAction_Click", null, EventArgs.Empty);
                Action rest = engine.CurrentAction;
                Assert.Null(rest.DestinationFact);
                // Row 1 is the second action, rest. The chooser first gives it start as its
                // destination, a loop back, then gives it the forest as its condition.
                Answering<FMFactsList>(d => Choose(d, start), () => ClickCell(form, "dgvFactActions", "dgcActionDestinationFact", 1));
                Answering<FMFactsList>(d => Choose(d, forest), () => ClickCell(form, "dgvFactActions", "dgcActionConditioningFact", 1));
                Assert.Same(start, rest.DestinationFact);
                Assert.Same(forest, rest.LegacyCondition.ConditioningFact);
                // With only a conditioning fact set, the action stays authorized. Clicking the
                // visited column changes the test on the forest, which has not been visited yet,
                // so the action becomes unauthorized.
                Assert.True(engine.Model.IsAuthorized(rest));
                ClickCell(form, "dgvFactActions", "dgcActionConditionVisited", 1);
                Assert.False(engine.Model.IsAuthorized(rest));

                EditCell(form, "PrintedPrefix", 1, "If you saw the forest");
                EditCell(form, "AutoExecutionDelay", 1, "3");
                // CreateCurrentFactMedia adds a media area to the current fact. Clicking the area
                // cell of row 1 then links that area to the action.
                Fact_Media area = engine.CreateCurrentFactMedia();
                ClickCell(form, "dgvFactActions", "dgcActionFactMedia", 1);
                Assert.Equal(new object[] { "If you saw the forest", 3, area }, new object[] { rest.PrintedPrefix, rest.AutoExecutionDelay, rest.FactMedia });

                // Removal is confirmed. The current action, rest, is removed, so enter is the only
                // action left on the start fact.
                Confirmed(() => Call(form, "tsbRemoveFactAction_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { enter }, start.DestinationActions);
                // Go on row 0 follows enter, which moves play to the forest and marks it visited.
                ClickCell(form, "dgvFactActions", "dgcFactActionGo", 0);
                Assert.Same(forest, engine.CurrentFact);
                Assert.True(forest.Visited);

                // A page the model no longer holds gets no action, yet its new destination is made.
                engine.Model.Delete(forest);
                int facts = engine.Model.Facts.Length;
                engine.CreateCurrentActionAndDestination();
                Assert.Equal(facts + 1, engine.Model.Facts.Length);
            }
        }

        /// <summary>The chooser lists "no fact" first, filters on the label (that row too) and returns the selected fact.</summary>
        [Fact]
        public void FactChooserOffersNoFactFirstFiltersAndReturnsTheSelection()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact start = engine.CurrentFact, hall = engine.CreateFact();
                hall.Label = "Great hall";
                var chooser = Field<FMFactsList>(form, "m_fmFactChoice");
                // Setting Facts fills the chooser with those facts, and its grid adds a "no fact"
                // row before them.
                chooser.Facts = new[] { start, hall };
                chooser.Show();
                var grid = Field<DataGridView>(chooser, "dgvFacts");
                // The first cell of each row is a label: the no-fact text, then start and hall.
                Assert.Equal(new object[] { CoreResources.DefaultTextNoFactLabel, start.Label, hall.Label }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].FormattedValue));
                // A null selection picks the no-fact row and reads back as null.
                chooser.SelectedFact = null;
                Assert.Null(chooser.SelectedFact);

                // The filter ignores case, so "HALL" keeps only the Great hall and Facts returns
                // the filtered list.
                Field<ToolStripTextBox>(chooser, "tbxSearchLabel").Text = "HALL";
                Assert.Equal(new[] { hall }, chooser.Facts);
                chooser.SelectedFact = hall;
                Assert.Same(hall, chooser.SelectedFact);
                // The filter also applies to the no-fact row's label. Here only that row matches,
                // and Facts returns it as a single null entry.
                Field<ToolStripTextBox>(chooser, "tbxSearchLabel").Text = "no f";
                Assert.Equal(new Fact[] { null }, chooser.Facts);
                chooser.Hide();
            }
        }

        /// <summary>
        /// Run plays from the current fact; Go follows an action, the timer its delay, Back returns
        /// (the delay counting again), Start goes to the start keeping what was visited, the restart
        /// shortcut resets it; Run again stops.
        /// </summary>
        [Fact]
        public void TestPlayFollowsAutoplaysGoesBackAndRestarts()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                // Start leads to the forest, and the forest leads to the clearing after a delay of
                // 1. The ticks below treat that delay as one second.
                Fact start = engine.CurrentFact, forest = engine.Model.CreateFact(), clearing = engine.Model.CreateFact();
                engine.Model.CreateAction(start, forest);
                engine.Model.CreateAction(forest, clearing).AutoExecutionDelay = 1;
                engine.SetCurrentFact(start);
                // The refresh makes the grids show the actions that were created directly on the
                // model.
                Call(form, "UI_Full_Refresh");
                var run = Field<ToolStripButton>(form, "tsbRun");
                run.PerformClick();
                Assert.True(engine.IsRunning);

                ClickCell(form, "dgvFactActions", "dgcFactActionGo", 0);
                Assert.Same(forest, engine.CurrentFact);
                // A tick right away leaves play in the forest, because the delay has not run out.
                Call(form, "timAutoAction_Tick", null, EventArgs.Empty);
                Assert.Same(forest, engine.CurrentFact);
                // Sleeping 1100 ms passes the one-second delay, so the next tick follows the
                // forest's action to the clearing.
                Thread.Sleep(1100);
                Call(form, "timAutoAction_Tick", null, EventArgs.Empty);
                Assert.Same(clearing, engine.CurrentFact);
                // Back returns to the forest. A tick right after does not move on, because the
                // delay counts again from the return.
                Call(form, "tsbNavigateBack_Click", null, EventArgs.Empty);
                Call(form, "timAutoAction_Tick", null, EventArgs.Empty);
                Assert.Same(forest, engine.CurrentFact);

                // Starting from the beginning keeps the visited flags, while the Ctrl+Alt+Home
                // shortcut below clears them.
                Call(form, "tsbStartFromBeginning_Click", null, EventArgs.Empty);
                Assert.Same(start, engine.CurrentFact);
                Assert.True(forest.Visited);
                Call(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Alt | Keys.Home));
                Assert.Same(start, engine.CurrentFact);
                Assert.False(forest.Visited || clearing.Visited);

                // A second click on Run stops play.
                run.PerformClick();
                Assert.False(engine.IsRunning);
            }
        }

        /// <summary>
        /// An inheriting fact shows its parent's text on the line before its own, unchanged through
        /// store and reload, and lists its own actions then its parent's, those read-only.
        /// </summary>
        [Fact]
        public void InheritedTextAndActionsComeFromTheParent()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact parent = engine.CurrentFact, child = engine.Model.CreateFact();
                parent.DirectRtfText = Rtf("Parent text.");
                child.DirectRtfText = Rtf("Own text.");
                engine.Model.PlaceFact(child, parent);
                // The child inherits both text and actions from the parent it was placed under.
                child.ParentInheritanceText = child.ParentInheritanceActions = true;
                Action inherited = engine.Model.CreateAction(parent), own = engine.Model.CreateAction(child);
                engine.SetCurrentFact(child);
                var text = Field<CtlEditRichTextBox>(form, "rtbFactDescription");
                Call(form, "UI_CurrentFact_Properties_Refresh");
                // Storing and refreshing three times checks that the shown text does not grow. If
                // a store kept the parent's line, that line would repeat on each pass.
                for (int i = 0; i < 3; i++)
                {
                    Call(form, "UI_CurrentFact_StoreText");
                    Call(form, "UI_CurrentFact_Properties_Refresh");
                }
                Assert.Equal("Parent text.\nOwn text.", text.Text);
                Assert.Equal("Own text.", Plain(child.DirectRtfText));
                // Besides the combined text, the method reports through start where the fact's own
                // part begins: 13, the length of "Parent text." plus its newline.
                Assert.Equal("Parent text.\nOwn text.", Plain(engine.Model.GetInheritedFactRtfText(child, out int start)));
                Assert.Equal("Parent text.\n".Length, start);

                var rows = Field<DataGridView>(form, "dgvFactActions").Rows.Cast<DataGridViewRow>();
                // The fact's own actions are listed before inherited ones, and only inherited rows
                // are read-only.
                Assert.Equal(new object[] { own, inherited }, rows.Select(r => r.DataBoundItem));
                Assert.Equal(new[] { false, true }, rows.Select(r => r.ReadOnly));
                // Unchecking action inheritance and running its handler drops the parent's action
                // from the grid.
                Field<ToolStripButton>(form, "tsbInheritParentActions").Checked = false;
                Call(form, "tsbInheritParentActions_Click", null, EventArgs.Empty);
                Assert.Equal(new object[] { own }, rows.Select(r => r.DataBoundItem));
            }
        }

        /// <summary>A deleted fact leaves the history: Back then returns to the fact before it, and stops at the first one.</summary>
        [Fact]
        public void NavigateBackSkipsADeletedFact()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact start = engine.CurrentFact, hall = engine.Model.CreateFact(), room = engine.Model.CreateFact();
                // Navigating through two actions records start, hall and room in the history.
                engine.NavigateThroughAction(engine.Model.CreateAction(start, hall));
                engine.NavigateThroughAction(engine.Model.CreateAction(hall, room));
                // Going back to hall makes it the current fact, so it is the one removed.
                engine.SetCurrentFact(hall);
                Confirmed(() => Call(form, "tsbRemoveCurrentFact_Click", null, EventArgs.Empty));
                Assert.DoesNotContain(hall, engine.Model.Facts);
                Assert.Same(room, engine.CurrentFact);
                // Back skips the deleted hall and reaches start. A second Back stays there, since
                // the history has nothing earlier.
                Call(form, "tsbNavigateBack_Click", null, EventArgs.Empty);
                Assert.Same(start, engine.CurrentFact);
                Call(form, "tsbNavigateBack_Click", null, EventArgs.Empty);
                Assert.Same(start, engine.CurrentFact);
                // The label box shows start's label, so the panels were refreshed for the fact
                // Back reached.
                Assert.Equal(start.Label, Field<ToolStripTextBox>(form, "tbxFactLabel").Text);
            }
        }
    }
}
