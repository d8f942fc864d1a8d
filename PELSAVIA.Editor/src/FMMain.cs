/*
 * Sets up the editor's main window and connects its controls to an Engine. The constructor hands
 * the toolbar buttons, status widgets and tray icon to a GApplicationWinform, registers keyboard
 * shortcuts and lifecycle handlers, and calls Initialize. Only after that does it build the image
 * control and graph control on surfaces from the Engine's displayer. The event handlers send user
 * actions (the image context menu, shortcuts and double-triggered graph nodes) to the Engine or
 * its Model, then call the UI_* refresh methods so the panels show the new state. The Engine is
 * reached only through the application's controller, so every Engine-dependent step has to come
 * after Initialize.
 */
using System;
using System.Windows.Forms;

using Gnerx.Tools.WinForm;
using Gnerx.AppFramework;
using Gnerx.Tools.Presentation.Display.Abstract;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Control.WinForm;
using PELSAVIA.Core.Presentation;
using Engine = PELSAVIA.Editor.Engine;
using System.IO;
using System.Resources;
using System.ComponentModel;
using System.Drawing;
using PELSAVIA.Editor.Viewer;
using PELSAVIA.Editor.Control;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor
{
	public partial class FMMain : FMNoTitleForm
	{
		private ImageControl m_imageControl;
		private GApplicationWinform m_application;
		private GToolDropDownItemGroup m_groupViews;
		private G2DGraphControl m_graphControl;
		private bool m_imageShapeSizeEdition;
		private IContainer components;

		/// <summary>
		/// Yields null both before the application exists and when its controller is not an Engine,
		/// because the cast uses "as".
		/// </summary>
		private Engine Engine
		{
			get
			{
				if (this.m_application == null) return null;
				return this.m_application.Controler as Engine;
			}
		}

		/// <summary>
		/// Both dialogs are created when the field is initialized, before the constructor body
		/// runs. This lets them be returned to the application and given the Engine later.
		/// </summary>
		private FMFactsList m_fmFactChoice = new FMFactsList();
		private FMMedia m_fmMedia = new FMMedia();
		private int m_oldPnlLeftPanelWidth = 300;
		private int m_oldPnlRightPanelWidth = 600;

		public FMMain()
		{
			// Le designer Windows Forms requiert cet appel.
			this.InitializeComponent();

			#region S'occuper de la mise en forme
			
			// Title bar
			this.SetTitleBar(this.ctlTitleBar);
			#endregion
			
			// Set mouse wheel processing
			this.MouseWheel += new MouseEventHandler(this.FMMain_MouseWheel);

			#region Gérer l'application
			
			// Instantiate an operative application
			GApplicationParameters parameters = default(GApplicationParameters);
			parameters.BtnAbout = this.tsbHelp;
			parameters.BtnChangeConfidentialityPassword = null;
			parameters.BtnChangeEditionPassword = null;
			parameters.BtnChangeReadPassword = null;
			parameters.BtnConfidentiality = this.tsbConfidentiality;
			parameters.BtnFileClose = this.tsbFileClose;
			parameters.BtnFileExport = null;
			parameters.BtnFileImport = null;
			parameters.BtnFileNew = this.tsbFileNew;
			parameters.BtnFileOpen = this.tsbFileOpen;
			parameters.BtnFilePrint = this.tsbPrint;
			parameters.BtnFileRun = this.tsbRun;
			parameters.BtnFileSave = this.tsbFileSave;
			parameters.BtnFileSaveAs = this.tsbSaveAs;
			parameters.BtnTrayFileQuit = this.tsbTrayQuit;
			parameters.BtnDonate = this.tsbDonate;
			parameters.CbbLanguages = null;
			parameters.CreateFileAssociation = true;
			parameters.LblStatus = this.lblStatus;
			parameters.MainControl = this.pnlMain;
			parameters.MainForm = this;
			parameters.TbpProgress = this.tsbProgress;
			parameters.TbxEnterConfidentialityPassword = this.tbxTrayEnter;
			parameters.TrayControl = this.ntiTray;
			// The parameters struct starts from default(), so every button left unassigned or set
			// to null is passed as null.
			m_application = new GApplicationWinform(parameters);
			
			// Remove (Del)
			m_application.AddShortcut(this.tsbRemove, PELSAVIAApplicationAction.RemoveCurrent, false, false, false, (int)Keys.Delete, true);
			
			// New fact (Ins)
			m_application.AddShortcut(this.tsbCreateFact, PELSAVIAApplicationAction.AddFact, true, true, false, (int)Keys.Insert, false);
			
			//	Copy (Ctrl-C)
			m_application.AddShortcut(this.tsbCopy, PELSAVIAApplicationAction.Copy, true, false, false, (int)Keys.C, true);

			//	Paste (Ctrl-V)
			m_application.AddShortcut(this.tsbPaste, PELSAVIAApplicationAction.Paste, true, false, false, (int)Keys.V, true);

			// Locate current fact (Ctrl+L)
			m_application.AddShortcut(this.tsbLocateCurrentFact, PELSAVIAApplicationAction.LocateCurrent, true, true, false, (int)Keys.L, false);
			
			// Reset (Ctrl+Home)
			m_application.AddShortcut(this.tsbResetFromBeginning, PELSAVIAApplicationAction.ResetBeginning, true, true, false, (int)Keys.Home, false);

			// Action insertion (Ctrl+A)
			m_application.AddShortcut(this.tsbCreateAction, PELSAVIAApplicationAction.AddFactAction, true, true, false, (int)Keys.A, false);

			// Condition insertion (Ctrl+C)
			m_application.AddShortcut(this.tsbCreateCondition, PELSAVIAApplicationAction.AddCondition, true, true, false, (int)Keys.C, false);

			// Place (Ctrl+G)
			m_application.AddShortcut(this.tsbPlace, PELSAVIAApplicationAction.Place, true, true, false, (int)Keys.G, false);
			// The DocGeneration shortcut (F12) is attached to the same toolbar button as Place. It
			// is handled in m_application_OnShortcut by running a DocGenerator rather than by
			// clicking a button.
			m_application.AddShortcut(this.tsbPlace, PELSAVIAApplicationAction.DocGeneration, true, true, true, (int)Keys.F12, false);
			
			// Some events
			m_application.OnCreateControler += this.m_application_OnCreateControler;
			// All handlers are subscribed before Initialize below, so anything the application
			// raises during initialization already reaches this form.
			m_application.OnGetGlobalizedControls += this.m_application_OnGetGlobalizedControls;
			m_application.OnFileNew += this.m_application_OnFileNew;
			m_application.OnFileNewFinished += this.m_application_OnFileNewFinished;
			m_application.OnFileOpen += this.m_application_OnFileOpen;
			m_application.OnFileSaving += this.m_application_OnFileSaving;
			m_application.OnFileSaved += this.m_application_OnFileSaved;
			m_application.OnFileClose += this.m_application_OnFileClose;
			m_application.OnApplyConfig += this.m_application_OnApplyConfig;
			m_application.OnSaveConfig += this.m_application_OnSaveConfig;
			m_application.OnRun += this.m_application_OnRun;
			m_application.OnToggleFullScreen += this.m_application_OnFullScreen;
			m_application.OnStop += this.m_application_OnStop;
			m_application.OnControlInitialization += this.m_application_OnControlInitialization;
			m_application.OnConfidentialityChange += this.m_application_OnConfidentialityChange;
			m_application.OnFilePrint += this.m_application_OnFilePrint;
			m_application.OnKey += this.m_application_OnKey;
			m_application.OnShortcut += this.m_application_OnShortcut;
			m_application.OnLanguageChange += this.m_application_OnLanguageChange;
			
			// Start it
			m_application.Initialize();
			
			// Set the UI theme
			GThemeApparence.ApplyTo(this);
			GThemeApparence.ApplyTo(this.ntiTray.ContextMenuStrip);
			#endregion
			
			#region Gérer l'image
			
			// This needs Initialize to have run and produced an Engine controller; otherwise the
			// Engine property returns null and this line throws.
			GSurface surface = this.Engine.Displayer.CreateSurface(this.pnlImage);
			this.m_imageControl = new ImageControl(surface);
			this.m_imageControl.FactMedias = this.bdsFactMedias;
			this.m_imageControl.OnGet2DSceneShapes += this.m_imageControl_OnGet2DSceneShapes;
			this.m_imageControl.OnProposedActions += this.m_imageControl_OnProposedActions;
			#endregion

			#region Gerer le graphe
			GSurface graphSurface = this.Engine.Displayer.CreateSurface(this.pnlGraph);
			this.m_graphControl = new G2DGraphControl(graphSurface, this.Engine.Model);
			this.m_graphControl.Views.Add(new GraphViewNative2016(this.Engine));
			// Chooses the graph view whose id is stored in the Engine configuration.
			this.m_graphControl.SelectView(this.Engine.ConfigGraphViewId, this.m_graphControl.LastViewId);
			(this.m_graphControl.View as GraphView).OnStatistics += this.FMMain_OnStatistics;
			this.m_graphControl.LeftButtonSelectionMode = this.Engine.ConfigGraphErgonomyDesktopMode;
			// Filter definitions are filled in only after a view is selected, because they depend
			// on m_graphControl.View.
			this.UI_Graph_Filters_Definitions_Update();

			this.m_graphControl.OnNodeSelected += this.m_graphControl_OnNodeSelected;
			this.m_graphControl.OnNodeTargeted += this.m_graphControl_OnNodeTargeted;
			this.m_graphControl.OnNodeTriggered += this.m_graphControl_OnNodeTriggered;
			#endregion
			
			#region Initialize views control
			this.m_groupViews = GToolDropDownItemGroup.Create(this.tlsViews);
			this.m_groupViews.OnSelectedChanged += this.m_groupViews_OnSelectedChanged;
			// Selecting the default group raises OnSelectedChanged, which was subscribed on the
			// previous line.
			this.m_groupViews.SelectDefault();
			#endregion
			
			#region Initialize dialogs

			// Initialize media management
			this.m_fmMedia.SetEngine(this.Engine);
			#endregion
		}

		/// <summary>
		/// Rebuilds the actions context menu from scratch each time and shows it at the mouse. Each
		/// proposed action becomes an item whose Tag holds the Action. Its two sub-items carry the
		/// string tags "go" and "detach", and L_item_DropDownItemClicked reads the action back
		/// through OwnerItem.Tag. The final "attach" item lists the current fact's actions that
		/// have no FactMedia yet.
		/// </summary>
		private void m_imageControl_OnProposedActions(Core.Data.Action[] actions)
		{
			// Without clearing, items from earlier calls would pile up in the menu.
			this.cmsActions.Items.Clear();

			foreach (PELSAVIA.Core.Data.Action action in actions)
			{
				ToolStripMenuItem item = new ToolStripMenuItem();
				item.Text = action.Description;
				item.Tag = action;
				item.DropDownItemClicked += this.L_item_DropDownItemClicked;
				item.DropDownItems.Add("Go").Tag = "go";
				item.DropDownItems.Add("<" + Translations.DetachAction + ">").Tag = "detach";
				
				this.cmsActions.Items.Add(item);
			}

			ToolStripMenuItem itemAdd = new ToolStripMenuItem();
			itemAdd.Text = "<" + Translations.AttachAction + ">";
			this.cmsActions.Items.Add(itemAdd);
			foreach (PELSAVIA.Core.Data.Action action in this.Engine.GetCurrentFactActions())
			{
				// Only actions not yet tied to a media item can be attached, so an action already
				// bound to a media item does not appear here.
				if (action.FactMedia == null)
				{
					ToolStripItem itemDropDown = new ToolStripMenuItem();
					itemDropDown.Text = action.Description;
					itemDropDown.Tag = action;
					itemAdd.DropDownItems.Add(itemDropDown);
					itemAdd.DropDownItemClicked += this.L_addItem_DropDownItemClicked;
				}
			}
			
			this.cmsActions.Show(Cursor.Position);
		}
		
		/// <summary>
		/// Binds the chosen action to the Engine's current fact media, then refreshes the
		/// properties so the change shows.
		/// </summary>
		private void L_addItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			this.Engine.Model.SetActionFactMedia(e.ClickedItem.Tag as Core.Data.Action, this.Engine.CurrentFactMedia);
			this.UI_CurrentFact_Properties_Refresh();
		}
		
		private void L_item_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == null) return;
			
			// The string cast works because every sub-item built in
			// m_imageControl_OnProposedActions gets a string tag.
			if ((string)e.ClickedItem.Tag == "go")
			{
				// The text being edited is stored before navigation, since navigating changes the
				// current fact and the pending edit would otherwise be lost.
				this.UI_CurrentFact_StoreText();
				this.Engine.NavigateThroughAction(e.ClickedItem.OwnerItem.Tag as PELSAVIA.Core.Data.Action);
				this.UI_FactsList_Rebuild();
				this.UI_CurrentFact_Properties_Refresh();
				this.UI_Graph_SelectCurrentFact();
				this.UI_Graph_Redraw(true, false);
			}
			
			if ((string)e.ClickedItem.Tag == "detach")
			{
				// Passing null removes the action's link to its media item.
				this.Engine.Model.SetActionFactMedia(e.ClickedItem.OwnerItem.Tag as Core.Data.Action, null);
				this.UI_CurrentFact_Properties_Refresh();
			}
		}

		private void FMMain_OnStatistics(string statistics)
		{
			this.lblLeftPanelPropertiesStatistics.Text = statistics;
		}
		
		private void m_application_OnFullScreen()
		{
		}

		/// <summary>
		/// Remove, Copy and Paste are forwarded to their buttons only while the graph panel has
		/// focus. That way Del, Ctrl+C and Ctrl+V in other controls, such as text fields, are not
		/// taken as graph operations.
		/// </summary>
		private void m_application_OnShortcut(int actionCode)
		{
			switch (actionCode)
			{
				case PELSAVIAApplicationAction.RemoveCurrent:
					// Remove
					if (this.pnlGraph.Focused) this.tsbRemove.PerformClick();
					break;
				case PELSAVIAApplicationAction.Copy:
					// Copy
					if (this.pnlGraph.Focused) this.tsbCopy.PerformClick();
					break;
				case PELSAVIAApplicationAction.Paste:
					// Paste
					if (this.pnlGraph.Focused) this.tsbPaste.PerformClick();
					break;
				case PELSAVIAApplicationAction.DocGeneration:
					// Verification
					DocGenerator l_docGenerator = new DocGenerator(this.Engine);
					l_docGenerator.OnRefreshUI += this.l_docGenerator_OnRefreshUI;
					l_docGenerator.Go();
					break;
			}
		}

		/// <summary>
		/// Called by the DocGenerator. The error filter can only be switched on a
		/// GraphViewNative2016; for any other view, or when View is not a GraphView (so view is
		/// null), the "is" test fails and the filter step is skipped.
		/// </summary>
		private void l_docGenerator_OnRefreshUI(bool zoomfit, bool center, bool showErrors)
		{
			// Show result if needed
			GraphView view = this.m_graphControl.View as GraphView;
			if (view is GraphViewNative2016) view.SetFilterActivation(GraphViewNative2016.GraphFilterId.Errors, showErrors);
			
			// Center
			if (center) this.m_graphControl.LocateCenter();

			// Zoom fit
			if (zoomfit) this.tsbZoomFit.PerformClick();

			// Refresh
			this.UI_Full_Refresh();
		}
		
		/// <summary>
		/// Runs before the application writes the file, so the description typed into the editor
		/// reaches the model first.
		/// </summary>
		private void m_application_OnFileSaving()
		{
			// Ensure last text has been stored
			this.UI_CurrentFact_StoreText();
		}
		
		private void m_application_OnFileSaved()
		{
		}
		
		private object[] m_application_OnGetGlobalizedControls()
		{
			// Hands the two dialogs created as fields to the application, which asked for its
			// globalized controls through this handler.
			return new object[] { this.m_fmFactChoice, this.m_fmMedia };
		}
		
		private GControler m_application_OnCreateControler()
		{
			// The application gets its controller from this factory, which is why the Engine
			// property can cast Controler to Engine.
			return new Engine();
		}
		
		/// <summary>
		/// Plays the current fact, brings its node into view in the graph, then refreshes the
		/// fact's actions and lets them autoplay.
		/// </summary>
		private void m_application_OnRun()
		{
			this.Engine.PlayCurrentFact();
			this.UI_Graph_Locate(this.Engine.CurrentFact);
			
			this.UI_RefreshAndAutoplayFactActions();
		}
		
		private void m_application_OnStop()
		{
			// Both sound effects and music are stopped; neither keeps playing after Stop.
			this.Engine.StopPlayingSoundEffects();
			this.Engine.StopPlayingMusics();
		}
		
		private void m_application_OnLanguageChange()
		{
			// Refresh
			this.UI_Graph_Redraw(false, false);
		}

		private void m_application_OnKey(bool control, bool alt, bool shift, int keyCode)
		{
		}
		
		/// <summary>
		/// When confidentiality is enabled, the media panel and the media icon column are hidden
		/// and the description text shrinks to 70%. When it is disabled they are shown again at
		/// 100%. The dialog and label fonts are reset to the form's font.
		/// </summary>
		private void m_application_OnConfidentialityChange()
		{
			// Display media
			this.pnlImage.Visible = !this.m_application.Config.IsConfidentialityEnabled;
			this.dgcFactMediaIcon.Visible = !this.m_application.Config.IsConfidentialityEnabled;

			// Reduce font
			this.rtbFactDescription.ZoomFactor = (this.m_application.Config.IsConfidentialityEnabled) ? 0.7f : 1.0f;
			this.m_fmFactChoice.Font = this.Font;
			this.tbxFactLabel.Font = this.Font;
			
			// Refresh
			this.UI_CurrentFact_ActionsList_Refresh();
			this.UI_Graph_Redraw(false, true);
		}
		
		/// <summary>
		/// Triggering an Action node toggles its type. Any other node is treated as a fact and its
		/// initially-visited flag is toggled. The refreshNeeded argument is left as it is, and the
		/// panels are refreshed here directly.
		/// </summary>
		private void m_graphControl_OnNodeTriggered(G2DGraphNode node, GPoint position, ref Boolean refreshNeeded)
		{
			// If it is an action, change Action type (Visit/Result)
			if (node is PELSAVIA.Core.Data.Action) this.Engine.Model.ToggleActionType(node as PELSAVIA.Core.Data.Action);
			// else change Fact visitChallenge state (Visited/Initialy visited)
			else this.Engine.Model.ToggleInitialyVisited(node);

			// Refresh
			this.UI_CurrentFact_ActionsList_Refresh();
			this.UI_FactsList_Redraw();
		}
	}
}
