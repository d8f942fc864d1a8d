/*
 * Tests the editor's main form: the file cycle of new, save, close and open, the layout views and
 * panels saved to the config, the graph tools, selection edits, hits and statistics, and model
 * checks that follow inherited actions. The graph control converts screen points to graph points
 * only, so the helpers derive the zoom and the reverse mapping from two screen points, then raise
 * the surface control's protected mouse and paint methods through reflection at the pixel that
 * shows a given graph point. Each test instance gets its own temporary folder for saved games.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Tests
{
    public class EditorFileAndGraphTests : IDisposable
    {
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-editor-" + Guid.NewGuid().ToString("N"));

        public EditorFileAndGraphTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            Directory.Delete(m_directory, true);
        }

        private static Engine NewGame(FMMain form)
        {
            // FileNew is private to the application object, so it is called by reflection; the new
            // game's engine is then read back from Controler.
            Call(Field<GApplicationWinform>(form, "m_application"), "FileNew");
            return (Engine)Field<GApplicationWinform>(form, "m_application").Controler;
        }

        private static void Click(FMMain form, string item)
        {
            Field<ToolStripItem>(form, item).PerformClick();
        }

        /// <summary>Surface pixels a graph unit.</summary>
        private static double Zoom(G2DGraphControl graph)
        {
            Point origin = graph.Surface.Control.PointToScreen(Point.Empty);
            // Zoom is 100 screen pixels divided by the graph distance they span; if 100 pixels
            // cover 50 graph units, the zoom is 2.
            return 100 / (graph.GetUnZoomedPointRelative(origin.X + 100, origin.Y).X - graph.GetUnZoomedPointRelative(origin.X, origin.Y).X);
        }

        /// <summary>The surface point showing a graph point (the control gives the way back only).</summary>
        private static Point Client(G2DGraphControl graph, GPoint point)
        {
            Point origin = graph.Surface.Control.PointToScreen(Point.Empty);
            GPoint a = graph.GetUnZoomedPointRelative(origin.X, origin.Y);
            // Reverse mapping: the offset from the graph point at the surface origin times the
            // zoom, rounded to pixels; with that origin at (-20, 10) and zoom 2, the graph point
            // (30, 10) gives client (100, 0).
            return new Point((int)Math.Round((point.X - a.X) * Zoom(graph)), (int)Math.Round((point.Y - a.Y) * Zoom(graph)));
        }

        /// <summary>The graph point at the middle of the surface.</summary>
        private static GPoint Middle(G2DGraphControl graph)
        {
            // The surface's middle is turned into screen coordinates first, because
            // GetUnZoomedPointRelative takes screen points.
            Point middle = graph.Surface.Control.PointToScreen(new Point(graph.Surface.Width / 2, graph.Surface.Height / 2));
            return graph.GetUnZoomedPointRelative(middle.X, middle.Y);
        }

        private static void Mouse(G2DGraphControl graph, string name, GPoint at, int clicks = 1, MouseButtons button = MouseButtons.Left)
        {
            Point point = Client(graph, at);
            // MouseEventArgs takes client coordinates, which is why the graph point is mapped
            // through Client first.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(graph.Surface.Control, new object[] { new MouseEventArgs(button, clicks, point.X, point.Y, 0) });
        }

        private static void Drag(G2DGraphControl graph, GPoint from, GPoint to)
        {
            // Down, move, up in that order is the sequence the control handles as a drag or a
            // rubber band.
            Mouse(graph, "OnMouseDown", from);
            Mouse(graph, "OnMouseMove", to);
            Mouse(graph, "OnMouseUp", to);
        }

        private static void Paint(G2DGraphControl graph)
        {
            using (var bitmap = new Bitmap(graph.Surface.Width, graph.Surface.Height))
            using (Graphics graphics = Graphics.FromImage(bitmap))
                Call(graph.Surface, "Control_Paint", graph.Surface.Control, new PaintEventArgs(graphics, new Rectangle(Point.Empty, bitmap.Size)));
        }

        private static string Translation(string name)
        {
            // The translated strings are internal static properties of the editor's resources,
            // read by reflection to build the expected statistics text.
            return (string)typeof(FMMain).Assembly.GetType("PELSAVIA.Editor.Resources.Translations").GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>
        /// New makes a temporary game with its start fact; once named, Save stores the text being
        /// typed; Close empties the UI; Open shows the saved game again.
        /// </summary>
        [Fact]
        public void NewSaveCloseOpenKeepsTheGame()
        {
            string path = Path.Combine(m_directory, "story.pelsavia");
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                Engine engine = NewGame(form);
                Fact start = engine.Model.GetStartFact();
                // A new game is temporary until it is saved under a name.
                Assert.True(application.IsFileTemporar);
                Assert.Same(start, engine.CurrentFact);
                Assert.Equal(new object[] { start }, Field<BindingSource>(form, "bdsFacts").List.Cast<object>());

                Assert.True(engine.SaveAs(path));
                var text = Field<RichTextBox>(form, "rtbFactDescription");
                // Typing at the end of the description box adds text that FileSave must store in
                // the start fact.
                text.Select(text.TextLength, 0);
                text.SelectedText = " A cold wind blows.";
                Call(application, "FileSave");
                Assert.False(application.IsFileTemporar);

                // The engine closes first, then the form's close handler empties the facts list,
                // the graph selection and the label box.
                engine.Close();
                Call(form, "m_application_OnFileClose");
                Assert.Empty(Field<BindingSource>(form, "bdsFacts").List);
                Assert.Empty(Field<G2DGraphControl>(form, "m_graphControl").Selecteds.Nodes);
                Assert.Equal(string.Empty, Field<ToolStripTextBox>(form, "tbxFactLabel").Text);

                Assert.True(application.FileOpen(path));
                Fact reopened = engine.Model.GetStartFact();
                // Search finds the typed text in a different case, and the label box shows the
                // reopened start fact.
                Assert.Same(reopened, engine.Model.Search("a cold wind"));
                Assert.Equal(reopened.Label, Field<ToolStripTextBox>(form, "tbxFactLabel").Text);
                Assert.Contains("A cold wind blows.", text.Text);
                engine.Close();
            }
        }

        /// <summary>The views drop-down, the retractable panels and the left tabs switch the layout; its sizes go to the config, bounded.</summary>
        [Fact]
        public void ViewsPanelsAndTabsSwitchTheLayoutKeptInTheConfig()
        {
            using (var form = new FMMain())
            {
                form.Show();
                Control graph = Field<Control>(form, "pnlGraphMain"), right = Field<Control>(form, "pnlRightPanel"), left = Field<Control>(form, "pnlLeftPanel");
                Control text = Field<Control>(form, "rtbFactDescription"), image = Field<Control>(form, "pnlFactImage"), actions = Field<Control>(form, "pnlFactActions");
                Click(form, "tlsViewRedaction");
                // The flags are, in order, graph, right panel, text, image and actions: the
                // redaction view keeps only the text, filling the right panel.
                Assert.Equal(new[] { false, true, true, false, false }, new[] { graph, right, text, image, actions }.Select(c => c.Visible));
                Assert.Equal(DockStyle.Fill, right.Dock);
                Click(form, "tlsViewMedia");
                Assert.Equal(new[] { false, true, false, true, false }, new[] { graph, right, text, image, actions }.Select(c => c.Visible));
                Assert.Equal(DockStyle.Fill, image.Dock);
                Click(form, "tlsViewGraph");
                Assert.Equal(new[] { true, false }, new[] { graph, right }.Select(c => c.Visible));
                Click(form, "tlsViewGeneral");
                Assert.True(new[] { graph, right, text, image, actions }.All(c => c.Visible));
                Assert.Equal(DockStyle.Right, right.Dock);

                int width = left.Width;
                Call(form, "tlsLeftPanelRetractable_Click", null, EventArgs.Empty);
                // Retracting shrinks the left panel to the width of its toggle button; a second
                // click restores the width it had.
                Assert.Equal(Field<Control>(form, "tlsLeftPanelRetractable").Width, left.Width);
                Call(form, "tlsLeftPanelRetractable_Click", null, EventArgs.Empty);
                Assert.Equal(width, left.Width);
                Call(form, "tsbLeftPanel_Click", Field<ToolStripButton>(form, "tsbMainStatistics"), EventArgs.Empty);
                Assert.Same(Field<TabPage>(form, "tbpLeftPanelPropertiesStatistics"), Field<TabControl>(form, "tbcLeftPanelProperties").SelectedTab);

                GApplicationConfig config = Field<GApplicationWinform>(form, "m_application").Config;
                left.Width = 250;
                Call(form, "m_application_OnSaveConfig");
                // Saving the config records the left panel's width.
                Assert.Equal(250, config.GetInt("Layout.FactsListPanel.Width", 0));
                config.SetInt("Layout.FactsListPanel.Width", 5000);
                config.SetInt("Layout.EditPanel.Width", 300);
                Call(form, "m_application_OnApplyConfig");
                // Applying the config bounds the stored 5000 to 700, while 300 for the edit panel
                // is kept.
                Assert.Equal(700, left.Width);
                Assert.Equal(300, right.Width);
            }
        }

        /// <summary>Each tool adds its node at the click: a fact, then an action, a condition and an activator between the selected node and the clicked one.</summary>
        [Fact]
        public void GraphToolsAddTheirNodesWhereClicked()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                var graph = Field<G2DGraphControl>(form, "m_graphControl");
                Fact start = engine.Model.GetStartFact();

                Click(form, "tsbCreateFact");
                Mouse(graph, "OnMouseDown", GPoint.FromValues(start.X + 200, start.Y + 100));
                Fact room = engine.CurrentFact;
                Assert.NotSame(start, room);
                // The click at (+200, +100) from start gives a fact at (+190, +90), a shift of 10
                // on each axis, and the new fact becomes current and selected.
                Assert.Equal(GPoint.FromValues(start.X + 190, start.Y + 90), room.Position);
                Assert.Equal(new G2DGraphNode[] { room }, graph.Selecteds.Nodes);
                // After one use the tool falls back to Select.
                Assert.True(Field<ToolStripButton>(form, "tsbSelect").Checked);

                Click(form, "tsbCreateAction");
                // The action goes from the current fact, room, to the clicked start.
                Mouse(graph, "OnMouseDown", start.Position);
                Action back = room.DestinationActions.Single();
                Assert.Same(start, back.DestinationFact);

                graph.Selecteds.SetUnique(back);
                Click(form, "tsbCreateCondition");
                // The condition goes from the selected action to the clicked fact.
                Mouse(graph, "OnMouseDown", room.Position);
                Assert.Same(room, back.Conditions.Single().ConditioningFact);

                graph.Selecteds.SetUnique(start);
                Click(form, "tsbCreateActivator");
                // The activator runs from the selected start to the clicked room.
                Mouse(graph, "OnMouseDown", room.Position);
                Assert.Equal(new[] { start, room }, engine.Model.Activators.SelectMany(a => new[] { a.ActivatingFact, a.ActivatedFact }));

                graph.Selecteds.SetUnique(room);
                Click(form, "tsbPlace");
                // The selected room is placed under the clicked start.
                Mouse(graph, "OnMouseDown", start.Position);
                Assert.Same(start, room.ParentFact);
                engine.Close();
            }
        }

        /// <summary>
        /// A rubber band takes a group with its facts and link; pasted, the copies keep them. Deleting
        /// the last fact of the list, toggles, auto-layout, search and zooms act on the graph.
        /// </summary>
        [Fact]
        public void GraphEditsActOnTheSelection()
        {
            using (var form = new FMMain())
            {
                form.Show();
                Engine engine = NewGame(form);
                Model model = engine.Model;
                var graph = Field<G2DGraphControl>(form, "m_graphControl");
                Fact start = model.GetStartFact(), hall = engine.CreateFact(null, GPoint.FromValues(start.X + 100, start.Y));
                Fact room = engine.CreateFact(null, GPoint.FromValues(start.X + 160, start.Y)), castle = engine.CreateFact(null, GPoint.FromValues(0, 0));
                model.PlaceFact(hall, castle);
                model.PlaceFact(room, castle);
                Action enter = model.CreateAction(hall, room);
                hall.Label = "Hall";

                graph.LeftButtonSelectionMode = true;
                // The band from (+30, -80) to (+230, +80) around start covers hall at +100 and
                // room at +160; the test expects their group castle and the link enter with them,
                // in the order castle, hall, enter, room.
                Drag(graph, GPoint.FromValues(start.X + 30, start.Y - 80), GPoint.FromValues(start.X + 230, start.Y + 80));
                Assert.Equal(new G2DGraphNode[] { castle, hall, enter, room }, graph.Selecteds.Nodes);
                Call(form, "tsbCopy_Click", null, EventArgs.Empty);
                Click(form, "tsbPaste");
                Mouse(graph, "OnMouseDown", GPoint.FromValues(start.X, start.Y + 300));
                // Pasted copies take the label plus " (copy)", and keep both their group and their
                // link to each other.
                Fact hallCopy = model.GetFactByLabel("Hall (copy)");
                Assert.Equal(castle.Label + " (copy)", hallCopy.ParentFact.Label);
                Assert.Equal(room.Label + " (copy)", hallCopy.DestinationActions.Single().DestinationFact.Label);
                // 4 facts (start, hall, room, castle) plus the 3 copies give 7.
                Assert.Equal(7, model.Facts.Length);
                // This link from start to hall is in place when the auto-layout below puts start,
                // hall and room at x 300, 600 and 900.
                model.CreateAction(start, hall);

                Fact last = model.Facts.Last();
                engine.SetCurrentFact(last);
                Call(form, "UI_FactsList_Rebuild");
                graph.Selecteds.SetUnique(last);
                // Removal asks for confirmation, which Confirmed answers; the facts list drops
                // from 7 to 6.
                Confirmed(() => Click(form, "tsbRemove"));
                Assert.Equal(6, Field<BindingSource>(form, "bdsFacts").Count);
                Assert.DoesNotContain(last, model.Facts);

                // A double click on an action switches its condition type to Or; on a fact it sets
                // InitialyVisited.
                Mouse(graph, "OnMouseDown", enter.Position, 2);
                Assert.Equal(ConditionType.Or, enter.ConditionType);
                Mouse(graph, "OnMouseDown", room.Position, 2);
                Assert.True(room.InitialyVisited);
                graph.Selecteds.SetUnique(room);
                Call(form, "tsbVisited_Click", null, EventArgs.Empty);
                Call(form, "tsbShallBeVisited_Click", null, EventArgs.Empty);
                // The Visited button sets Visited, and the ShallBeVisited button switches
                // InitialyVisited back off.
                Assert.Equal(new[] { true, false }, new[] { room.Visited, room.InitialyVisited });

                Confirmed(() => Click(form, "tsbAutoLayoutGraph"));
                Assert.Equal(GPoint.FromValues(300, 0), start.Position);
                Assert.Equal(GPoint.FromValues(600, 0), hall.Position);
                Assert.Equal(GPoint.FromValues(900, 0), room.Position);

                Field<ToolStripTextBox>(form, "tbxSearch").Text = "Hall";
                // Typing in the search box centers the view on the matching fact.
                Assert.Equal(hall.Position, Middle(graph));
                Call(form, "tsbLocateStartFact_Click", null, EventArgs.Empty);
                Assert.Equal(start.Position, Middle(graph));

                Call(form, "tsbZoomFit_Click", null, EventArgs.Empty);
                Point corner = graph.Surface.Control.PointToScreen(new Point(graph.Surface.Width, graph.Surface.Height));
                GPoint topLeft = graph.GetUnZoomedPointRelative(corner.X - graph.Surface.Width, corner.Y - graph.Surface.Height), bottomRight = graph.GetUnZoomedPointRelative(corner.X, corner.Y);
                // After zoom-to-fit, every node lies strictly inside the visible area.
                Assert.All(model.Nodes, n => Assert.True(n.X > topLeft.X && n.X < bottomRight.X && n.Y > topLeft.Y && n.Y < bottomRight.Y));
                Call(form, "tsbZoom100_Click", null, EventArgs.Empty);
                // The tolerances compare to 6 decimal places.
                Assert.Equal(1, Zoom(graph), 6);
                GPoint underMouse = graph.GetUnZoomedPointRelative(Cursor.Position.X, Cursor.Position.Y);
                // One wheel notch (delta 120) raises the zoom from 1 to 1.12 and keeps the graph
                // point under the cursor fixed.
                Call(form, "FMMain_MouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, 120));
                Assert.Equal(1.12, Zoom(graph), 6);
                GPoint stillUnderMouse = graph.GetUnZoomedPointRelative(Cursor.Position.X, Cursor.Position.Y);
                Assert.Equal(underMouse.X, stillUnderMouse.X, 6);
                Assert.Equal(underMouse.Y, stillUnderMouse.Y, 6);
                engine.Close();
            }
        }

        /// <summary>
        /// Hits: inside a group its ring takes the click, its middle belongs to what lies there; a
        /// drag moves the selected group with its facts; the statistics count facts, errors and warnings.
        /// </summary>
        [Fact]
        public void GraphControlHitsDragsAndCounts()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Model model = engine.Model;
                var graph = Field<G2DGraphControl>(form, "m_graphControl");
                // group sits at start's position and inside 100 units to its right, placed in
                // group.
                Fact start = model.GetStartFact(), group = engine.CreateFact(null, start.Position), inside = engine.CreateFact(null, GPoint.FromValues(start.X + 100, start.Y));
                model.PlaceFact(inside, group);
                Action lost = model.CreateAction(start, null);
                lost.Description = string.Empty;

                Point screen = graph.Surface.Control.PointToScreen(Client(graph, GPoint.FromValues(inside.X + 6, inside.Y + 6)));
                // 6 units off inside's center hits inside, while 14 units off hits its group.
                Assert.Same(inside, graph.GetElementUnderUnzoomedPointRelative(screen.X, screen.Y));
                screen = graph.Surface.Control.PointToScreen(Client(graph, GPoint.FromValues(inside.X + 14, inside.Y + 14)));
                Assert.Same(group, graph.GetElementUnderUnzoomedPointRelative(screen.X, screen.Y));
                Mouse(graph, "OnMouseDown", GPoint.FromValues(inside.X + 14, inside.Y + 14));
                Mouse(graph, "OnMouseUp", GPoint.FromValues(inside.X + 14, inside.Y + 14));
                // A click released at that group point with the default tool leaves the selection
                // empty.
                Assert.Empty(graph.Selecteds.Nodes);

                // This point sits 12√2 + 7 (about 24) units above inside, where the drag is
                // expected to catch the group.
                GPoint ring = GPoint.FromValues(inside.X, inside.Y - 12 * Math.Sqrt(2) - 7);
                Drag(graph, ring, GPoint.FromValues(ring.X + 30, ring.Y + 20));
                Assert.Equal(new G2DGraphNode[] { group }, graph.Selecteds.Nodes);
                Assert.Same(group, engine.CurrentFact);
                // Dragging the group by (30, 20) moves its fact inside from (+100, 0) to (+130,
                // +20).
                Assert.Equal(GPoint.FromValues(start.X + 130, start.Y + 20), inside.Position);

                // An empty label makes inside count as an empty fact; lost has no destination and
                // an empty description.
                inside.Label = string.Empty;
                Paint(graph);
                string statistics = Field<Label>(form, "lblLeftPanelPropertiesStatistics").Text;
                // 3 facts: start, group and inside, of which one is a group; 2 errors split as one
                // unreachable fact and one action without destination.
                Assert.Contains("3 " + Translation("StatisticFacts"), statistics);
                Assert.Contains("1 " + Translation("StatisticGroupFacts"), statistics);
                Assert.Contains("2 " + Translation("StatisticErrors"), statistics);
                Assert.Contains("1 " + Translation("StatisticUnreachableFacts"), statistics);
                Assert.Contains("1 " + Translation("StatisticNoDestination"), statistics);
                Assert.Contains("2 " + Translation("StatisticWarnings"), statistics);
                Assert.Contains("1 " + Translation("StatisticWarningsForEmptyFacts"), statistics);
                engine.Close();
            }
        }

        /// <summary>A fact inheriting its group's actions goes on through them: it is neither an impasse nor a dead end for reachability.</summary>
        [Fact]
        public void ChecksFollowInheritedActions()
        {
            var engine = new PELSAVIA.Core.Engine();
            Assert.True(engine.New());
            Model model = engine.Model;
            Fact start = model.GetStartFact(), cave = model.CreateFact(), exit = model.CreateFact(), group = model.CreateFact();
            model.PlaceFact(cave, group);
            model.CreateAction(start, cave);
            model.CreateAction(group, exit);
            // cave has no action of its own, so it is an impasse, and exit is reachable only
            // through group's action, which nothing enters.
            Assert.True(model.IsImpasse(cave));
            Assert.True(model.IsUnreachable(exit));
            cave.ParentInheritanceActions = true;
            // Once cave inherits group's actions, it goes on to exit, so cave is no longer an
            // impasse and exit is reachable.
            Assert.False(model.IsImpasse(cave));
            Assert.False(model.IsUnreachable(exit));
        }
    }
}
