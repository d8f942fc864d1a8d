/*
 * Tests of the editor's generator mods on a small saved game of three facts. HTML generation is
 * checked page by page against the model's actions and conditions. Printing is checked to write a
 * text book and page images, and that book is fed back through the modal text scanner to rebuild
 * the same facts and actions. Each test builds its game on a real FMMain through NewGame, using
 * the Field and Call reflection helpers imported from PlayerTests. Dispose removes the temporary
 * save folder and every generation folder NewGame recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools.Text;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor;
using PELSAVIA.Editor.Control;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Editor.Pluggin.Interface.Generation;
using Xunit;
using static PELSAVIA.Tests.PlayerTests;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Tests
{
    /// <summary>The generator mods the editor loads from Pluggins/Generation (HTML_game, Printer) and the text scanner.</summary>
    public class GeneratorModsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test saves its games into its own
        /// folder.
        /// </summary>
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-mods-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Generation folders are filled by NewGame. Dispose deletes only those that exist, since a
        /// test may never generate into one.
        /// </summary>
        private readonly List<string> m_generations = new List<string>();

        public GeneratorModsTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            // Recursive delete, so the saved game files inside go too.
            Directory.Delete(m_directory, true);
            foreach (string directory in m_generations.Where(Directory.Exists))
                Directory.Delete(directory, true);
        }

        /// <summary>
        /// A saved game: the hall leads down to the cave and, once the cave was visited or the
        /// lake was not, to the lake ("If you want to" swim); cave and lake lead back.
        /// </summary>
        private Engine NewGame(FMMain form)
        {
            // The engine is reached through the form's private application. FileNew then starts a
            // fresh game the way the menu command would.
            var application = Field<GApplicationWinform>(form, "m_application");
            var engine = (Engine)application.Controler;
            Call(application, "FileNew");
            Model model = engine.Model;
            // hall is the start fact of the new game, and cave and lake are added to it.
            Fact hall = model.GetStartFact(), cave = model.CreateFact(), lake = model.CreateFact();
            hall.DirectRtfText = "A cold hall.";
            cave.DirectRtfText = "A dark cave.\nWater drips.";
            lake.DirectRtfText = "A still lake.";
            model.CreateAction(hall, cave).Description = "Go down";
            Action swim = model.CreateAction(hall, lake);
            swim.Description = "Swim";
            swim.PrintedPrefix = "If you want to";
            // With Or, swim is offered when either condition holds: the cave was visited, or the
            // lake was not.
            swim.ConditionType = ConditionType.Or;
            model.AddCondition(swim, cave, true);
            model.AddCondition(swim, lake, false);
            model.CreateAction(cave, hall).Description = "Climb back";
            model.CreateAction(lake, hall).Description = "Go back";
            // The generation folder name is set before saving. GameGenerationDirectory is read
            // only after SaveAs, once the game has a file name.
            engine.ConfigLocalGenerationDirectory = "Generations";
            // A fresh GUID in the file name keeps several NewGame calls in one test from
            // overwriting each other.
            Assert.True(engine.SaveAs(Path.Combine(m_directory, "mods" + Guid.NewGuid().ToString("N") + ".pelsavia")));
            m_generations.Add(engine.GameGenerationDirectory);
            return engine;
        }

        private static GeneratorModInfo Mod(Engine engine, string id)
        {
            // Single throws when the mod is not loaded or is loaded twice.
            return engine.Generator.GeneratorModInfos.Single(m => m.Id == id);
        }

        private static string Text(Fact fact)
        {
            // Converts the RTF to plain text and trims it, so "A cold hall." compares without a
            // trailing line break.
            return GRtfConverter.GetText(fact.DirectRtfText, false, false).Trim();
        }

        [Fact]
        public void BuildHtmlWritesAPagePerFactLinkedAsTheActionsAndAnIndexToTheStart()
        {
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                Fact hall = engine.Model.GetStartFact();
                // What tsiHtmlBuildAndLaunch_Click does before it opens the index in the default program.
                Assert.True(engine.Generator.Generate("HTML_game"));
                // The mod writes its files into the final folder it derives from the game's
                // generation folder.
                string folder = engine.Generator.GetFinalDirectory(engine.GameGenerationDirectory, Mod(engine, "HTML_game").GeneratorMod);
                // Pages are keyed by file name, such as "chapter2.html".
                Dictionary<string, string> pages = Directory.GetFiles(folder, "chapter*.html").ToDictionary(Path.GetFileName, File.ReadAllText);
                // A fact's page is the only page holding its text with line breaks turned into
                // "<br>\n". For example, the cave is found by "A dark cave.<br>\nWater drips.".
                Func<Fact, string> page = fact => pages.Single(p => p.Value.Contains(Text(fact).Replace("\n", "<br>\n"))).Key;
                // Substring(7) drops "chapter", so "chapter2.html" gives "2".
                Func<Fact, string> number = fact => page(fact).Substring(7).Replace(".html", string.Empty);

                // One page per fact, and index.html does not match the chapter pattern.
                Assert.Equal(3, pages.Count);
                Assert.Contains("<a href=\"" + page(hall) + "\" onclick=\"restart()\">Start</a>", File.ReadAllText(Path.Combine(folder, "index.html")));
                foreach (Fact fact in engine.Model.Facts)
                {
                    foreach (Action action in fact.DestinationActions)
                    {
                        string link = "<a href=\"" + page(action.DestinationFact) + "\"";
                        // Only swim has conditions. Its data-if lists the first condition with "+"
                        // (cave visited) and the second with "-" (lake not visited), in the order
                        // AddCondition added them. data-any marks the Or type.
                        if (action.Conditions.Length > 0)
                            link += " data-if=\"+" + number(action.Conditions[0].ConditioningFact) + " -" + number(action.Conditions[1].ConditioningFact) + "\" data-any";
                        Assert.Contains(link + ">" + action.Description + "</a>", pages[page(fact)]);
                    }
                }
                // The start page enters its own number when it loads.
                Assert.Contains("onload=\"enter(" + number(hall) + ")\"", pages[page(hall)]);

                // A start fact carrying its own number is the start beside an unnumbered fact given 0.
                hall.Label = "1_hall";
                Assert.True(engine.Generator.Generate("HTML_game"));
                // With the label "1_hall", the start page is chapter1.html.
                Assert.Contains("<a href=\"chapter1.html\" onclick=\"restart()\">Start</a>", File.ReadAllText(Path.Combine(folder, "index.html")));
            }
        }

        /// <summary>Each fact's text and each action as "source -> destination: wording [prefix]".</summary>
        private static string[] Graph(IEnumerable<Fact> facts)
        {
            // Sorting makes the comparison ignore fact order. Descriptions lose a final period and
            // are lower-cased, so "Swim" and "swim." compare equal. The prefix is kept in
            // brackets.
            return facts.Select(Text).Concat(facts.SelectMany(f => f.DestinationActions).Select(a =>
                Text(a.SourceFact) + " -> " + Text(a.DestinationFact) + ": " + a.Description.TrimEnd('.').ToLowerInvariant() + " [" + a.PrintedPrefix + "]")).OrderBy(s => s).ToArray();
        }

        [Fact]
        public void PrintMakesABookThatTheTextScannerReadsBackIntoTheSameFactsAndActions()
        {
            // Kept outside the first form so the second form's import can use them.
            string book;
            string[] printed;
            using (var form = new FMMain())
            {
                Engine engine = NewGame(form);
                var statuses = new List<string>();
                // Status messages are collected to find where the printed pages went.
                engine.OnStatus += statuses.Add;
                // Invokes the form's private print handler directly.
                Call(form, "m_application_OnFilePrint");
                string folder = engine.Generator.GetFinalDirectory(engine.GameGenerationDirectory, Mod(engine, "Printer").GeneratorMod);
                book = File.ReadAllText(Path.Combine(folder, "book.txt"));
                // The book opens with the start fact as chapter 0, followed by its text and a
                // blank line.
                Assert.StartsWith("0\nA cold hall.\n\n", book);
                // A conditioned action is printed as its prefix, the lower-cased description and
                // its chapter number.
                Assert.Matches(@"\nIf you want to swim, go to \d+\.\n", book);
                // No printer here: the pages are printed to files, and the status says where.
                Assert.True(File.Exists(Path.Combine(folder, "page1.png")));
                Assert.Contains(statuses, s => s.Contains(Path.Combine(folder, "page1.png")));
                printed = Graph(engine.Model.Facts);
            }
            using (var form = new FMMain())
            {
                // A second form with a fresh game, separate from the one that printed.
                var engine = (Engine)Field<GApplicationWinform>(form, "m_application").Controler;
                Call(Field<GApplicationWinform>(form, "m_application"), "FileNew");
                // Facts the new game already has are remembered, so that only imported facts are
                // compared later.
                Fact[] created = engine.Model.Facts;
                // Becomes true if the scanner is enabled when any status update happens during the
                // build.
                bool enabledWhileBuilding = false;
                // The scanner is modal: a timer works it as the user does (load, build the tree, OK).
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        // The timer keeps ticking until Import has opened the scanner.
                        FMTextScanner scanner = Application.OpenForms.OfType<FMTextScanner>().FirstOrDefault();
                        if (scanner == null)
                            return;
                        // Stopped at once so the scanner is worked only once.
                        timer.Stop();
                        Call(scanner, "SetText", book);
                        // Subscribed before the build so every status update during it is seen.
                        Field<Label>(scanner, "lblStatus").TextChanged += (s, a) => enabledWhileBuilding |= scanner.Enabled;
                        Call(scanner, "btnBuild_Click", null, EventArgs.Empty);
                        // Setting DialogResult on a modal form closes it, which lets Import
                        // return.
                        scanner.DialogResult = DialogResult.OK;
                    };
                    timer.Start();
                    // Import blocks in the modal scanner until the timer's handler closes it with
                    // OK.
                    Assert.True(engine.Generator.Import(Mod(engine, "Printer")));
                }
                // The imported facts and actions must match the printed graph exactly.
                Assert.Equal(printed, Graph(engine.Model.Facts.Except(created)));
                Assert.Equal("0", engine.Model.GetStartFact().Label);
                Assert.False(enabledWhileBuilding);
            }
        }

        /// <summary>A text ending on a one-character run, or on a choice's chapter reference, keeps its last chapter and choice.</summary>
        [Fact]
        public void TheScannerKeepsTheChoiceThatEndsTheText()
        {
            // The scanner is configured here directly with its regular expressions instead of
            // coming from a printed game.
            using (var scanner = new FMTextScanner
            {
                ExpressionChapterHeaders = @"(?<ChapterId>(?:^|\n)\s*\d+[ \t]*(?:\n|$))",
                ExpressionActions = @"(?<ActionTextStart>\n*[^\n]*?)(?<GotoExpressions>)(?<ChapterRef>\d+)(?<ActionTextEnd>\.?)",
                ExpressionGoTos = "[ ,;:-]*go to[ ]*",
                ExpressionConditionPrefixes = "If you want to "
            })
            {
                scanner.Show();
                // One ending has a period after the reference; the other ends on the reference
                // digits with nothing after.
                foreach (string end in new[] { "2.", "12" })
                {
                    Call(scanner, "SetText", "1\nA hall.\nGo north, go to " + end);
                    Call(scanner, "btnBuild_Click", null, EventArgs.Empty);
                    // The last fact struct must still be chapter 1, with its one choice.
                    GenerationFactStruct hall = scanner.FactStructs.Last();
                    Assert.Equal(1, hall.Number);
                    // The reference is parsed whole, giving 2 and 12.
                    Assert.Equal(int.Parse(end.TrimEnd('.')), hall.ActionStructs.Single().DestinationFactNumber);
                }
            }
        }
    }
}
