/*
 * Tests of the core model and engine, with no form involved. They cover graph checks (unreachable
 * facts, impasses, unused groups, conditions that can never hold), deletion and what it takes with
 * it, upserts by label or number, passwords, and listing, exporting and merging media. Each test
 * starts from NewGame, and any files go into a temporary folder that Dispose removes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Properties;
using Xunit;
using Action = PELSAVIA.Core.Data.Action;
using Activator = PELSAVIA.Core.Data.Activator;
using CoreEngine = PELSAVIA.Core.Engine;

namespace PELSAVIA.Tests
{
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// xUnit creates an instance per test, so each test gets its own folder.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-model-tests-" + Guid.NewGuid().ToString("N"));

        public ModelTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            Directory.Delete(m_directory, true);
        }

        private static CoreEngine NewGame()
        {
            var engine = new CoreEngine();
            // New must succeed before Model holds a game with a start fact.
            Assert.True(engine.New());
            return engine;
        }

        [Fact]
        public void ChecksFindUnreachableImpassesAndNeverSatisfiedConditions()
        {
            Model model = NewGame().Model;
            Fact start = model.GetStartFact(), hall = model.CreateFact(), end = model.CreateFact(), lost = model.CreateFact(), group = model.CreateFact();
            // hall is placed inside group, which makes group a container.
            model.PlaceFact(hall, group);
            Action enter = model.CreateAction(start, hall);
            model.CreateAction(hall, end);
            // In the order start, hall, end, lost, group, only lost is reported unreachable. group
            // is not, though no action enters it.
            Assert.Equal(new[] { false, false, false, true, false }, new[] { start, hall, end, lost, group }.Select(model.IsUnreachable));
            // end and lost are impasses, having no action out. start and hall each have one. group
            // has none but is not counted.
            Assert.Equal(new[] { false, false, true, true, false }, new[] { start, hall, end, lost, group }.Select(model.IsImpasse));
            Assert.True(model.IsUnusedGroup(group));

            // lost is unreachable, so requiring it visited is expected to never hold.
            Condition needsLost = model.AddCondition(enter, lost, true);
            Condition needsNoStart = model.AddCondition(enter, start, false);
            // With no third argument the condition is negated, as the "!<...>" label below shows.
            Condition needsNoEnd = model.AddCondition(enter, end);
            // This action leaves hall yet requires hall not visited, which is expected to never
            // hold.
            Condition needsNoHall = model.AddCondition(model.CreateAction(hall, start), hall, false);
            // Only needsNoEnd, on the reachable end, can hold.
            Assert.Equal(new[] { true, true, false, true }, new[] { needsLost, needsNoStart, needsNoEnd, needsNoHall }.Select(model.IsNeverSatisfiedCondition));
            // An activator from end to lost makes the condition on lost satisfiable.
            model.CreateActivator(end, lost);
            Assert.False(model.IsNeverSatisfiedCondition(needsLost));
            // Toggling the condition's initially visited flag makes needsNoStart satisfiable.
            model.ToggleInitialyVisited(needsNoStart);
            Assert.False(model.IsNeverSatisfiedCondition(needsNoStart));
            // A negated condition's label is "!" followed by the fact label in angle brackets.
            Assert.Equal("!<" + end.Label + ">", model.GetFullLabelOfCondition(needsNoEnd, "/"));
            // The full label is the group's label, the separator, then hall's label.
            Assert.Equal(group.Label + "/" + hall.Label, model.GetFullLabel(hall, "/"));

            // RTF holding only a font table, a colour table and an empty paragraph counts as empty
            // text.
            hall.DirectRtfText = @"{\rtf1\ansi{\fonttbl{\f0\fnil Arial;}}{\colortbl ;\red0\green0\blue0;}\f0\fs17 \par }";
            Assert.True(model.IsTextEmpty(hall));
            hall.DirectRtfText = @"{\rtf1\ansi{\fonttbl{\f0\fnil Arial;}}\f0 A dark \b hall\b0\par }";
            Assert.False(model.IsTextEmpty(hall));
            // Search finds the visible words across a bold switch, while the font name in the
            // header is not matched.
            Assert.Same(hall, model.Search("dark hall"));
            Assert.Null(model.Search("arial"));

            model.Delete(start);
            // Once the start fact is gone, lost is no longer reported unreachable.
            Assert.False(model.IsUnreachable(lost));
        }

        [Fact]
        public void DeleteTakesWhatHangsOnTheElement()
        {
            CoreEngine engine = NewGame();
            Model model = engine.Model;
            Fact start = model.GetStartFact(), chapter = model.CreateFact(), room = model.CreateFact(), closet = model.CreateFact(), key = model.CreateFact();
            // The nesting is chapter, then room, then closet.
            model.PlaceFact(room, chapter);
            model.PlaceFact(closet, room);
            Action enter = model.CreateAction(start, room);
            Condition onRoom = model.AddCondition(model.CreateAction(key, start), room);
            Action leave = model.CreateAction(room, start);
            model.AddCondition(leave, key);
            model.CreateActivator(room, key);
            Media image = model.CreateMedia();
            // wall is an area of the image on room, and look below is tied to it.
            Fact_Media wall = model.CreateFactMedia(room, image, -1);
            Action look = model.CreateAction(closet, key);
            model.SetActionFactMedia(look, wall);

            Assert.True(model.Delete(room));
            // A second delete of the same fact returns false.
            Assert.False(model.Delete(room));
            Assert.DoesNotContain(room, model.Facts);
            // closet moves up to room's parent.
            Assert.Same(chapter, closet.ParentFact);
            Assert.DoesNotContain(room, chapter.Children);
            // leave starts at room and is removed. enter, which ends at room, stays with a null
            // destination.
            Assert.DoesNotContain(leave, model.Actions);
            Assert.Null(enter.DestinationFact);
            // The condition stays on its action but loses its fact. The activator out of room is
            // removed.
            Assert.Null(onRoom.ConditioningFact);
            Assert.Empty(model.Activators);
            Assert.Null(look.FactMedia);

            Fact_Media shelf = model.CreateFactMedia(closet, image, -1);
            // Deleting the media clears it from every area that used it.
            Assert.True(model.Delete(image));
            Assert.Null(shelf.Media);
            Assert.Empty(model.Medias);
            Assert.True(model.Delete(enter));
            Assert.Empty(start.DestinationActions);
            Assert.True(model.Delete(start));
            // Deleting the start fact leaves the game with none.
            Assert.Null(model.GetStartFact());
        }

        [Fact]
        public void ImportUpsertsFactsAndActionsByLabelAndNumber()
        {
            Model model = NewGame().Model;
            // Setting the default start label updates the existing start fact and places it at
            // (63, 196).
            Fact start = model.SetFact(Resources.DefaultStartLabel, "Once", true, 63, 196);
            Assert.Same(model.GetStartFact(), start);
            Assert.Equal(GPoint.FromValues(63, 196), start.Position);
            Fact room = model.SetFact("room", "Room");
            // An existing label is updated in place. The new text is kept, but the position (5, 5)
            // is ignored.
            Assert.Same(room, model.SetFact("room", "Big room", false, 5, 5));
            Assert.Equal("Big room", room.DirectRtfText);
            Assert.NotEqual(GPoint.FromValues(5, 5), room.Position);
            // A number becomes the label "12" and a new fact gets the position (300, 150).
            Fact twelve = model.SetFact(12, "Twelve");
            Assert.Equal(new object[] { "12", GPoint.FromValues(300, 150) }, new object[] { twelve.Label, twelve.Position });
            Assert.Same(twelve, model.SetFact(12, "Twelve again"));
            Fact cave = model.SetFact("7_cave", "Cave");
            // The number 7 finds the fact labelled "7_cave".
            Assert.Same(cave, model.SetFact(7, "Dark cave"));
            // Four facts: start, room, twelve and cave.
            Assert.Equal(4, model.Facts.Length);

            Action go = model.SetAction("room", 12, "Go", string.Empty);
            // Numbers and labels address the same action. "room=True, 7_cave=false" is parsed into
            // two conditions, with the booleans normalised to True and False.
            Assert.Same(go, model.SetAction("room", "12", "Go on", "room=True, 7_cave=false"));
            Assert.Equal("Go on", go.Description);
            Assert.Equal(new[] { "room:True", "7_cave:False" }, go.Conditions.Select(c => c.ConditioningFact.Label + ":" + c.RequiredFactVisited));
            // Text that is not a condition list becomes the printed prefix and adds no conditions.
            Action back = model.SetAction(12, 7, "Back", "If you have the key");
            Assert.Equal(new object[] { cave, "If you have the key", 0 }, new object[] { back.DestinationFact, back.PrintedPrefix, back.Conditions.Length });
            Assert.Same(back, model.SetAction(12, "7_cave", "Back", string.Empty));
            // An unknown destination returns null and creates nothing, so the count stays at two.
            Assert.Null(model.SetAction("room", "nowhere", "Lost", string.Empty));
            Assert.Equal(2, model.Actions.Length);

            // An unknown label leaves the start unchanged and returns false.
            Assert.False(model.SetStartFact("nowhere"));
            Assert.True(model.SetStartFact(12));
            Assert.Same(twelve, model.GetStartFact());
            Assert.True(model.SetStartFact("room"));
            Assert.Same(room, model.GetStartFact());
        }

        [Fact]
        public void PasswordsAreKeptInTheGameAndRemovedByEmpty()
        {
            CoreEngine engine = NewGame();
            Assert.False(engine.HasEditPassword || engine.HasReadPassword);
            engine.SaveEditionPassword("secret");
            engine.SaveReadPassword("open sesame");
            string fileName = Path.Combine(m_directory, "locked.pelsavia");
            // Both passwords must survive SaveAs and Open.
            Assert.True(engine.SaveAs(fileName));

            var copy = new CoreEngine();
            // The read password is supplied through EditorOptionsTests.AnswerPasswords before Open
            // asks for it.
            EditorOptionsTests.AnswerPasswords("open sesame");
            Assert.True(copy.Open(fileName));
            Assert.True(copy.HasEditPassword && copy.HasReadPassword);
            // An empty string removes one password and leaves the other in place.
            copy.SaveEditionPassword(string.Empty);
            Assert.False(copy.HasEditPassword);
            Assert.True(copy.HasReadPassword);
            copy.SaveReadPassword(string.Empty);
            Assert.False(copy.HasReadPassword);
            Assert.False(new CoreEngine().HasReadPassword);
        }

        [Fact]
        public void MediasOfAKindAreListedExportedAndMerged()
        {
            CoreEngine engine = NewGame();
            Model model = engine.Model;
            // The merged image below comes out 40 by 20, twice as wide as high.
            model.Game.SceneRatio = 2;
            Fact scene = model.GetStartFact(), page = model.CreateFact();
            model.PlaceFact(page, scene);
            Media red = AddImage(engine, "red.png", 10, 10, Color.Red), blue = AddImage(engine, "blue.png", 20, 10, Color.Blue);
            // red fills the left half of the scene. blue fills the lower right quarter of the
            // page.
            model.CreateFactMedia(scene, red, -1).AreaRect = new GRectangle(0, 0, 0.5, 1);
            model.CreateFactMedia(page, blue, -1).AreaRect = new GRectangle(0.5, 0.5, 0.5, 0.5);
            // page also shows the media of its parent scene.
            page.ParentInheritanceMedia = true;

            // Only Image media are listed, in creation order.
            Assert.Equal(new[] { "red.png", "blue.png" }, engine.ListMedia("Image"));
            Assert.Empty(engine.ListMedia("Sound"));
            Assert.True(engine.ExportMediasToDirectory(m_directory, "Image"));
            // The exported file holds exactly the bytes stored in the game database.
            Assert.Equal(engine.DB.GetFileBytes(engine.GetMediaFilePathInDb(blue)), File.ReadAllBytes(Path.Combine(m_directory, "blue.png")));

            using (var merged = (Bitmap)engine.GetMergedImage(page).ToImage())
            {
                // On 40 by 20, red covers x 0 to 20, so (10, 10) is red. Blue covers x 20 to 40
                // and y 10 to 20, so (30, 15) is blue. (30, 5) lies in neither area and stays
                // white.
                Assert.Equal(new Size(40, 20), merged.Size);
                Assert.Equal(Color.Red.ToArgb(), merged.GetPixel(10, 10).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), merged.GetPixel(30, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), merged.GetPixel(30, 5).ToArgb());
            }
            page.ParentInheritanceMedia = false;
            // Without inheritance, the left half holds no media and stays white.
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)engine.GetMergedImage(page).ToImage()).GetPixel(10, 10).ToArgb());
            // A fact with no media, inherited or its own, has no merged image.
            Assert.Null(engine.GetMergedImage(model.CreateFact()));
        }

        private static Media AddImage(CoreEngine engine, string name, int width, int height, Color color)
        {
            Media media = engine.Model.CreateMedia();
            // The kind comes from the file name, so ".png" makes it an Image.
            media.Kind = engine.Model.GetMediaKind(name);
            media.Filename = media.Label = name;
            using (var bitmap = new Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(stream, ImageFormat.Png);
                // The PNG bytes are stored in the engine's database at the media's path.
                engine.DB.SetFileBytes(engine.GetMediaFilePathInDb(media), stream.ToArray());
            }
            return media;
        }
    }
}
