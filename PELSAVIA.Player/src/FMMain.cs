/*
 * Main player window that hands its toolbar buttons to a GApplicationWinform. That application
 * obtains a player Engine as its controller, and this form handles its file, run, config, key and
 * language events. Navigation can come from a clicked action link, a context-menu choice, a single
 * action proposed by the image, the reset button or the one-second autoplay timer. Each of these
 * asks the Engine to move, then rebuilds the reader panel from the current fact's medias, text and
 * authorized actions. The image control draws the fact's inherited shapes on a surface made by the
 * Engine's displayer. Panel sizes are saved to and read back from the application config.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Gnerx.AppFramework;
using Gnerx.Tools;
using Gnerx.Tools.Collection;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.IO;
using Gnerx.Tools.Presentation;
using Gnerx.Tools.Presentation.Display.Abstract;
using Gnerx.Tools.Text;
using Gnerx.Tools.WinForm;
using PELSAVIA.Core;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Presentation;
using PELSAVIA.Core.Serialization;
using DataAction = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Player
{
    /// <summary>
    /// Holds the numeric action code under which the reset button is registered with AddShortcut.
    /// </summary>
    public class PELSAVIAApplicationAction
    {
        public PELSAVIAApplicationAction()
        {
        }

        public static int ResetBeginning = 103;
    }

    public partial class FMMain : FMNoTitleForm
    {
        /// <summary>
        /// Usable only once the constructor has built m_application. The as-cast yields the Engine
        /// returned by m_application_OnCreateControler.
        /// </summary>
        private Engine Engine => m_application.Controler as Engine;

        private GDictionary<string, DataAction> m_actions = new GDictionary<string, DataAction>();
        private GApplicationWinform m_application;
        /// <summary>
        /// Created at the end of the constructor, after Initialize, because its drawing surface
        /// comes from the Engine's displayer.
        /// </summary>
        private ImageControl m_imageControl;
        #region FMMain
        public FMMain()
        {
            // Must run first, so the buttons and panels exist before they are handed to the
            // application parameters.
            InitializeComponent();
            SetTitleBar(ctlTitleBar);

            GThemeApparence.ApplyTo(this);

            GApplicationParameters parameters = new GApplicationParameters();
            // Only the controls assigned here are passed to the framework; each null entry passes
            // no control for that role.
            parameters.BtnAbout = tsbHelp;
            parameters.BtnChangeConfidentialityPassword = null;
            parameters.BtnChangeEditionPassword = null;
            parameters.BtnChangeReadPassword = null;
            parameters.BtnConfidentiality = tsbConfidentiality;
            parameters.BtnFileClose = tsbFileClose;
            parameters.BtnFileExport = null;
            parameters.BtnFileImport = null;
            parameters.BtnFileNew = null;
            parameters.BtnFileOpen = tsbFileOpen;
            parameters.BtnFileLoadContext = tsbFileLoadSavegame;
            parameters.BtnFileSaveContext = tsbFileSaveSavegame;
            parameters.BtnFilePrint = null;
            parameters.BtnFileRun = null;
            parameters.BtnFileSave = null;
            parameters.BtnFileSaveAs = null;
            parameters.BtnTrayFileQuit = null;
            parameters.BtnFullScreen = tsbFullScreen;
            parameters.BtnDonate = tsbDonate;
            parameters.CbbLanguages = null;
            parameters.CreateFileAssociation = true;
            parameters.LblStatus = lblStatus;
            parameters.MainControl = pnlMain;
            parameters.MainForm = this;
            parameters.TbpProgress = tsbProgress;
            parameters.TbxEnterConfidentialityPassword = null;
            parameters.TrayControl = null;
            m_application = new GApplicationWinform(parameters);

            // Binds both the reset button and the Home key to the ResetBeginning action code.
            m_application.AddShortcut(tsbResetFromBeginning, PELSAVIAApplicationAction.ResetBeginning, true, true, false, (int)Keys.Home, false);

            // Handlers are subscribed before Initialize, because the Engine read right after it is
            // obtained through OnCreateControler.
            m_application.OnCreateControler += new HandlerControlerEvent(m_application_OnCreateControler);
            m_application.OnApplyConfig += new HandlerEvent(m_application_OnApplyConfig);
            m_application.OnStop += new HandlerEvent(m_application_OnStop);
            m_application.OnFileOpen += new HandlerEvent(m_application_OnFileOpen);
            m_application.OnFileClose += new HandlerEvent(m_application_OnFileClose);
            m_application.OnFileLoadContext += new HandlerEvent(m_application_OnFileLoadContext);
            m_application.OnToggleFullScreen += new HandlerEvent(m_application_OnFullScreen);
            m_application.OnRun += new HandlerEvent(m_application_OnRun);
            m_application.OnKey += new HandlerKeyEvent(m_application_OnKey);
            m_application.OnLanguageChange += new HandlerEvent(m_application_OnLanguageChange);
            m_application.OnSaveConfig += new HandlerEvent(m_application_OnSaveConfig);

            m_application.Initialize();

            // The surface is bound to pnlFactImage, so the scene is drawn inside the image panel.
            // The image control takes its medias from bdsFactMedias, which every panel refresh
            // rebinds.
            GSurface surface = this.Engine.Displayer.CreateSurface(pnlFactImage);
            m_imageControl = new ImageControl(surface);
            m_imageControl.IsEditable = false;
            m_imageControl.FactMedias = bdsFactMedias;
            m_imageControl.OnGet2DSceneShapes += new HandlerGet2DSceneShapes(m_imageControl_OnGet2DSceneShapes);
            m_imageControl.OnProposedActions += new HandlerActions(m_imageControl_OnProposedActions);
        }
        #endregion

        /// <summary>
        /// With one proposed action, the engine navigates at once and refreshes directly, without
        /// the DoEvents pass. With several, a context menu opens at the mouse, and each item's Tag
        /// holds its action for cmsActions_ItemClicked. An empty array does nothing.
        /// </summary>
        private void m_imageControl_OnProposedActions(DataAction[] actions)
        {
            if (actions.Length == 1)
            {
                this.Engine.NavigateThroughAction(actions[0]);
                UI_CurrentFact_Properties_Refresh();
            }
            else if (actions.Length > 1)
            {
                cmsActions.Items.Clear();
                foreach (var action in actions)
                {
                    cmsActions.Items.Add(action.Description).Tag = action;
                }
                cmsActions.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Hides the status bar and the menu toolbar in full screen and shows them again when
        /// leaving it; the title bar is not touched.
        /// </summary>
        private void m_application_OnFullScreen()
        {
            stsStatus.Visible = !m_application.IsFullScreen;
            tlsMenu.Visible = !m_application.IsFullScreen;
        }

        private void m_application_OnStop()
        {
            Engine.StopPlayingSoundEffects();
            Engine.StopPlayingMusics();
        }

        private void m_application_OnLanguageChange()
        {
            UI_CurrentFact_Properties_Refresh();
        }

        /// <summary>
        /// Starts playback of the current fact, then rebuilds the reader panel.
        /// </summary>
        private void m_application_OnRun()
        {
            Engine.PlayCurrentFact();
            UI_RefreshAndAutoplayFactActions();
        }

        /// <summary>
        /// Polled every second by the timer. The panel is rebuilt only when the Engine reports that
        /// it followed an autoplay action.
        /// </summary>
        private void timAutoAction_Tick(object sender, EventArgs e)
        {
            if (this.Engine.CheckAndNavigateThroughAutoplayAction())
            {
                UI_RefreshAndAutoplayFactActions();
            }
        }

        /// <summary>
        /// DoEvents lets pending window messages, such as repaints, run before the rebuild. Other
        /// queued events, a timer tick among them, can also be handled inside this call.
        /// </summary>
        private void UI_RefreshAndAutoplayFactActions()
        {
            Application.DoEvents();
            UI_CurrentFact_Properties_Refresh();
        }

        /// <summary>
        /// Key events reach this handler but are ignored.
        /// </summary>
        private void m_application_OnKey(bool control, bool alt, bool shift, int keyCode)
        {
        }

        /// <summary>
        /// Applies the opened game's default font to the action links and its scene ratio to the
        /// image control, then redraws.
        /// </summary>
        private void m_application_OnFileOpen()
        {
            llbFactActions.Font = this.Engine.Model.DefaultFont;
            m_imageControl.Ratio = this.Engine.Model.Game.SceneRatio;
            m_imageControl.Refresh();
        }

        private void m_application_OnFileClose()
        {
            UI_CurrentFact_Properties_Refresh();
            m_imageControl.Refresh();
        }

        private void m_application_OnFileLoadContext()
        {
            UI_CurrentFact_Properties_Refresh();
        }

        /// <summary>
        /// Gathers the current fact's shapes along with those it inherits; frameCounter and
        /// shapeCounter only satisfy the by-ref signature here.
        /// </summary>
        private G2DSceneShape[] m_imageControl_OnGet2DSceneShapes()
        {
            var shapes = new List<G2DSceneShape>();
            int frameCounter = 1, shapeCounter = 1;
            // The as-cast passes null when the bound list is not a Fact_Media array.
            this.Engine.GetInheritedShapesOfFact(shapes, this.Engine.CurrentFact, m_imageControl.FactMedias.List as Fact_Media[], ref frameCounter, ref shapeCounter);
            return shapes.ToArray();
        }

        /// <summary>
        /// The framework calls this to get its controller, and that object is what the Engine
        /// property returns.
        /// </summary>
        private GControler m_application_OnCreateControler()
        {
            return new Engine();
        }

        private void m_application_OnApplyConfig()
        {
            m_application.Config.Conditions = PELSAVIA.Player.Resources.Translations.Conditions;
            m_application.Config.WebSiteUrl = PELSAVIA.Player.Properties.Resources.WebSiteUrl;
            m_application.Config.ProjectUrl = PELSAVIA.Player.Properties.Resources.ProjectUrl;
            m_application.Config.CommunityUrl = PELSAVIA.Player.Properties.Resources.CommunityUrl;
            m_application.Config.FollowUrl = PELSAVIA.Player.Properties.Resources.FollowUrl;
            m_application.Config.Logo = PELSAVIA.Player.Properties.Resources.logo;
            m_application.Config.DonationUrl = PELSAVIA.Player.Properties.Resources.DonationUrl;

            // The values passed depend on the form's current Width and the reader panel's Height.
            // For a 1200-pixel-wide form, the width call gets 100, 1200 and 600. The keys are the
            // same ones written in m_application_OnSaveConfig.
            pnlFactReader.Width = m_application.Config.GetInt("Layout.ReaderPanel.Width", 100, Width, Width / 2);
            llbFactActions.Height = m_application.Config.GetInt("Layout.ActionsPanel.Height", 100, pnlFactReader.Height, pnlFactReader.Height / 3);
        }

        private void m_application_OnSaveConfig()
        {
            // Stores the current panel sizes, which the next m_application_OnApplyConfig reads
            // back.
            m_application.Config.SetInt("Layout.ReaderPanel.Width", pnlFactReader.Width);
            m_application.Config.SetInt("Layout.ActionsPanel.Height", llbFactActions.Height);
        }

        /// <summary>
        /// Copies the current settings into a ToolPlayerOptions and shows them in a dialog titled
        /// with the button text minus its trailing dots. The settings are applied only when the
        /// dialog returns true, but the config is saved in both cases.
        /// </summary>
        private void tsbToolOptions_Click(object sender, EventArgs e)
        {
            ToolPlayerOptions options = new ToolPlayerOptions(m_application.Config.AvailableLanguages);
            options.ShowSplashScreen = m_application.Config.ShowSplashScreen;
            options.LogsEnabled = m_application.Config.IsLogsEnabled;
            options.Spoken = this.Engine.ConfigSpoken;
            options.Language = m_application.Config.Language;
            options.Confidentiality = m_application.Config.IsConfidentialityEnabled;
            options.ConfidentialityAvailable = m_application.Config.IsConfidentialityAvailable;

            if (FMOptions.Show((sender as ToolStripItem).Text.TrimEnd('.'), options))
            {
                m_application.Config.ShowSplashScreen = options.ShowSplashScreen;
                this.Engine.ConfigSpoken = options.Spoken;
                m_application.Config.IsLogsEnabled = options.LogsEnabled;
                m_application.SetConfidentialityModeAvailable(options.ConfidentialityAvailable);
                m_application.VerifyAndSetConfidentiality(options.Confidentiality);
                m_application.SetLanguage(options.Language);
            }
            m_application.Config.Save();
        }

        /// <summary>
        /// Returns early when no game is loaded. Otherwise it shows the game's language and version
        /// in an options dialog whose result is not read.
        /// </summary>
        private void tsbGamePreferences_Click(object sender, EventArgs e)
        {
            if (this.Engine.Model.Game == null)
                return;

            var options = new GameRunnerOptions();

            options.Language = Engine.Model.GetLanguage();
            options.Version = this.Engine.Model.Game.Version.ToString();

            FMOptions.Show((sender as ToolStripItem).Text.TrimEnd('.'), options);
        }

        /// <summary>
        /// Each link's LinkData is the action attached in UI_CurrentFact_Properties_Refresh. Links
        /// without an action do nothing.
        /// </summary>
        private void llbActions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Link.LinkData is DataAction)
            {
                this.Engine.NavigateThroughAction(e.Link.LinkData as DataAction);
                UI_RefreshAndAutoplayFactActions();
            }
        }

        private void tsbResetFromBeginning_Click(object sender, EventArgs e)
        {
            this.Engine.RestartGame();
            UI_RefreshAndAutoplayFactActions();
        }

        /// <summary>
        /// Rebinds the medias, replaces the description with the current fact's RTF, then rebuilds
        /// the link label. Each action gets its own line and a link that covers exactly its
        /// description.
        /// </summary>
        private void UI_CurrentFact_Properties_Refresh()
        {
            bdsFactMedias.DataSource = this.Engine.GetCurrentFactMedias();
            int start = 0;
            // start is passed by reference because GetCurrentFactText requires it; its value is
            // not read afterwards.
            rtbFactDescription.Rtf = this.Engine.GetCurrentFactText(ref start);
            m_actions.Clear();
            llbFactActions.Links.Clear();
            // The text is cleared first so the first action gets no leading newline.
            llbFactActions.ResetText();

            foreach (var action in this.Engine.GetCurrentFactAuthorizedActions())
            {
                // Example: for "Go north" then "Open door", the first link is (0, 8). A newline
                // then brings the length to 9, so the second link is (9, 9) and the text becomes
                // "Go north\nOpen door".
                if (!String.IsNullOrEmpty(llbFactActions.Text)) llbFactActions.Text += "\n";
                llbFactActions.Links.Add(llbFactActions.Text.Length, action.Description.Length, action);
                llbFactActions.Text += action.Description;
            }
        }

        private void cmsActions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Reads the action stored in the Tag of the menu item built in
            // m_imageControl_OnProposedActions.
            this.Engine.NavigateThroughAction(e.ClickedItem.Tag as DataAction);
            UI_RefreshAndAutoplayFactActions();
        }
    }
}
