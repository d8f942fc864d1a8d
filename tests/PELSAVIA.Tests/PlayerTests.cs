/*
 * Tests of the player form FMMain and its Engine. Reflection helpers read private fields and
 * invoke private handlers, and GeneratorModsTests reuses Field and Call. SaveGame writes a
 * five-fact game into the test's folder. Each test opens it through the application, follows links
 * by description and checks which links the current page offers. The assembly attribute runs tests
 * one at a time, so forms seen through Application.OpenForms and the redirected Console.Out belong
 * to one test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools.Geometry;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Presentation;
using PELSAVIA.Player;
using Xunit;
using Action = PELSAVIA.Core.Data.Action;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELSAVIA.Tests
{
    public class PlayerTests : IDisposable
    {
        private readonly string m_directory = Path.Combine(Path.GetTempPath(), "pelsavia-player-" + Guid.NewGuid().ToString("N"));

        public PlayerTests()
        {
            Directory.CreateDirectory(m_directory);
        }

        public void Dispose()
        {
            Directory.Delete(m_directory, true);
        }

        internal static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by exact name. GetField returns null for an unknown
            // name, so GetValue then throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>Calls a form's private handler as its event would.</summary>
        internal static object Call(object owner, string name, params object[] arguments)
        {
            // Both public and private instance methods are found. An overloaded name makes
            // GetMethod throw, and exceptions from the handler come wrapped in
            // TargetInvocationException.
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, arguments);
        }

        /// <summary>Runs the call while the modal dialogs of type T it opens are answered.</summary>
        internal static void Answering<T>(System.Action<T> answer, System.Action call) where T : Form
        {
            // A WinForms timer ticks on the UI thread through the message loop, which keeps
            // running while a modal dialog is shown.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Copied first, because answering closes dialogs and changes OpenForms.
                    foreach (T dialog in Application.OpenForms.OfType<T>().Where(f => f.Modal).ToArray())
                        answer(dialog);
                };
                timer.Start();
                // The call runs synchronously. The timer is disposed when it returns.
                call();
            }
        }

        /// <summary>Runs the call while answering Yes to the confirmation it shows.</summary>
        internal static void Confirmed(System.Action call)
        {
            // Form matches any modal dialog, not only a particular kind.
            Answering<Form>(dialog => dialog.DialogResult = DialogResult.Yes, call);
        }

        /// <summary>
        /// Hall → Corridor (and a door area on the hall to the Room); Corridor → Cellar only once
        /// the Room was visited; Cellar → End by autoplay after one second.
        /// </summary>
        private string SaveGame()
        {
            var engine = new PELSAVIA.Core.Engine();
            engine.New();
            Model model = engine.Model;
            Fact hall = model.GetStartFact();
            // The label lets tests recognise the start page after a reset.
            hall.Label = "Hall";
            Fact corridor = model.CreateFact(), room = model.CreateFact(), cellar = model.CreateFact(), end = model.CreateFact();
            model.CreateAction(hall, corridor).Description = "Go north";
            model.CreateAction(corridor, room).Description = "Enter the room";
            Action down = model.CreateAction(corridor, cellar);
            down.Description = "Go down";
            model.AddCondition(down, room, true);
            model.CreateAction(room, corridor).Description = "Back";
            // The delay of 1 is the one second the autoplay test sleeps past.
            model.CreateAction(cellar, end).AutoExecutionDelay = 1;
            Media door = model.CreateMedia();
            door.Kind = "Image";
            door.Filename = "door.png";
            Fact_Media area = model.CreateFactMedia(hall, door, 0);
            // The door covers the middle of the hall image, from a quarter to three quarters on
            // each axis.
            area.AreaRect = new GRectangle(0.25, 0.25, 0.5, 0.5);
            Action open = model.CreateAction(hall, room);
            open.Description = "Open the door";
            model.SetActionFactMedia(open, area);
            string fileName = Path.Combine(m_directory, "game.pelsavia");
            Assert.True(engine.SaveAs(fileName));
            return fileName;
        }

        private static string[] Links(FMMain form)
        {
            // Each link's LinkData is the Action it follows.
            return Field<LinkLabel>(form, "llbFactActions").Links.Cast<LinkLabel.Link>().Select(l => ((Action)l.LinkData).Description).ToArray();
        }

        private static void Follow(FMMain form, string description)
        {
            // First throws if the page has no link with that description.
            LinkLabel.Link link = Field<LinkLabel>(form, "llbFactActions").Links.Cast<LinkLabel.Link>().First(l => ((Action)l.LinkData).Description == description);
            Call(form, "llbActions_LinkClicked", null, new LinkLabelLinkClickedEventArgs(link));
        }

        [Fact]
        public void StartJoinsEngineAndImageControl()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = Assert.IsType<PELSAVIA.Player.Engine>(application.Controler);
                Assert.Same(application, engine.Application);
                var imageControl = Field<ImageControl>(form, "m_imageControl");
                Assert.Same(Field<BindingSource>(form, "bdsFactMedias"), imageControl.FactMedias);
                // The player's image control is bound to the form's fact media but is not
                // editable.
                Assert.False(imageControl.IsEditable);
            }
        }

        [Fact]
        public void OpenPlaysTheFirstPageAndLinksFollowTheRules()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = (PELSAVIA.Player.Engine)application.Controler;
                Assert.True(application.FileOpen(SaveGame()));
                Assert.True(engine.IsRunning);
                // The hall offers its two actions. Its one media area is bound for display.
                Assert.Equal(new[] { "Go north", "Open the door" }, Links(form));
                Assert.Single(Field<BindingSource>(form, "bdsFactMedias").List);

                Follow(form, "Go north");
                Assert.Equal(new[] { "Enter the room" }, Links(form));
                Follow(form, "Enter the room");
                Follow(form, "Back");
                // Having visited the room satisfies the condition on "Go down".
                Assert.Equal(new[] { "Enter the room", "Go down" }, Links(form));

                Call(form, "tsbResetFromBeginning_Click", null, EventArgs.Empty);
                Assert.Equal("Hall", engine.CurrentFact.Label);
                Follow(form, "Go north");
                // A reset forgets the visit, so "Go down" is hidden again.
                Assert.Equal(new[] { "Enter the room" }, Links(form));

                Call(application, "FileClose");
                // Closing the game empties the links.
                Assert.Empty(Links(form));
            }
        }

        [Fact]
        public void AnAreaClickFollowsItsActionAndAutoplayMovesOn()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = (PELSAVIA.Player.Engine)application.Controler;
                application.FileOpen(SaveGame());
                Action open = engine.GetCurrentFactAuthorizedActions().Single(a => a.FactMedia != null);
                // The image control proposes the one action of the clicked area, and the form
                // follows it.
                Call(form, "m_imageControl_OnProposedActions", new object[] { new[] { open } });
                Assert.Same(open.DestinationFact, engine.CurrentFact);

                Follow(form, "Back");
                Follow(form, "Go down");
                Fact cellar = engine.CurrentFact;
                Call(form, "timAutoAction_Tick", null, EventArgs.Empty);
                // A tick before the one-second delay leaves the cellar in place.
                Assert.Same(cellar, engine.CurrentFact);
                Thread.Sleep(1100);
                Call(form, "timAutoAction_Tick", null, EventArgs.Empty);
                // After 1.1 seconds, a tick follows the autoplay action away from the cellar.
                Assert.NotSame(cellar, engine.CurrentFact);
            }
        }

        [Fact]
        public void ASavegameBringsItsPageBackAndAnotherGamesIsRefused()
        {
            string savegame = Path.Combine(m_directory, "page.pelsaviasave");
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = (PELSAVIA.Player.Engine)application.Controler;
                application.FileOpen(SaveGame());
                Follow(form, "Go north");
                Follow(form, "Enter the room");
                // The context is saved on the room page.
                Assert.True(engine.SaveContext(savegame));
                Call(form, "tsbResetFromBeginning_Click", null, EventArgs.Empty);

                Assert.True(engine.LoadContext(savegame));
                // The form's load-context handler refreshes the links to the room's "Back".
                Call(form, "m_application_OnFileLoadContext");
                Assert.Equal(new[] { "Back" }, Links(form));

                Assert.False(engine.LoadContext(Path.Combine(m_directory, "missing.pelsaviasave")));
                // SaveGame writes a new game over the same path. The earlier savegame does not
                // belong to it, so it is refused and the hall stays current.
                application.FileOpen(SaveGame());
                Assert.False(engine.LoadContext(savegame));
                Assert.Equal("Hall", engine.CurrentFact.Label);
            }
        }

        [Fact]
        public void SpokenHandsTheNewPagesTextToTheSpeechDevice()
        {
            // Kept so the console can be restored after capturing speech.
            TextWriter output = Console.Out;
            var spoken = new StringWriter();
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                var engine = (PELSAVIA.Player.Engine)application.Controler;
                application.FileOpen(SaveGame());
                // The first action is "Go north", so this sets the corridor's text.
                engine.GetCurrentFactActions()[0].DestinationFact.DirectRtfText = "A long corridor";
                Console.SetOut(spoken);
                engine.ConfigSpoken = true;
                Follow(form, "Go north");
                engine.ConfigSpoken = false;
                // Speech is off for the room, so only the corridor is captured.
                Follow(form, "Enter the room");
                Console.SetOut(output);
                Assert.Equal("Speaking: A long corridor", spoken.ToString().Trim());
            }
        }

        [Fact]
        public void FullScreenHidesTheBarsAndPanelSizesAreKept()
        {
            using (var form = new FMMain())
            {
                var application = Field<GApplicationWinform>(form, "m_application");
                // Shown, because a control on a hidden form always reports Visible as false.
                form.Show();
                Call(application, "ToggleFullScreen");
                Assert.False(Field<ToolStrip>(form, "tlsMenu").Visible);
                Call(application, "ToggleFullScreen");
                Assert.True(Field<ToolStrip>(form, "tlsMenu").Visible);

                Field<Panel>(form, "pnlFactReader").Width = 321;
                // Saving stores the width 321. Applying restores it over the 500 set in between.
                Call(form, "m_application_OnSaveConfig");
                Field<Panel>(form, "pnlFactReader").Width = 500;
                Call(form, "m_application_OnApplyConfig");
                Assert.Equal(321, Field<Panel>(form, "pnlFactReader").Width);
            }
        }
    }
}
