/*
 * Tests the core engine and its Model end to end: conditions deciding whether an action is
 * authorized, text, media and actions inherited up the fact hierarchy, navigation with activators
 * and restart, autoplay, clicks on image areas of a scene, the save/open/export/import round trip,
 * and savegames refused without a game. xUnit builds a new CoreTests instance for each test, so
 * the constructor makes a fresh temporary folder and Dispose deletes it. Helpers start games
 * through New(), read RTF back as plain text, and build in-memory PNG and WAV bytes that the tests
 * store in the engine's DB under the path the engine gives for each media.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Presentation;
using Xunit;
using Action = PELSAVIA.Core.Data.Action;
using Activator = PELSAVIA.Core.Data.Activator;
using CoreEngine = PELSAVIA.Core.Engine;

namespace PELSAVIA.Tests
{
    public class CoreTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name gives each test instance its own folder, so saved games and exports
        /// from different tests never share files.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-tests-" + Guid.NewGuid().ToString("N"));

        public CoreTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            // Recursive delete also removes the subfolders that Export creates.
            Directory.Delete(m_directory, true);
        }

        /// <summary>
        /// The constraint lets one helper start either the core engine or the player engine (used
        /// by the last test), with New() already asserted to succeed.
        /// </summary>
        private static T NewGame<T>() where T : CoreEngine, new()
        {
            var engine = new T();
            Assert.True(engine.New());
            return engine;
        }

        private static string PlainText(string rtf)
        {
            // Loading RTF into a RichTextBox and reading Text drops the control words; paragraphs
            // come back as "\n", which callers trim at the end.
            using (var box = new RichTextBox { Rtf = rtf })
                return box.Text;
        }

        private static byte[] Png(int width, int height, Color color)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                // ToArray copies the encoded PNG out before the using blocks dispose the stream.
                return stream.ToArray();
            }
        }

        /// <summary>A short silent 8-bit mono wav.</summary>
        private static byte[] Wav()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                // BinaryWriter writes these ASCII chars one byte each with its default encoding,
                // so each tag takes exactly four bytes.
                writer.Write("RIFF".ToCharArray());
                // The RIFF size counts every byte after this field: "WAVEfmt " (8) plus the five
                // ints (20) plus "data" (4) plus the data length (4) gives 36, then the 800 data
                // bytes.
                writer.Write(36 + 800);
                writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(new int[] { 16, 0x10001, 8000, 8000, 0x80001 }.SelectMany(BitConverter.GetBytes).ToArray());
                writer.Write("data".ToCharArray());
                // This length must equal the number of sample bytes written on the next line.
                writer.Write(800);
                // In unsigned 8-bit samples 128 is the midpoint, so all 800 samples are silence.
                writer.Write(Enumerable.Repeat((byte)128, 800).ToArray());
                return stream.ToArray();
            }
        }

        [Fact]
        public void AuthorizationFollowsConditions()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Model model = engine.Model;
            Fact start = model.GetStartFact(), key = model.CreateFact(), door = model.CreateFact();
            Action action = model.CreateAction(start, door);
            // An action with no conditions is authorized.
            Assert.True(model.IsAuthorized(action));

            // key must be visited and door must not be; before ConditionType is changed, every
            // condition has to hold, and key is not visited yet, so authorization fails.
            model.AddCondition(action, key, true);
            model.AddCondition(action, door, false);
            Assert.False(model.IsAuthorized(action));
            key.Visited = true;
            // key visited and door not visited: both conditions hold.
            Assert.True(model.IsAuthorized(action));
            door.Visited = true;
            // Visiting door breaks the second condition, so the action is refused again.
            Assert.False(model.IsAuthorized(action));

            action.ConditionType = ConditionType.Or;
            // With Or, the visited key alone is enough even though door is visited.
            Assert.True(model.IsAuthorized(action));
            key.Visited = false;
            // Now neither condition holds: key is unvisited and door is visited.
            Assert.False(model.IsAuthorized(action));
            // The engine's current fact is still the start fact: its one action is listed but not
            // among the authorized ones.
            Assert.Empty(engine.GetCurrentFactAuthorizedActions());
            Assert.Single(engine.GetCurrentFactActions());
        }

        [Fact]
        public void FactsInheritTextMediasAndActionsAsFlagged()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Model model = engine.Model;
            Fact chapter = model.GetStartFact(), page = model.CreateFact(), line = model.CreateFact();
            chapter.DirectRtfText = "Chapter";
            page.DirectRtfText = "Page";
            line.DirectRtfText = "Line";
            model.PlaceFact(page, chapter);
            model.PlaceFact(line, page);
            // chapter is already page's parent and line's grandparent, so placing chapter under
            // line would form a cycle; the test expects PlaceFact to refuse it and return false.
            Assert.False(model.PlaceFact(chapter, line));
            Fact_Media backdrop = model.CreateFactMedia(chapter, null, -1);
            Fact_Media portrait = model.CreateFactMedia(line, null, -1);
            Action menu = model.CreateAction(chapter, chapter);
            Action next = model.CreateAction(line, chapter);
            // Inheritance chains level by level: line reaches chapter's content only while page
            // also inherits, as the second half of this test shows.
            page.ParentInheritanceText = page.ParentInheritanceMedia = page.ParentInheritanceActions = true;
            line.ParentInheritanceText = line.ParentInheritanceMedia = line.ParentInheritanceActions = true;

            engine.SetCurrentFact(line);
            int start = 0;
            // start comes back as the offset in the plain text where the current fact's own text
            // begins, here after "Chapter\nPage\n".
            string text = PlainText(engine.GetCurrentFactText(ref start));
            Assert.Equal("Chapter\nPage\nLine", text.TrimEnd('\n'));
            Assert.Equal("Line", text.Substring(start).TrimEnd('\n'));
            // Inherited medias come first (ancestor's backdrop, then line's portrait); actions
            // below list line's own action before the inherited one.
            Assert.Equal(new[] { backdrop, portrait }, engine.GetCurrentFactMedias());
            Assert.Equal(new[] { next, menu }, engine.GetCurrentFactActions());
            Assert.True(model.IsInheritedAction(line, menu));
            Assert.False(model.IsInheritedAction(line, next));
            Assert.True(model.IsInheritedFactMedia(line, backdrop));

            // Clearing only page's flags cuts chapter off from line, while line still inherits
            // from page.
            page.ParentInheritanceText = page.ParentInheritanceMedia = page.ParentInheritanceActions = false;
            Assert.Equal("Page\nLine", PlainText(engine.GetCurrentFactText(ref start)).TrimEnd('\n'));
            Assert.Equal(new[] { portrait }, engine.GetCurrentFactMedias());
            Assert.Equal(new[] { next }, engine.GetCurrentFactActions());

            // Passing null does not change the current fact.
            engine.SetCurrentFact(null);
            Assert.Same(line, engine.CurrentFact);
            // An engine that never opened a game still returns text rather than null.
            Assert.NotNull(new CoreEngine().GetCurrentFactText(ref start));
        }

        [Fact]
        public void NavigationVisitsActivatesAndRestarts()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Model model = engine.Model;
            Fact start = model.GetStartFact(), hall = model.CreateFact(), alarm = model.CreateFact(), seen = model.CreateFact();
            // seen starts visited and is also flagged InitialyVisited, which is what restart
            // restores.
            seen.InitialyVisited = seen.Visited = true;
            Activator activator = model.CreateActivator(hall, alarm);
            Action enter = model.CreateAction(start, hall);
            Media sound = model.CreateMedia();
            // The kind is looked up from the file name, and the wav is stored under the DB path
            // the engine computes for this media.
            sound.Kind = model.GetMediaKind("ring.wav");
            sound.Filename = "ring.wav";
            engine.DB.SetFileBytes(engine.GetMediaFilePathInDb(sound), Wav());
            model.CreateFactMedia(hall, sound, -1);
            // After RestartGame, start is visited and every other fact that is not initially
            // visited is unvisited.
            engine.RestartGame();
            Assert.True(start.Visited);
            Assert.False(hall.Visited || alarm.Visited);

            // A null action is ignored: the engine does not throw and the following navigation
            // still works.
            engine.NavigateThroughAction(null);
            engine.NavigateThroughAction(enter);
            Assert.Same(hall, engine.CurrentFact);
            // Entering hall visits hall; the activator from hall to alarm then marks alarm and the
            // activator itself visited.
            Assert.True(hall.Visited && alarm.Visited && activator.Visited);
            // Stops any sound effect or music hall's media may have started, so nothing keeps
            // playing after the test.
            engine.StopPlayingSoundEffects();
            engine.StopPlayingMusics();

            // Unvisiting seen shows that restart brings visited flags back from InitialyVisited,
            // not from their current values.
            seen.Visited = false;
            engine.RestartGame();
            Assert.Same(start, engine.CurrentFact);
            // After restart the current fact is start again, while CurrentAction still holds the
            // last action taken.
            Assert.Same(enter, engine.CurrentAction);
            Assert.False(hall.Visited || alarm.Visited || activator.Visited);
            Assert.True(seen.Visited);
        }

        [Fact]
        public void NoAutoplayWhileNotRunning()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Fact start = engine.Model.GetStartFact();
            // start gets one action with an auto-execution delay, the only candidate for autoplay.
            engine.Model.CreateAction(start, engine.Model.CreateFact()).AutoExecutionDelay = 1;
            engine.IsRunning = true;
            // Checked right away, before the delay has passed, nothing is executed.
            Assert.False(engine.CheckAndNavigateThroughAutoplayAction());
            engine.IsRunning = false;
            // After 1.1 s the delay has passed, but with IsRunning false the check still returns
            // false and the current fact stays start.
            Thread.Sleep(1100);
            Assert.False(engine.CheckAndNavigateThroughAutoplayAction());
            Assert.Same(start, engine.CurrentFact);
        }

        [Fact]
        public void SceneClickProposesTheAreasAuthorizedActions()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Model model = engine.Model;
            Fact chapter = model.GetStartFact(), page = model.CreateFact(), key = model.CreateFact();
            model.PlaceFact(page, chapter);
            // page inherits chapter's medias and actions, so chapter's door image and its locked
            // action reach page.
            page.ParentInheritanceMedia = page.ParentInheritanceActions = true;
            Media image = model.CreateMedia();
            image.Kind = "Image";
            image.Filename = "door.png";
            engine.DB.SetFileBytes(engine.GetMediaFilePathInDb(image), Png(4, 4, Color.Red));
            Fact_Media door = model.CreateFactMedia(chapter, image, -1);
            // The area is in scene-relative units: x 0.5, width 0.5, full height, that is the
            // right half of the scene.
            door.AreaRect = new GRectangle(0.5, 0, 0.5, 1);
            Action open = model.CreateAction(page, key);
            Action locked = model.CreateAction(chapter, key);
            // locked, inherited from chapter, needs key visited, which never happens here, so it
            // is not authorized.
            model.AddCondition(locked, key, true);
            model.SetActionFactMedia(open, door);
            model.SetActionFactMedia(locked, door);
            engine.SetCurrentFact(page);
            using (var panel = new Panel { Width = 200, Height = 100 })
            {
                // Ratio 2 matches the 200 by 100 panel; with IsEditable false, a click on an area
                // proposes its actions instead of editing it.
                var control = new ImageControl(engine.Displayer.CreateSurface(panel)) { IsEditable = false, Ratio = 2 };
                Action[] proposed = null;
                control.OnProposedActions += actions => proposed = actions;
                // The control asks for its shapes through this event; the handler returns the
                // current fact's inherited shapes for the medias bound below.
                control.OnGet2DSceneShapes += () =>
                {
                    var shapes = new List<G2DSceneShape>();
                    int frames = 1, count = 1;
                    engine.GetInheritedShapesOfFact(shapes, engine.CurrentFact, control.FactMedias.List as Fact_Media[], ref frames, ref count);
                    return shapes.ToArray();
                };
                control.FactMedias = new BindingSource { DataSource = engine.GetCurrentFactMedias() };
                // Invoking the protected OnMouseClick through reflection raises the panel's
                // MouseClick without a real mouse.
                MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                // x 50 is a quarter of the 200-pixel width, left of the area starting at 0.5, so
                // no actions are proposed and proposed stays null.
                click.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 50, 0) });
                Assert.Null(proposed);
                // x 150 is at 0.75, inside the area; of the two actions tied to door, only open is
                // authorized, so it is proposed alone.
                click.Invoke(panel, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 150, 50, 0) });
                Assert.Equal(new[] { open }, proposed);
                using (var bitmap = new Bitmap(200, 100))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Painting into a bitmap shows the red image drawn only over the right half,
                    // while the left half keeps the panel's BackColor.
                    typeof(Control).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { new PaintEventArgs(graphics, new Rectangle(0, 0, 200, 100)) });
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(150, 50).ToArgb());
                    Assert.Equal(panel.BackColor.ToArgb(), bitmap.GetPixel(50, 50).ToArgb());
                }
            }
        }

        [Fact]
        public void GameFileKeepsEveryElement()
        {
            CoreEngine engine = NewGame<CoreEngine>();
            Model model = engine.Model;
            Game game = model.Game;
            // A tab in the title, and below a newline and a backslash in the comment, check that
            // such characters survive the save format.
            game.Title = "Title\twith tab";
            game.Author = "Author";
            game.Version = new Version(2, 3, 4);
            game.Language = "fr";
            game.SceneRatio = 1.5;
            game.GoToChapterText = "go to";
            game.DefaultActionPrintedPrefix = "If";
            model.DefaultFont = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            Fact start = model.GetStartFact(), room = model.CreateFact(), key = model.CreateFact();
            room.Label = "Room";
            room.Comment = "line 1\nline 2 \\ end";
            room.DirectRtfText = @"{\rtf1\ansi Room text\par}";
            // Fractional and negative coordinates must come back exactly.
            room.Position = GPoint.FromValues(10.25, -3);
            room.InitialyVisited = true;
            room.MediaGenerateMerged = room.StateManagement = room.ParentInheritanceMedia = true;
            model.PlaceFact(key, room);
            Media image = model.CreateMedia();
            image.Kind = model.GetMediaKind("picture.png");
            image.Filename = engine.FindFreeMediaFileName(".png");
            image.Label = "picture.png";
            byte[] bytes = Png(8, 4, Color.Blue);
            // The PNG bytes are stored in the DB before saving so they go into the game file with
            // the model.
            Assert.True(engine.DB.SetFileBytes(engine.GetMediaFilePathInDb(image), bytes));
            Fact_Media area = model.CreateFactMedia(room, image, -1);
            area.AreaRect = new GRectangle(0.1, 0.2, 0.3, 0.4);
            area.EditTransparency = 50;
            // Index 0 puts this media-less entry before area, which is why the loaded list has it
            // at [0] and area at [1].
            model.CreateFactMedia(room, null, 0);
            Action action = model.CreateAction(start, room);
            action.Description = "Enter";
            action.PrintedPrefix = "If you have the key";
            action.AutoExecutionDelay = 7;
            action.ConditionType = ConditionType.Or;
            model.SetActionFactMedia(action, area);
            model.AddCondition(action, key, false);
            model.CreateActivator(room, key);
            string fileName = Path.Combine(m_directory, "game.pelsavia");
            Assert.True(engine.SaveAs(fileName));

            var copy = new CoreEngine();
            // A failed open leaves the engine without a game.
            Assert.False(copy.Open(Path.Combine(m_directory, "missing.pelsavia")));
            Assert.Null(copy.Model.Game);
            Assert.True(copy.Open(fileName));
            Model loaded = copy.Model;
            Assert.Equal(game.Id, loaded.Game.Id);
            Assert.Equal("Title\twith tab", loaded.Game.Title);
            Assert.Equal(new Version(2, 3, 4), loaded.Game.Version);
            Assert.Equal(new object[] { "Author", "fr", 1.5, "go to", "If" },
                new object[] { loaded.Game.Author, loaded.GetLanguage(), loaded.Game.SceneRatio, loaded.Game.GoToChapterText, loaded.Game.DefaultActionPrintedPrefix });
            Assert.Equal(12, loaded.DefaultFont.Size);
            Assert.True(loaded.DefaultFont.Bold);
            Assert.Equal(model.Facts.Select(f => f.Label), loaded.Facts.Select(f => f.Label));
            Assert.Equal(start.Label, loaded.GetStartFact().Label);
            // Opening makes the start fact current.
            Assert.Same(loaded.GetStartFact(), copy.CurrentFact);

            // Facts keep their order: start, room, key.
            Fact room2 = loaded.Facts[1], key2 = loaded.Facts[2];
            // ParentInheritanceText was never set, so it must load as false while the other flags
            // load as true.
            Assert.Equal(new object[] { room.Comment, room.DirectRtfText, room.Position, true, true, true, true, false },
                new object[] { room2.Comment, room2.DirectRtfText, room2.Position, room2.InitialyVisited, room2.MediaGenerateMerged, room2.StateManagement, room2.ParentInheritanceMedia, room2.ParentInheritanceText });
            Assert.Same(room2, key2.ParentFact);
            Fact_Media area2 = room2.DirectFact_Medias[1];
            Assert.Null(room2.DirectFact_Medias[0].Media);
            Assert.Equal(new GRectangle(0.1, 0.2, 0.3, 0.4), area2.AreaRect);
            Assert.Equal(50, area2.EditTransparency);
            Assert.Equal(new[] { "picture.png", image.Filename, "Image" }, new[] { area2.Media.Label, area2.Media.Filename, area2.Media.Kind });
            Assert.Equal(bytes, copy.DB.GetFileBytes(copy.GetMediaFilePathInDb(area2.Media)));
            // The image comes back 8 pixels wide, as built by Png(8, 4, ...).
            Assert.Equal(8, copy.GetImage(area2.Media).Width);

            Action action2 = Assert.Single(loaded.Actions);
            Assert.Equal(new object[] { "Enter", "If you have the key", 7, ConditionType.Or, action.Position },
                new object[] { action2.Description, action2.PrintedPrefix, action2.AutoExecutionDelay, action2.ConditionType, action2.Position });
            Assert.Same(room2, action2.DestinationFact);
            Assert.Same(area2, action2.FactMedia);
            Condition condition2 = Assert.Single(action2.Conditions);
            Assert.Same(key2, condition2.ConditioningFact);
            Assert.False(condition2.RequiredFactVisited);
            Activator activator2 = Assert.Single(loaded.Activators);
            Assert.Same(room2, activator2.ActivatingFact);
            Assert.Same(key2, activator2.ActivatedFact);

            // Navigating into room makes it current, so its two medias yield the scene shapes
            // checked below.
            copy.NavigateThroughAction(action2);
            var shapes = new List<G2DSceneShape>();
            int frames = 1, count = 1;
            copy.GetInheritedShapesOfFact(shapes, copy.CurrentFact, copy.GetCurrentFactMedias(), ref frames, ref count);
            // Each shape maps to itself when tagged area2 and to its Image otherwise, so the
            // media-less entry shows as null before area2.
            Assert.Equal(new object[] { null, area2 }, shapes.Select(s => s.Tag == area2 ? s.Tag : s.Image).ToArray());
            // count starts at 1 and the test expects 3 once the shapes are gathered.
            Assert.Equal(3, count);

            string folder = Path.Combine(m_directory, "export");
            // Export writes a folder tree whose data part holds model.txt; Import reads that tree
            // into another engine.
            Assert.True(copy.Export(folder));
            Assert.True(File.Exists(Path.Combine(folder, "pelsavia", "data", "model.txt")));
            CoreEngine imported = NewGame<CoreEngine>();
            Assert.True(imported.Import(folder));
            Assert.Equal(game.Id, imported.Model.Game.Id);
            Assert.Equal(bytes, imported.DB.GetFileBytes(imported.GetMediaFilePathInDb(imported.Model.Medias[0])));
            // A folder without an export is refused, and the game imported before stays in place.
            Assert.False(imported.Import(m_directory));
            Assert.Equal(game.Id, imported.Model.Game.Id);

            // Close drops the game and the DB and empties the facts.
            copy.Close();
            Assert.Null(copy.Model.Game);
            Assert.Null(copy.DB);
            Assert.Empty(copy.Model.Facts);
        }

        [Fact]
        public void NoSavegameWithoutAGameAndAnEmptyOneIsRefused()
        {
            // The player engine with no game refuses to write a savegame.
            Assert.False(new PELSAVIA.Player.Engine().SaveContext(Path.Combine(m_directory, "none.pelsaviasave")));
            // A serializer over an engine with no game writes an empty string.
            Assert.Equal(string.Empty, new PELSAVIA.Core.Serialization.SavegameSerializer(new CoreEngine()).Write());
            var engine = NewGame<PELSAVIA.Player.Engine>();
            // Reading empty text is refused and leaves the current fact on the start fact.
            Assert.False(new PELSAVIA.Core.Serialization.SavegameSerializer(engine).Read(""));
            Assert.Same(engine.Model.GetStartFact(), engine.CurrentFact);
        }
    }
}
