/*
 * Tests the editor's generation features: exporting a game with the XML mod and importing it back,
 * the fact numbers and media files the generator hands a mod, the custom files a mod keeps in the
 * game's DB, and publishing to an FTP server. Each test builds the same saved game through
 * NewGame, which writes an image and a .pelsavia file under a temporary directory for the instance
 * and records the game's generation directory. xUnit makes a new instance for each test, so the
 * constructor and Dispose run around every test and delete both directories afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.AppFramework.WinForm;
using Gnerx.Tools.Geometry;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor;
using PELSAVIA.Editor.Control;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Editor.Pluggin.Interface.Generation;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;

namespace PELSAVIA.Tests
{
    public class GenerationTests : IDisposable
    {
        /// <summary>The FTP server .ci/run starts (vsftpd, anonymous, writable "pub").</summary>
        private const string FtpUri = "ftp://127.0.0.1:2121/pub";
        /// <summary>
        /// A folder unique to each test instance, named with a GUID in "N" format (32 hex digits
        /// without dashes), so repeated or parallel runs do not share files.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-generation-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The generation directories of the games built here, deleted in Dispose along with
        /// m_directory.
        /// </summary>
        private readonly List<string> m_generations = new List<string>();

        public GenerationTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            Directory.Delete(m_directory, true);
            // Where(Directory.Exists) skips directories that were never generated, so Delete is
            // not called on a missing path.
            foreach (string directory in m_generations.Where(Directory.Exists))
                Directory.Delete(directory, true);
        }

        /// <summary>
        /// A saved game in the editor: the start hall leads to "3_cave" and, once the cave was
        /// visited, to "3_lake"; "b" activates the lake; the hall shows an image area.
        /// </summary>
        private Engine NewGame(FMMain form)
        {
            var application = Field<GApplicationWinform>(form, "m_application");
            var engine = (Engine)application.Controler;
            // FileNew runs through the application, so the engine starts from a new model whose
            // start fact becomes the hall.
            Call(application, "FileNew");
            Model model = engine.Model;
            Fact hall = model.GetStartFact(), cave = model.CreateFact(), lake = model.CreateFact(), b = model.CreateFact();
            hall.Label = "hall";
            cave.Label = "3_cave";
            lake.Label = "3_lake";
            b.Label = "b";
            model.CreateAction(hall, cave).Description = "Go down";
            model.AddCondition(model.CreateAction(hall, lake), cave, true);
            model.CreateActivator(b, lake);
            // A blank 8x8 PNG is enough to be stored as the hall's image media.
            string image = Path.Combine(m_directory, "door.png");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(image, ImageFormat.Png);
            Assert.NotNull(engine.SetFactMedia("hall", image, "Image"));
            // The area is given in fractions of the image; the numbering test checks that its 0.25
            // left edge comes out as X = 25.
            hall.DirectFact_Medias.Single().AreaRect = new GRectangle(0.25, 0.25, 0.5, 0.5);
            hall.MediaGenerateMerged = true;
            // A relative generation directory; the XML export test replaces it with an absolute
            // one.
            engine.ConfigLocalGenerationDirectory = "Generations";
            // The GUID in the file name gives each game its own file name, and so its own
            // generation folder, which is recorded for Dispose.
            Assert.True(engine.SaveAs(Path.Combine(m_directory, "story" + Guid.NewGuid().ToString("N") + ".pelsavia")));
            m_generations.Add(engine.GameGenerationDirectory);
            return engine;
        }

        /// <summary>
        /// Finds the installed mod with the XML identifier. Single throws if no mod or several mods
        /// match.
        /// </summary>
        private static GeneratorModInfo Xml(Engine engine)
        {
            return engine.Generator.GeneratorModInfos.Single(m => m.Id == GeneratorModXML.Identifier);
        }

        [Fact]
        public void TheXmlModExportsTheGameAndImportsItBackIntoANewGame()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                // A snapshot of the image media stored in the DB, keyed by file name, to compare
                // after the round trip.
                Dictionary<string, byte[]> files = engine.DB.List("pelsavia/medias/image").ToDictionary(f => f, f => engine.DB.GetFileBytes("pelsavia/medias/image/" + f));
                // An absolute generation directory is taken as it is.
                engine.ConfigLocalGenerationDirectory = Path.Combine(m_directory, "generations");
                TextBox logs;
                // The dialog runs the generation with the XML mod selected and is disposed at
                // once. Its log box is kept to check that it no longer receives statuses.
                using (var dialog = new FMGeneration(engine))
                {
                    logs = Field<TextBox>(dialog, "tbxGenerationLogs");
                    Xml(engine).Selected = true;
                    Call(dialog, "btnRebuild_Click", null, EventArgs.Empty);
                }
                // The folder the mod wrote to, under the absolute directory and the game's file
                // name.
                string folder = engine.Generator.GetFinalDirectory(engine.GameGenerationDirectory, Xml(engine).GeneratorMod);
                Assert.StartsWith(Path.Combine(m_directory, "generations", engine.GameFileName), folder);
                // A closed dialog no longer logs the engine's statuses; a cancelled folder choice imports nothing.
                var statuses = new List<string>();
                engine.OnStatus += statuses.Add;
                // Import opens a folder dialog. Answering Cancel makes it return false without
                // raising a status.
                Answering<Form>(d => d.DialogResult = DialogResult.Cancel, () => Assert.False(engine.Generator.Import(Xml(engine))));
                Assert.Empty(statuses);
                engine.SetStatus("closed");
                Assert.DoesNotContain("closed", logs.Text);
                string model = File.ReadAllText(Path.Combine(folder, "pelsavia", "data", "model.txt"));
                Assert.Contains("3_lake", model);
                Assert.Single(files);
                Assert.True(File.Exists(Path.Combine(folder, "pelsavia", "medias", "image", files.Keys.Single())));

                // A new game has no image media. Importing the folder restores the four facts in
                // their order.
                Assert.True(engine.New());
                Assert.Empty(engine.DB.List("pelsavia/medias/image"));
                Assert.True(Xml(engine).GeneratorMod.Import(folder));
                Assert.Equal(new[] { "hall", "3_cave", "3_lake", "b" }, engine.Model.Facts.Select(f => f.Label));
                // Exporting the imported game writes the same model.txt, and the image is back
                // with its original bytes, so the round trip keeps both.
                Assert.True(engine.Export(Path.Combine(m_directory, "again")));
                Assert.Equal(model, File.ReadAllText(Path.Combine(m_directory, "again", "pelsavia", "data", "model.txt")));
                Assert.Equal(files.Values.Single(), engine.DB.GetFileBytes("pelsavia/medias/image/" + files.Keys.Single()));
            }
        }

        /// <summary>The XML mod, asking for images and merged images, recording the facts the generator hands it.</summary>
        private class RecordingMod : GeneratorModXML, IGeneratorMod
        {
            public readonly List<GenerationFactStruct> Facts = new List<GenerationFactStruct>();

            public RecordingMod(Engine engine)
                : base(engine)
            {
            }

            /// <summary>
            /// These members hide the base ones with new. The generator still reaches them because
            /// the class re-implements IGeneratorMod, so calls through the interface map to these
            /// members.
            /// </summary>
            public new bool NeedsImages => true;
            public new bool NeedsMergedImages => true;

            /// <summary>
            /// Records each fact struct in the order it is given and writes nothing for the fact.
            /// </summary>
            public new bool GenerateFactEnd(GenerationGameStruct gameStruct, GenerationFactStruct factStruct)
            {
                Facts.Add(factStruct);
                return true;
            }
        }

        [Fact]
        public void LabelPrefixesNumberFactsTheRestTakeTheFreeNumbersAndMediasAreWritten()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                var mod = new RecordingMod(engine);
                // Generates with the recording mod directly, wrapped in a GeneratorModInfo for the
                // Engine assembly.
                Assert.True(engine.Generator.Generate(new GeneratorModInfo(engine, mod, typeof(Engine).Assembly)));
                Dictionary<string, int> numbers = mod.Facts.ToDictionary(f => f.Label, f => f.Number);
                // The "3_" label prefix fixes the cave at number 3 and the start hall takes 0. The
                // lake and b share the free numbers 1 and 2, in an order the test does not check.
                Assert.Equal(3, numbers["3_cave"]);
                Assert.Equal(0, numbers["hall"]);
                Assert.Equal(new[] { 1, 2 }, new[] { numbers["3_lake"], numbers["b"] }.OrderBy(n => n));
                GenerationFactStruct hall = mod.Facts.Single(f => f.Label == "hall");
                // The hall's actions lead to 3 and to the lake's number, and the condition on the
                // lake action points at the cave's number 3.
                Assert.Equal(new[] { 3, numbers["3_lake"] }, hall.ActionStructs.Select(a => a.DestinationFactNumber));
                Assert.Equal(3, hall.ActionStructs[1].ConditionStructs.Single().ConditionFactNumber);

                string folder = engine.Generator.GetFinalDirectory(engine.GameGenerationDirectory, mod);
                Assert.True(File.Exists(folder + hall.Images.Single().FileName));
                Assert.Equal(25, hall.Images.Single().X);
                // The merged image is named "m" plus the fact's Id plus ".png".
                Assert.Equal("m" + hall.Id + ".png", hall.MergedImageFile);
                Assert.True(File.Exists(folder + hall.MergedImageFile));
            }
        }

        [Fact]
        public void ACustomFileAddedRenamedAndRemovedInTheGridFollowsInTheDb()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                // The DB directory where the XML mod's custom files are kept.
                string directory = engine.Generator.GetCustomFilesDBDirectory(Xml(engine).GeneratorMod);
                using (var dialog = new FMGeneration(engine))
                {
                    var mods = Field<BindingSource>(dialog, "bdsAvailableGenerators");
                    // Selecting the XML mod in the list makes its custom files the ones the
                    // buttons work on.
                    mods.Position = mods.IndexOf(Xml(engine));
                    var files = Field<BindingSource>(dialog, "bdsAvailableGeneratorFiles");
                    // Two adds give "newfile.txt" and then "newfile1.txt", since the second name
                    // takes a number to stay unique.
                    Call(dialog, "btnAddModCustomFile_Click", null, EventArgs.Empty);
                    Call(dialog, "btnAddModCustomFile_Click", null, EventArgs.Empty);
                    Assert.Equal(new[] { "newfile.txt", "newfile1.txt" }, engine.DB.List(directory));
                    Call(dialog, "btnDelModCustomFile_Click", null, EventArgs.Empty);
                    Assert.Single(engine.DB.List(directory));

                    ((CustomFileInfo)files.Current).Name = "rules.txt";
                    Assert.Equal(new[] { "rules.txt" }, engine.DB.List(directory));
                    engine.DB.SetFileText(directory + "/rules.txt", "x=1");
                    Assert.Equal("x=1", engine.Generator.GetCustomFileText(Xml(engine).GeneratorMod, "rules.txt"));

                    // After a refresh from the DB, the renamed file is still current and its Path
                    // is the full DB path.
                    engine.Generator.RefreshCustomFiles(Xml(engine));
                    Assert.Equal(directory + "/rules.txt", ((CustomFileInfo)files.Current).Path);
                    Assert.Equal(new[] { "rules.txt" }, engine.DB.List(directory));

                    Call(dialog, "btnDelModCustomFile_Click", null, EventArgs.Empty);
                    Assert.Empty(engine.DB.List(directory));
                }
            }
        }

        [Fact]
        public void PublishUploadsTheGeneratedFilesToTheFtpServer()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                // An empty login for the anonymous server.
                engine.ConfigHTMLPublishURI = FtpUri;
                engine.ConfigHTMLPublishLogin = string.Empty;
                // The test URI is not written into the application's config.
                Assert.DoesNotContain("127.0.0.1", engine.Application.Config["Publish.URI"]);
                using (var dialog = new FMGeneration(engine))
                {
                    Xml(engine).Selected = true;
                    Call(dialog, "btnRebuild_Click", null, EventArgs.Empty);
                    // Each log change records whether the dialog was enabled, and the dialog must
                    // stay disabled for the whole upload.
                    bool enabledWhileUploading = false;
                    Field<TextBox>(dialog, "tbxGenerationLogs").TextChanged += (sender, e) => enabledWhileUploading |= dialog.Enabled;
                    // The connection dialog is accepted as it stands.
                    Answering<FMConnection>(connection => connection.DialogResult = DialogResult.OK, () => Call(dialog, "btnPublish_Click", null, EventArgs.Empty));
                    Assert.False(enabledWhileUploading);
                }
                Assert.Equal(FtpUri, engine.ConfigHTMLPublishURI);
                string local = engine.Generator.GetMainFilePath(engine.GameGenerationDirectory, Xml(engine).GeneratorMod).Replace('\\', '/');
                // The remote path is the URI, then the product name, the game's file name, the
                // "XML" folder and the file's path inside the generation. The uploaded bytes must
                // match the local file.
                string remote = FtpUri + "/" + engine.Application.Config.Product + "/" + engine.GameFileName + "/XML/pelsavia/data/model.txt";
                using (var client = new WebClient())
                    Assert.Equal(File.ReadAllBytes(local), client.DownloadData(remote));
            }
        }
    }
}
