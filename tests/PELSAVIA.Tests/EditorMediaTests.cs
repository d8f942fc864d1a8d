/*
 * Exercises the editor's media handling through the main form FMMain, its media dialog and its
 * image control, by driving their event handlers and mouse overrides directly rather than through
 * a real window. Each test gets its own temporary folder: the constructor creates it and Dispose
 * deletes it recursively. Png and File write input files into that folder, and NewGame starts a
 * game there and saves it under a name. The tests then check the editor engine's model and, in the
 * first test, a separate core engine that reopens the saved file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Display.Abstract;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Presentation;
using PELSAVIA.Editor;
using PELSAVIA.Editor.Control;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Tests
{
    public class EditorMediaTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so the GUID in the name gives every test its
        /// own folder; the "N" format writes the GUID as 32 hex digits without hyphens.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-media-" + Guid.NewGuid().ToString("N"));

        public EditorMediaTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            // The recursive delete also removes the saved game and any exported files; it runs
            // after each test's using block has disposed its form.
            Directory.Delete(m_directory, true);
        }

        /// <summary>
        /// Writes a picture of one flat colour at the given pixel size and returns its path. The
        /// tests later read that width back, such as 20 for sky.png after the game is reopened.
        /// </summary>
        private string Png(string name, int width, int height, Color color)
        {
            string path = Path.Combine(m_directory, name);
            using (var bitmap = new Bitmap(width, height))
            {
                // The Graphics is disposed before Save, so the clear is finished before the bitmap
                // is written.
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Writes a tiny file of fixed bytes under the given name and returns its path; the tests
        /// use it for the sound and the text file, which are not pictures.
        /// </summary>
        private string File(string name)
        {
            string path = Path.Combine(m_directory, name);
            System.IO.File.WriteAllBytes(path, new byte[] { 82, 73, 70, 70, 0 });
            return path;
        }

        /// <summary>A new game saved in the test folder, as the editor has it after New and Save as.</summary>
        private static Engine NewGame(FMMain form, string fileName)
        {
            var application = Field<GApplicationWinform>(form, "m_application");
            Call(application, "FileNew");
            var engine = (Engine)application.Controler;
            // SaveAs gives the game its file name, so a later Save without arguments writes to the
            // same file.
            Assert.True(engine.SaveAs(fileName));
            return engine;
        }

        private static void Mouse(Control control, string name, int x, int y)
        {
            // Invokes Control's protected On... method with a left button, one click and no wheel
            // delta, so the panel's handlers run as if the user did it; x and y are the panel's
            // client pixels.
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Two images and a sound are added, shown with thumbnails and renamed in the media dialog,
        /// linked to areas of the start fact, sized in the boxes, moved and resized with the mouse,
        /// an action attached to an area from the scene; the saved game holds it all.
        /// </summary>
        [Fact]
        public void MediasLinkedToMovedAreasAreKeptInTheSavedGame()
        {
            string game = Path.Combine(m_directory, "game.pelsavia");
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form, game);
                string sunsetFile = Png("sunset.png", 40, 30, Color.Red), skyFile = Png("sky.png", 20, 30, Color.Blue);
                // The && short-circuits, so if one add fails the later ones are not tried and the
                // assertion fails.
                Assert.True(engine.AddMedia(sunsetFile) && engine.AddMedia(skyFile) && engine.AddMedia(File("beep.wav")));
                Media[] medias = engine.Model.Medias;
                Assert.Equal(new[] { "Image", "Image", "Sound" }, medias.Select(m => m.Kind));

                var dialog = Field<FMMedia>(form, "m_fmMedia");
                // Each row is requested as a virtual ListView would request it; an ImageIndex of 0
                // or more means a thumbnail was made for that media.
                foreach (int index in new[] { 0, 1, 2 })
                {
                    var item = new RetrieveVirtualItemEventArgs(index);
                    Call(dialog, "lsvMedias_RetrieveVirtualItem", null, item);
                    Assert.True(item.Item.ImageIndex >= 0);
                }
                // Renaming row 1 changes the label of the second media, sky.png.
                Call(dialog, "lsvMedias_AfterLabelEdit", null, new LabelEditEventArgs(1, "Sky"));
                Assert.Equal("Sky", medias[1].Label);

                // Each add creates an area, which becomes the current one, and then links the
                // chosen media to it. The first area gets the sunset and the second gets the sky,
                // which is left current.
                Call(form, "tsbFactMediaAdd_Click", null, EventArgs.Empty);
                engine.SetCurrentMedia(medias[0]);
                Assert.True(engine.SetCurrentFactMediaCurrentMedia());
                Call(form, "tsbFactMediaAdd_Click", null, EventArgs.Empty);
                engine.SetCurrentMedia(medias[1]);
                Assert.True(engine.SetCurrentFactMediaCurrentMedia());
                Call(form, "UI_CurrentFact_MediasList_Refresh");
                Fact_Media sky = engine.CurrentFactMedia;
                // The boxes are percentages of the scene, so 40 and 50 become 0.4 and 0.5; the new
                // area starts at 0,0.
                Field<ToolStripTextBox>(form, "tbxImageShapeW").Text = "40";
                Field<ToolStripTextBox>(form, "tbxImageShapeH").Text = "50";
                Assert.Equal(new GRectangle(0, 0, 0.4, 0.5), sky.AreaRect);

                var imageControl = Field<ImageControl>(form, "m_imageControl");
                Control panel = Field<GSurface>(imageControl, "m_surface").Control;
                // Scene is the rectangle in panel pixels where the fact is drawn; area coordinates
                // are fractions of its width and height.
                var scene = (GRectangle)typeof(ImageControl).GetProperty("Scene", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(imageControl);
                int left = (int)scene.X, top = (int)scene.Y;
                // The drag starts 5 pixels inside the area and ends at 35,25, so it moves the area
                // by 30 by 20 pixels. With a scene 300 wide, X becomes 0.1 and the X box shows
                // "10".
                Mouse(panel, "OnMouseDown", left + 5, top + 5);
                Mouse(panel, "OnMouseMove", left + 35, top + 25);
                Mouse(panel, "OnMouseUp", left + 35, top + 25);
                Assert.Equal(30 / scene.Width, sky.AreaRect.X, 6);
                Assert.Equal(20 / scene.Height, sky.AreaRect.Y, 6);
                Assert.Equal((30 / scene.Width * 100).ToString("F0"), Field<ToolStripTextBox>(form, "tbxImageShapeX").Text);
                // This point is 2 pixels inside the bottom-right corner, where dragging resizes
                // instead of moving. Dragging 20 left and 10 down changes the size: with a 400 by
                // 300 scene the width goes from 0.4 to 0.35 and the height from 0.5 to about
                // 0.533.
                int right = (int)(scene.X + sky.AreaRect.Right * scene.Width) - 2, bottom = (int)(scene.Y + sky.AreaRect.Bottom * scene.Height) - 2;
                Mouse(panel, "OnMouseDown", right, bottom);
                Mouse(panel, "OnMouseMove", right - 20, bottom + 10);
                Mouse(panel, "OnMouseUp", right - 20, bottom + 10);
                Assert.Equal(0.4 - 20 / scene.Width, sky.AreaRect.Width, 6);
                Assert.Equal(0.5 + 10 / scene.Height, sky.AreaRect.Height, 6);

                // The action links the start fact to a new fact; its description is the text later
                // looked for in the attach menu.
                Fact start = engine.CurrentFact, end = engine.Model.CreateFact();
                Action open = engine.Model.CreateAction(start, end);
                open.Description = "Open";
                // The point 40,30 is 10 pixels inside the area's moved top-left corner. Down and
                // up at the same point do not drag, and the click then opens the actions menu for
                // that area.
                Mouse(panel, "OnMouseDown", left + 40, top + 30);
                Mouse(panel, "OnMouseUp", left + 40, top + 30);
                Mouse(panel, "OnMouseClick", left + 40, top + 30);
                var menu = Field<ContextMenuStrip>(form, "cmsActions");
                // The last menu entry is the attach item; each of its sub-items is tagged with an
                // action. The menu is closed before the click is simulated, so it does not stay
                // open.
                var attach = (ToolStripMenuItem)menu.Items[menu.Items.Count - 1];
                menu.Close();
                Call(form, "L_addItem_DropDownItemClicked", attach, new ToolStripItemClickedEventArgs(attach.DropDownItems.Cast<ToolStripItem>().Single(i => i.Tag == open)));
                Assert.Same(sky, open.FactMedia);
                // The area is copied before saving so it can be compared exactly with the one that
                // is read back.
                GRectangle area = sky.AreaRect;
                Assert.True(engine.Save());

                // A core engine, not the editor, reopens the file, so the checks depend only on
                // what was saved.
                var saved = new PELSAVIA.Core.Engine();
                Assert.True(saved.Open(game));
                Assert.Equal(new[] { "sunset.png", "Sky", "beep.wav" }, saved.Model.Medias.Select(m => m.Label));
                // The stored bytes equal the original sky.png, so the media file is kept unchanged
                // in the game.
                Assert.Equal(System.IO.File.ReadAllBytes(skyFile), saved.DB.GetFileBytes(saved.GetMediaFilePathInDb(saved.Model.Medias[1])));
                Fact_Media[] areas = saved.GetCurrentFactMedias();
                Assert.Equal(new[] { "sunset.png", "Sky" }, areas.Select(a => a.Media.Label));
                Assert.Equal(area, areas[1].AreaRect);
                Assert.Same(areas[1], saved.Model.Actions.Single().FactMedia);
                // 20 is the pixel width sky.png was written with.
                Assert.Equal(20, saved.GetImage(areas[1].Media).Width);
            }
        }

        /// <summary>Only picture and sound files are added, and a media is replaced only by a file of its kind, under its own name.</summary>
        [Fact]
        public void MediaFilesAreTakenByKind()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form, Path.Combine(m_directory, "game.pelsavia"));
                // The text file has no media kind, so it is refused and the list stays empty.
                Assert.Equal("None", engine.Model.GetMediaKind("notes.txt"));
                Assert.False(engine.AddMedia(File("notes.txt")));
                Assert.Empty(engine.Model.Medias);

                Assert.True(engine.AddMedia(Png("a.png", 10, 10, Color.Red)));
                Media media = engine.CurrentMedia;
                string path = engine.GetMediaFilePathInDb(media);
                Assert.Equal(10, engine.GetImage(media).Width);
                // An image cannot be replaced by a sound; the width read afterwards shows the old
                // picture is still there.
                Assert.False(engine.ImportCurrentMedia(File("beep.wav")));
                Assert.Equal(10, engine.GetImage(media).Width);
                // A picture saved with a .jpg name is still an image and is accepted. Its stored
                // path does not change, so the media keeps its own name.
                Assert.True(engine.ImportCurrentMedia(Png("b.jpg", 30, 10, Color.Green)));
                Assert.Equal(path, engine.GetMediaFilePathInDb(media));
                Assert.Equal(30, engine.GetImage(media).Width);
                // A 30 by 10 picture fitted into a 16 by 16 box keeps its ratio: 16 wide and 5.33
                // high, which gives 16 by 5.
                Assert.Equal(new Size(16, 5), engine.GetThumbnailImage(media, 16, 16).ToImage().Size);

                // The "out" folder does not exist yet, so the export must create it for this
                // assertion to hold.
                string exported = Path.Combine(m_directory, "out", "b.png");
                Assert.True(engine.ExportCurrentMedia(exported));
                Assert.Equal(engine.DB.GetFileBytes(path), System.IO.File.ReadAllBytes(exported));
            }
        }

        /// <summary>
        /// Deleting a media in the media dialog removes its file and its links, shrinks the list and
        /// forgets its thumbnail, so the next media given its file name shows its own.
        /// </summary>
        [Fact]
        public void ADeletedMediaLeavesNeitherFileNorThumbnail()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form, Path.Combine(m_directory, "game.pelsavia"));
                Assert.True(engine.AddMedia(Png("a.png", 10, 10, Color.Red)) && engine.AddMedia(File("beep.wav")));
                Media image = engine.Model.Medias[0];
                string path = engine.GetMediaFilePathInDb(image);
                // The area links the image to the current fact, so the removal below can be seen
                // to clear that link.
                Fact_Media area = engine.Model.CreateFactMedia(engine.CurrentFact, image, -1);
                var dialog = Field<FMMedia>(form, "m_fmMedia");
                var list = Field<ListView>(dialog, "lsvMedias");
                var thumbnails = Field<ImageList>(dialog, "imlMedias");
                // Asking for both rows loads one thumbnail for each media into the image list.
                foreach (int index in new[] { 0, 1 })
                    Call(dialog, "lsvMedias_RetrieveVirtualItem", null, new RetrieveVirtualItemEventArgs(index));
                Assert.Equal(2, thumbnails.Images.Count);

                engine.SetCurrentMedia(image);
                Confirmed(() => Call(dialog, "tsmMediaRemove_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "beep.wav" }, engine.Model.Medias.Select(m => m.Label));
                Assert.False(engine.DB.IsFile(path));
                Assert.Null(area.Media);
                Assert.Equal(1, list.VirtualListSize);
                // Thumbnails are keyed by the media's Filename: the removed image's entry is gone
                // and the sound's entry stays.
                Assert.False(thumbnails.Images.ContainsKey(image.Filename));
                Assert.True(thumbnails.Images.ContainsKey(engine.Model.Medias[0].Filename));

                Assert.True(engine.AddMedia(Png("c.png", 10, 10, Color.Blue)));
                // The new picture gets the removed image's Filename, so a stale thumbnail under
                // that key would still show red; the blue pixel proves it was rebuilt.
                Assert.Equal(image.Filename, engine.CurrentMedia.Filename);
                var item = new RetrieveVirtualItemEventArgs(1);
                Call(dialog, "lsvMedias_RetrieveVirtualItem", null, item);
                using (var thumbnail = new Bitmap(thumbnails.Images[item.Item.ImageIndex]))
                    Assert.Equal(Color.Blue.ToArgb(), thumbnail.GetPixel(32, 32).ToArgb());
            }
        }

        /// <summary>
        /// The fact's own areas are reordered, cycled through the edit transparencies and deleted;
        /// an area inherited from the parent is neither deleted, linked nor unlinked from the child.
        /// Area numbers in the grid are those the actions show.
        /// </summary>
        [Fact]
        public void OwnAreasAreEditedAndInheritedOnesLeft()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form, Path.Combine(m_directory, "game.pelsavia"));
                Model model = engine.Model;
                Assert.True(engine.AddMedia(Png("a.png", 10, 10, Color.Red)));
                Fact parent = engine.CurrentFact, child = model.CreateFact();
                Assert.True(model.PlaceFact(child, parent));
                // With inheritance on, the parent's areas show up in the child's list.
                child.ParentInheritanceMedia = true;
                Fact_Media inherited = model.CreateFactMedia(parent, null, -1);
                engine.SetCurrentFact(child);
                Call(form, "tsbFactMediaAdd_Click", null, EventArgs.Empty);
                Fact_Media first = engine.CurrentFactMedia;
                Call(form, "tsbFactMediaAdd_Click", null, EventArgs.Empty);
                Fact_Media second = engine.CurrentFactMedia;
                // The inherited area comes first, then the child's own areas in the order they
                // were made.
                Assert.Equal(new[] { inherited, first, second }, engine.GetCurrentFactMedias());
                // Moving the current area (second) up puts it before first in the child's own
                // list.
                Call(form, "tsbFactImageUp_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { second, first }, child.DirectFact_Medias);
                var grid = Field<DataGridView>(form, "dgvFactMedia");
                // Row 1 of the grid holds second, because the inherited area takes row 0.
                var number = new DataGridViewCellFormattingEventArgs(Field<DataGridViewColumn>(form, "dgcFactMediaNumber").Index, 1, null, typeof(string), new DataGridViewCellStyle());
                Call(form, "dgvFactMedia_CellFormatting", grid, number);
                Assert.Equal(second.InheritedNumber.ToString(), number.Value);

                // Three clicks on the visible cell of row 1 step the edit transparency through
                // 100, 50 and 0.
                var visible = new DataGridViewCellEventArgs(Field<DataGridViewColumn>(form, "dgcFactMediaVisible").Index, 1);
                var transparencies = new int[3];
                for (int i = 0; i < 3; i++)
                {
                    Call(form, "dgvFactMedia_CellContentClick", grid, visible);
                    transparencies[i] = second.EditTransparency;
                }
                Assert.Equal(new[] { 100, 50, 0 }, transparencies);

                // Removes the current area, second, and leaves first.
                Confirmed(() => Call(form, "tsbFactMediaRemove_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { first }, child.DirectFact_Medias);

                // With the inherited area current in the child, removing it, linking it and
                // unlinking it all fail. The area stays on the parent, and it keeps whatever media
                // was given to it through the model.
                engine.SetCurrentFactMedia(inherited);
                engine.SetCurrentMedia(model.Medias[0]);
                Confirmed(() => Call(form, "tsbFactMediaRemove_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { inherited }, parent.DirectFact_Medias);
                Assert.False(engine.SetCurrentFactMediaCurrentMedia());
                Assert.Null(inherited.Media);
                model.SetFactMediaMedia(inherited, model.Medias[0]);
                Assert.False(engine.UnsetCurrentFactMediaMedia());
                Assert.NotNull(inherited.Media);
            }
        }
    }
}
