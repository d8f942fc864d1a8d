using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PELSAVIA.Core;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Properties;
using Gnerx.Tools.Control.WinForm;

namespace PELSAVIA.Editor
{
    public partial class FMMain : FMNoTitleForm
    {
        #region Components

        #region Main

        /// <summary>
        /// All items raise one ItemClicked handler, cmsContext_ItemClicked, which has to tell them
        /// apart. cmbCopy and cmbVisited carry a 10-pixel top margin to start visual groups.
        /// </summary>
        private ContextMenuStrip cmsContext;
        private ToolStripMenuItem cmbAddFact;
        private ToolStripMenuItem cmbAddAction;
        private ToolStripMenuItem cmbAddCondition;
        private ToolStripMenuItem cmbAddActivator;
        private ToolStripMenuItem cmbRemove;
        private ToolStripMenuItem cmbVisited;
        private ToolStripMenuItem cmbPlace;
        private StatusStrip stsStatus;
        private ToolStripStatusLabel lblStatus;
        /// <summary>
        /// Its children are docked in reverse order of addition: left panel, left splitter, right
        /// panel, right splitter, then the graph area fills what remains. Changing the Controls.Add
        /// order changes which panel a splitter resizes.
        /// </summary>
        private Panel pnlMain;
        private Splitter splRigthPanel;
        private Splitter splLeftPanel;

        #endregion

        #region Left panel

        private Panel pnlLeftPanel;
        private PictureBox tlsLeftPanelRetractable;
        private Panel pnlLeftPanelClient;
        private Panel pnlFacts;
        private ToolStrip tlsFactEdition;
        private ToolStripButton tsbFactCreateFact;
        /// <summary>
        /// Click is wired to tsbRemoveCurrentFact_Click, the same handler as the right-panel delete
        /// button.
        /// </summary>
        private ToolStripButton tsbFactRemoveFact;
        private ToolStripLabel tslFactLabel;
        private CtlDataGridView dgvFacts;
        private Splitter splFacts;
        private Panel pnlLeftPanelProperties;
        private ToolStrip tlsLeftPanelProperties;
        private ToolStripButton tsbMainPreferences;
        private ToolStripButton tsbMainStatistics;
        private CtlSimpleTabControl tbcLeftPanelProperties;
        private TabPage tbpLeftPanelPropertiesPreferences;
        private PropertyGrid ppyPreferences;
        private TabPage tbpLeftPanelPropertiesStatistics;
        private Label lblLeftPanelPropertiesStatistics;

        #endregion

        #region Right panel

        private Panel pnlRightPanel;
        private PictureBox tlsRightPanelRetractable;
        private Panel pnlRightPanelFactEdit;
        private CtlEditRichTextBox rtbFactDescription;
        private Splitter splFactActionsDescription;
        private Panel pnlFactActions;
        private CtlDataGridView dgvFactActions;
        private ToolStrip tlsFactActions;
        private ToolStripButton tsbAddFactAction;
        private ToolStripButton tsbAddActionAndDestinationFact;
        private ToolStripButton tsbRemoveFactAction;
        /// <summary>
        /// Typed by PELSAVIA.Core.Data.Action only to give the grid a schema. The grids have
        /// AutoGenerateColumns off, so each column binds by its DataPropertyName string, and
        /// renaming a model property silently empties that column.
        /// </summary>
        private BindingSource bdsFactActions;
        private ContextMenuStrip cmsActions;
        private ToolStripMenuItem cmbCopy;
        private ToolStripMenuItem cmbPaste;
        private ToolStripMenuItem cmbShallBeVisited;
        private ToolStripMenuItem cmbAddActionAndDestinationFact;
        private ToolStrip tlsFact;
        private ToolStripButton tsbDefineStartFact;
        private ToolStripButton tsbRemoveCurrentFact;
        private ToolStripButton tsbLocateCurrentFact;
        private ToolStripTextBox tbxFactLabel;
        private ToolStripButton tsbFactComment;
        private ToolStripButton tsbInheritParentMedia;
        private ToolStripButton tsbInheritParentText;
        private ToolStripButton tsbInheritParentActions;
        private ToolStripButton tsbMediaExtractMerged;
        private ToolStripButton tsbStateManagement;
        private Splitter splFactImageDescription;
        private Panel pnlFactImage;
        private Panel pnlImage;
        private Splitter splFactImages;
        private CtlDataGridView dgvFactMedia;
        private BindingSource bdsFactMedias;
        private ToolStrip tlsFactMedia;
        private ToolStripButton tsbFactMediaAdd;
        private ToolStripButton tsbFactMediaRemove;
        private ToolStripButton tsbFactImageUp;
        private ToolStripButton tsbFactImageDown;
        private ToolStripButton tsbImageLinkToFact;
        private ToolStripButton tsbImageUnlinkFromFact;
        private ToolStripButton tsbImageSetProportionalWidth;
        private ToolStripButton tsbImageSetProportionalHeight;
        private ToolStrip tlsMediaBank;
        private ToolStripButton tsmMediaAdd;
        private ToolStripButton tsmMediaRemove;
        private ToolStripButton tsmMediaEdit;
        private ToolStripButton tsmMediaImport;
        private ToolStripButton tsmMediaExport;
        private ToolStripButton tsbNavigateBack;
        private ToolStripButton tsbLocateFactAction;
        private ToolStripTextBox tbxImageShapeX;
        private ToolStripLabel tslAreaY;
        private ToolStripTextBox tbxImageShapeY;
        private ToolStripLabel tslAreaW;
        private ToolStripTextBox tbxImageShapeW;
        private ToolStripLabel tslAreaH;
        private ToolStripTextBox tbxImageShapeH;
        private ToolStripLabel tslAreaX;

        #endregion

        private ToolStrip tlsGraph;
        /// <summary>
        /// Starts checked. It shares tsbModifyGraph_Click with the create, place and paste buttons,
        /// which are all CheckOnClick, so that one handler decides which graph tool is active.
        /// </summary>
        private ToolStripButton tsbSelect;
        private ToolStripButton tsbAutoLayoutGraph;
        private ToolStripDropDownButton tsbGraphDisplayFilters;
        private ToolStripButton tsbCreateFact;
        private ToolStripButton tsbCreateAction;
        private ToolStripButton tsbCreateCondition;
        private ToolStripButton tsbCreateActivator;
        private ToolStripButton tsbPlace;
        private ToolStripButton tsbRemove;
        private ToolStripButton tsbCopy;
        private ToolStripButton tsbPaste;
        private ToolStripButton tsbVisited;
        private ToolStripButton tsbShallBeVisited;
        private ToolStripButton tsbZoomFit;
        private ToolStripButton tsbZoom100;
        private ToolStripButton tsbLocateStartFact;
        private DataGridViewCheckBoxColumn dgcFactGroup;
        private DataGridViewTextBoxColumn dgcFactLabel;
        private DataGridViewButtonColumn dgcFactVisited;
        private DataGridViewButtonColumn dgcFactInitialyVisited;
        private DataGridViewButtonColumn dgcFactParent;
        private DataGridViewTextBoxColumn dgcFactComment;
        private NotifyIcon ntiTray;
        private ToolStripProgressBar tsbProgress;
        private ContextMenuStrip cmsTray;
        private ToolStripMenuItem tsbTrayQuit;
        private ToolStripTextBox tbxTrayEnter;
        private Panel pnlGraphMain;
        private CtlSelectablePanel pnlGraph;
        private ToolStrip tlsImageEdit;
        private DataGridViewButtonColumn dgcFactMediaVisible;
        private DataGridViewTextBoxColumn dgcFactMediaNumber;
        private DataGridViewImageColumn dgcFactMediaIcon;
        private DataGridViewTextBoxColumn labelDataGridViewTextBoxColumn1;
        private DataGridViewLinkColumn dataGridViewLinkColumn1;
        private DataGridViewLinkColumn dataGridViewLinkColumn2;
        /// <summary>
        /// Hosts the file, run and search items. Those aligned Right are laid out from the right
        /// edge, so their order in the Items list is reversed on screen.
        /// </summary>
        private CtrlTitleBar ctlTitleBar;
        private ToolStripButton tsbFileNew;
        private ToolStripSplitButton tsbFileOpen;
        private ToolStripButton tsbFileClose;
        private ToolStripSplitButton tsbFileSave;
        private ToolStripMenuItem tsbSaveAs;
        private ToolStripButton tsbPrint;
        private ToolStripButton tsbStartFromBeginning;
        private ToolStripButton tsbRun;
        private ToolStripButton tsbResetFromBeginning;
        private ToolStripSplitButton tsbImportExport;
        private ToolStripMenuItem tsiHtmlBuildAndLaunch;
        private ToolStripButton tsbDonate;
        private ToolStripButton tsbHelp;
        private ToolStripButton tsbToolOptions;
        private ToolStripButton tsbConfidentiality;
        private ToolStripDropDownButton tlsViews;
        /// <summary>
        /// The Tag strings "general", "redaction", "media" and "graph" identify the views, so keep
        /// them unchanged.
        /// </summary>
        private ToolStripMenuItem tlsViewGeneral;
        private ToolStripMenuItem tlsViewRedaction;
        private ToolStripMenuItem tlsViewMedia;
        private ToolStripMenuItem tlsViewGraph;
        private ToolStripTextBox tbxSearch;
        private ToolStripLabel lblSearch;
        /// <summary>
        /// Enabled at design time with a 1000 ms interval, so timAutoAction_Tick runs every second
        /// from construction on, even before a story is loaded.
        /// </summary>
        private Timer timAutoAction;
        private DataGridViewButtonColumn dgcActionFactMedia;
        private DataGridViewTextBoxColumn PrintedPrefix;
        private DataGridViewTextBoxColumn dgcActionsDescription;
        private DataGridViewButtonColumn dgcActionDestinationFact;
        private DataGridViewButtonColumn dgcActionConditionVisited;
        private DataGridViewButtonColumn dgcActionConditioningFact;
        /// <summary>
        /// This column and the fact-media number, visible and icon columns have no
        /// DataPropertyName. Their cell content comes from the CellFormatting and CellPainting
        /// handlers, not from binding.
        /// </summary>
        private DataGridViewButtonColumn dgcFactActionGo;
        private DataGridViewTextBoxColumn AutoExecutionDelay;
        /// <summary>
        /// CurrentChanged drives which fact the right panel edits. The facts grid binds Label,
        /// Visited, InitialyVisited, ParentFact, IsContainer and Comment by name.
        /// </summary>
        private BindingSource bdsFacts;
        private BindingSource bdsMedias;

        #endregion Components

        /// <summary>
        /// Builds the whole form. Every container is suspended, and every grid and binding source
        /// gets BeginInit, before its properties are set. They are resumed or ended only after all
        /// children are attached, so docking and data binding are resolved once. Keep new controls
        /// inside that bracket. KeyPreview is set so FMMain_KeyDown sees keys before the focused
        /// child control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMain));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.cmsContext = new ContextMenuStrip(this.components);
            this.cmbAddFact = new ToolStripMenuItem();
            this.cmbAddAction = new ToolStripMenuItem();
            this.cmbAddActionAndDestinationFact = new ToolStripMenuItem();
            this.cmbAddCondition = new ToolStripMenuItem();
            this.cmbAddActivator = new ToolStripMenuItem();
            this.cmbRemove = new ToolStripMenuItem();
            this.cmbPlace = new ToolStripMenuItem();
            this.cmbCopy = new ToolStripMenuItem();
            this.cmbPaste = new ToolStripMenuItem();
            this.cmbVisited = new ToolStripMenuItem();
            this.cmbShallBeVisited = new ToolStripMenuItem();
            this.stsStatus = new StatusStrip();
            this.tsbProgress = new ToolStripProgressBar();
            this.lblStatus = new ToolStripStatusLabel();
            this.pnlMain = new Panel();
            this.pnlGraphMain = new Panel();
            this.pnlGraph = new CtlSelectablePanel();
            this.tlsGraph = new ToolStrip();
            this.tsbZoomFit = new ToolStripButton();
            this.tsbZoom100 = new ToolStripButton();
            this.tsbLocateStartFact = new ToolStripButton();
            this.tsbGraphDisplayFilters = new ToolStripDropDownButton();
            this.tsbSelect = new ToolStripButton();
            this.tsbCreateFact = new ToolStripButton();
            this.tsbCreateAction = new ToolStripButton();
            this.tsbCreateCondition = new ToolStripButton();
            this.tsbCreateActivator = new ToolStripButton();
            this.tsbPlace = new ToolStripButton();
            this.tsbRemove = new ToolStripButton();
            this.tsbCopy = new ToolStripButton();
            this.tsbPaste = new ToolStripButton();
            this.tsbVisited = new ToolStripButton();
            this.tsbShallBeVisited = new ToolStripButton();
            this.tsbAutoLayoutGraph = new ToolStripButton();
            this.splRigthPanel = new Splitter();
            this.pnlRightPanel = new Panel();
            this.pnlRightPanelFactEdit = new Panel();
            this.rtbFactDescription = new CtlEditRichTextBox();
            this.splFactActionsDescription = new Splitter();
            this.pnlFactActions = new Panel();
            this.dgvFactActions = new CtlDataGridView();
            this.dgcFactActionGo = new DataGridViewButtonColumn();
            this.dgcActionFactMedia = new DataGridViewButtonColumn();
            this.PrintedPrefix = new DataGridViewTextBoxColumn();
            this.dgcActionsDescription = new DataGridViewTextBoxColumn();
            this.dgcActionDestinationFact = new DataGridViewButtonColumn();
            this.dgcActionConditionVisited = new DataGridViewButtonColumn();
            this.dgcActionConditioningFact = new DataGridViewButtonColumn();
            this.AutoExecutionDelay = new DataGridViewTextBoxColumn();
            this.bdsFactActions = new BindingSource(this.components);
            this.tlsFactActions = new ToolStrip();
            this.tsbAddFactAction = new ToolStripButton();
            this.tsbAddActionAndDestinationFact = new ToolStripButton();
            this.tsbRemoveFactAction = new ToolStripButton();
            this.tsbLocateFactAction = new ToolStripButton();
            this.tsbNavigateBack = new ToolStripButton();
            this.splFactImageDescription = new Splitter();
            this.pnlFactImage = new Panel();
            this.pnlImage = new Panel();
            this.splFactImages = new Splitter();
            this.dgvFactMedia = new CtlDataGridView();
            this.labelDataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dgcFactMediaNumber = new DataGridViewTextBoxColumn();
            this.dgcFactMediaVisible = new DataGridViewButtonColumn();
            this.dgcFactMediaIcon = new DataGridViewImageColumn();
            this.bdsFactMedias = new BindingSource(this.components);
            this.tlsFactMedia = new ToolStrip();
            this.tsbFactMediaAdd = new ToolStripButton();
            this.tsbFactMediaRemove = new ToolStripButton();
            this.tsbFactImageUp = new ToolStripButton();
            this.tsbFactImageDown = new ToolStripButton();
            this.tsbImageLinkToFact = new ToolStripButton();
            this.tsbImageUnlinkFromFact = new ToolStripButton();
            this.tsbImageSetProportionalWidth = new ToolStripButton();
            this.tsbImageSetProportionalHeight = new ToolStripButton();
            this.tslAreaX = new ToolStripLabel();
            this.tbxImageShapeX = new ToolStripTextBox();
            this.tslAreaY = new ToolStripLabel();
            this.tbxImageShapeY = new ToolStripTextBox();
            this.tslAreaW = new ToolStripLabel();
            this.tbxImageShapeW = new ToolStripTextBox();
            this.tslAreaH = new ToolStripLabel();
            this.tbxImageShapeH = new ToolStripTextBox();
            this.tlsMediaBank = new ToolStrip();
            this.tsmMediaAdd = new ToolStripButton();
            this.tsmMediaRemove = new ToolStripButton();
            this.tsmMediaEdit = new ToolStripButton();
            this.tsmMediaImport = new ToolStripButton();
            this.tsmMediaExport = new ToolStripButton();
            this.tlsFact = new ToolStrip();
            this.tsbDefineStartFact = new ToolStripButton();
            this.tsbRemoveCurrentFact = new ToolStripButton();
            this.tsbLocateCurrentFact = new ToolStripButton();
            this.tbxFactLabel = new ToolStripTextBox();
            this.tsbFactComment = new ToolStripButton();
            this.tsbInheritParentMedia = new ToolStripButton();
            this.tsbInheritParentText = new ToolStripButton();
            this.tsbInheritParentActions = new ToolStripButton();
            this.tsbMediaExtractMerged = new ToolStripButton();
            this.tsbStateManagement = new ToolStripButton();
            this.tlsRightPanelRetractable = new PictureBox();
            this.splLeftPanel = new Splitter();
            this.pnlLeftPanel = new Panel();
            this.pnlLeftPanelClient = new Panel();
            this.pnlFacts = new Panel();
            this.dgvFacts = new CtlDataGridView();
            this.dgcFactLabel = new DataGridViewTextBoxColumn();
            this.dgcFactVisited = new DataGridViewButtonColumn();
            this.dgcFactInitialyVisited = new DataGridViewButtonColumn();
            this.dgcFactParent = new DataGridViewButtonColumn();
            this.dgcFactGroup = new DataGridViewCheckBoxColumn();
            this.dgcFactComment = new DataGridViewTextBoxColumn();
            this.bdsFacts = new BindingSource(this.components);
            this.tlsFactEdition = new ToolStrip();
            this.tslFactLabel = new ToolStripLabel();
            this.tsbFactCreateFact = new ToolStripButton();
            this.tsbFactRemoveFact = new ToolStripButton();
            this.splFacts = new Splitter();
            this.pnlLeftPanelProperties = new Panel();
            this.tbcLeftPanelProperties = new CtlSimpleTabControl();
            this.tbpLeftPanelPropertiesPreferences = new TabPage();
            this.ppyPreferences = new PropertyGrid();
            this.tbpLeftPanelPropertiesStatistics = new TabPage();
            this.lblLeftPanelPropertiesStatistics = new Label();
            this.tlsLeftPanelProperties = new ToolStrip();
            this.tsbMainPreferences = new ToolStripButton();
            this.tsbMainStatistics = new ToolStripButton();
            this.tlsLeftPanelRetractable = new PictureBox();
            this.tlsImageEdit = new ToolStrip();
            this.ntiTray = new NotifyIcon(this.components);
            this.cmsTray = new ContextMenuStrip(this.components);
            this.tbxTrayEnter = new ToolStripTextBox();
            this.tsbTrayQuit = new ToolStripMenuItem();
            this.dataGridViewLinkColumn1 = new DataGridViewLinkColumn();
            this.dataGridViewLinkColumn2 = new DataGridViewLinkColumn();
            this.cmsActions = new ContextMenuStrip(this.components);
            this.ctlTitleBar = new CtrlTitleBar();
            this.tsbFileNew = new ToolStripButton();
            this.tsbFileOpen = new ToolStripSplitButton();
            this.tsbFileClose = new ToolStripButton();
            this.tsbFileSave = new ToolStripSplitButton();
            this.tsbSaveAs = new ToolStripMenuItem();
            this.tsbPrint = new ToolStripButton();
            this.tsbStartFromBeginning = new ToolStripButton();
            this.tsbRun = new ToolStripButton();
            this.tsbResetFromBeginning = new ToolStripButton();
            this.tsbImportExport = new ToolStripSplitButton();
            this.tsiHtmlBuildAndLaunch = new ToolStripMenuItem();
            this.tsbDonate = new ToolStripButton();
            this.tsbHelp = new ToolStripButton();
            this.tsbToolOptions = new ToolStripButton();
            this.tsbConfidentiality = new ToolStripButton();
            this.tbxSearch = new ToolStripTextBox();
            this.lblSearch = new ToolStripLabel();
            this.tlsViews = new ToolStripDropDownButton();
            this.tlsViewGeneral = new ToolStripMenuItem();
            this.tlsViewRedaction = new ToolStripMenuItem();
            this.tlsViewMedia = new ToolStripMenuItem();
            this.tlsViewGraph = new ToolStripMenuItem();
            this.bdsMedias = new BindingSource(this.components);
            this.timAutoAction = new Timer(this.components);
            this.cmsContext.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlGraphMain.SuspendLayout();
            this.tlsGraph.SuspendLayout();
            this.pnlRightPanel.SuspendLayout();
            this.pnlRightPanelFactEdit.SuspendLayout();
            this.pnlFactActions.SuspendLayout();
            ((ISupportInitialize)this.dgvFactActions).BeginInit();
            ((ISupportInitialize)this.bdsFactActions).BeginInit();
            this.tlsFactActions.SuspendLayout();
            this.pnlFactImage.SuspendLayout();
            ((ISupportInitialize)this.dgvFactMedia).BeginInit();
            ((ISupportInitialize)this.bdsFactMedias).BeginInit();
            this.tlsFactMedia.SuspendLayout();
            this.tlsMediaBank.SuspendLayout();
            this.tlsFact.SuspendLayout();
            ((ISupportInitialize)this.tlsRightPanelRetractable).BeginInit();
            this.pnlLeftPanel.SuspendLayout();
            this.pnlLeftPanelClient.SuspendLayout();
            this.pnlFacts.SuspendLayout();
            ((ISupportInitialize)this.dgvFacts).BeginInit();
            ((ISupportInitialize)this.bdsFacts).BeginInit();
            this.tlsFactEdition.SuspendLayout();
            this.pnlLeftPanelProperties.SuspendLayout();
            this.tbcLeftPanelProperties.SuspendLayout();
            this.tbpLeftPanelPropertiesPreferences.SuspendLayout();
            this.tbpLeftPanelPropertiesStatistics.SuspendLayout();
            this.tlsLeftPanelProperties.SuspendLayout();
            ((ISupportInitialize)this.tlsLeftPanelRetractable).BeginInit();
            this.cmsTray.SuspendLayout();
            this.ctlTitleBar.SuspendLayout();
            ((ISupportInitialize)this.bdsMedias).BeginInit();
            this.SuspendLayout();
            // 
            // cmsContext
            // 
            this.cmsContext.ImageScalingSize = new Size(24, 24);
            this.cmsContext.Items.AddRange(new ToolStripItem[] {
                this.cmbAddFact,
                this.cmbAddAction,
                this.cmbAddActionAndDestinationFact,
                this.cmbAddCondition,
                this.cmbAddActivator,
                this.cmbRemove,
                this.cmbPlace,
                this.cmbCopy,
                this.cmbPaste,
                this.cmbVisited,
                this.cmbShallBeVisited});
            this.cmsContext.Name = "cmsContext";
            resources.ApplyResources(this.cmsContext, "cmsContext");
            this.cmsContext.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsContext_ItemClicked);
            // 
            // cmbAddFact
            // 
            this.cmbAddFact.Image = Properties.Resources.f_create_fact;
            this.cmbAddFact.Name = "cmbAddFact";
            resources.ApplyResources(this.cmbAddFact, "cmbAddFact");
            // 
            // cmbAddAction
            // 
            this.cmbAddAction.Image = Properties.Resources.f_create_action;
            this.cmbAddAction.Name = "cmbAddAction";
            resources.ApplyResources(this.cmbAddAction, "cmbAddAction");
            // 
            // cmbAddActionAndDestinationFact
            // 
            this.cmbAddActionAndDestinationFact.Image = Properties.Resources.f_create_action_destination_fact;
            this.cmbAddActionAndDestinationFact.Name = "cmbAddActionAndDestinationFact";
            resources.ApplyResources(this.cmbAddActionAndDestinationFact, "cmbAddActionAndDestinationFact");
            // 
            // cmbAddCondition
            // 
            this.cmbAddCondition.Image = Properties.Resources.f_create_condition;
            this.cmbAddCondition.Name = "cmbAddCondition";
            resources.ApplyResources(this.cmbAddCondition, "cmbAddCondition");
            // 
            // cmbAddActivator
            // 
            this.cmbAddActivator.Image = Properties.Resources.f_create_activator;
            this.cmbAddActivator.Name = "cmbAddActivator";
            resources.ApplyResources(this.cmbAddActivator, "cmbAddActivator");
            // 
            // cmbRemove
            // 
            this.cmbRemove.Image = Properties.Resources.f_delete;
            this.cmbRemove.Name = "cmbRemove";
            resources.ApplyResources(this.cmbRemove, "cmbRemove");
            // 
            // cmbPlace
            // 
            this.cmbPlace.Image = Properties.Resources.f_place;
            this.cmbPlace.Name = "cmbPlace";
            resources.ApplyResources(this.cmbPlace, "cmbPlace");
            // 
            // cmbCopy
            // 
            this.cmbCopy.Image = Properties.Resources.f_document_copy;
            this.cmbCopy.Margin = new Padding(0, 10, 0, 0);
            this.cmbCopy.Name = "cmbCopy";
            resources.ApplyResources(this.cmbCopy, "cmbCopy");
            // 
            // cmbPaste
            // 
            this.cmbPaste.Image = Properties.Resources.f_paste;
            this.cmbPaste.Name = "cmbPaste";
            resources.ApplyResources(this.cmbPaste, "cmbPaste");
            // 
            // cmbVisited
            // 
            this.cmbVisited.Image = Properties.Resources.f_toggle_visited;
            this.cmbVisited.Margin = new Padding(0, 10, 0, 0);
            this.cmbVisited.Name = "cmbVisited";
            resources.ApplyResources(this.cmbVisited, "cmbVisited");
            // 
            // cmbShallBeVisited
            // 
            this.cmbShallBeVisited.Image = Properties.Resources.f_toggle_shall_be_visited;
            this.cmbShallBeVisited.Name = "cmbShallBeVisited";
            resources.ApplyResources(this.cmbShallBeVisited, "cmbShallBeVisited");
            // 
            // stsStatus
            // 
            this.stsStatus.BackColor = Color.White;
            this.stsStatus.ImageScalingSize = new Size(24, 24);
            this.stsStatus.Items.AddRange(new ToolStripItem[] {
                this.tsbProgress,
                this.lblStatus});
            resources.ApplyResources(this.stsStatus, "stsStatus");
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            // 
            // tsbProgress
            // 
            this.tsbProgress.Name = "tsbProgress";
            resources.ApplyResources(this.tsbProgress, "tsbProgress");
            this.tsbProgress.Style = ProgressBarStyle.Continuous;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Spring = true;
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlGraphMain);
            this.pnlMain.Controls.Add(this.splRigthPanel);
            this.pnlMain.Controls.Add(this.pnlRightPanel);
            this.pnlMain.Controls.Add(this.splLeftPanel);
            this.pnlMain.Controls.Add(this.pnlLeftPanel);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.VisibleChanged += new EventHandler(this.pnlMain_VisibleChanged);
            // 
            // pnlGraphMain
            // 
            this.pnlGraphMain.Controls.Add(this.pnlGraph);
            this.pnlGraphMain.Controls.Add(this.tlsGraph);
            resources.ApplyResources(this.pnlGraphMain, "pnlGraphMain");
            this.pnlGraphMain.Name = "pnlGraphMain";
            // 
            // pnlGraph
            // 
            this.pnlGraph.BackColor = Color.White;
            this.pnlGraph.ContextMenuStrip = this.cmsContext;
            resources.ApplyResources(this.pnlGraph, "pnlGraph");
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.TabStop = true;
            // 
            // tlsGraph
            // 
            this.tlsGraph.BackColor = Color.White;
            this.tlsGraph.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsGraph.ImageScalingSize = new Size(24, 24);
            this.tlsGraph.Items.AddRange(new ToolStripItem[] {
                this.tsbZoomFit,
                this.tsbZoom100,
                this.tsbLocateStartFact,
                this.tsbGraphDisplayFilters,
                this.tsbSelect,
                this.tsbCreateFact,
                this.tsbCreateAction,
                this.tsbCreateCondition,
                this.tsbCreateActivator,
                this.tsbPlace,
                this.tsbRemove,
                this.tsbCopy,
                this.tsbPaste,
                this.tsbVisited,
                this.tsbShallBeVisited,
                this.tsbAutoLayoutGraph});
            resources.ApplyResources(this.tlsGraph, "tlsGraph");
            this.tlsGraph.Name = "tlsGraph";
            this.tlsGraph.TabStop = true;
            // 
            // tsbZoomFit
            // 
            this.tsbZoomFit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbZoomFit.Image = Properties.Resources.f_arrow_spread2;
            resources.ApplyResources(this.tsbZoomFit, "tsbZoomFit");
            this.tsbZoomFit.Margin = new Padding(12, 1, 0, 2);
            this.tsbZoomFit.Name = "tsbZoomFit";
            this.tsbZoomFit.Click += new EventHandler(this.tsbZoomFit_Click);
            // 
            // tsbZoom100
            // 
            this.tsbZoom100.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbZoom100.Image = Properties.Resources.f_zoom_normal;
            resources.ApplyResources(this.tsbZoom100, "tsbZoom100");
            this.tsbZoom100.Name = "tsbZoom100";
            this.tsbZoom100.Click += new EventHandler(this.tsbZoom100_Click);
            // 
            // tsbLocateStartFact
            // 
            this.tsbLocateStartFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbLocateStartFact.Image = Properties.Resources.f_locate_start;
            resources.ApplyResources(this.tsbLocateStartFact, "tsbLocateStartFact");
            this.tsbLocateStartFact.Margin = new Padding(12, 1, 0, 2);
            this.tsbLocateStartFact.Name = "tsbLocateStartFact";
            this.tsbLocateStartFact.Click += new EventHandler(this.tsbLocateStartFact_Click);
            // 
            // tsbGraphDisplayFilters
            // 
            this.tsbGraphDisplayFilters.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbGraphDisplayFilters, "tsbGraphDisplayFilters");
            this.tsbGraphDisplayFilters.Image = Properties.Resources.f_show;
            this.tsbGraphDisplayFilters.Name = "tsbGraphDisplayFilters";
            this.tsbGraphDisplayFilters.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.tsbGraphDisplayFilters_DropDownItemClicked);
            // 
            // tsbSelect
            // 
            this.tsbSelect.Checked = true;
            this.tsbSelect.CheckOnClick = true;
            this.tsbSelect.CheckState = CheckState.Checked;
            this.tsbSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbSelect.Image = Properties.Resources.f_pointer;
            resources.ApplyResources(this.tsbSelect, "tsbSelect");
            this.tsbSelect.Margin = new Padding(12, 1, 0, 2);
            this.tsbSelect.Name = "tsbSelect";
            this.tsbSelect.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbCreateFact
            // 
            this.tsbCreateFact.CheckOnClick = true;
            this.tsbCreateFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCreateFact.Image = Properties.Resources.f_create_fact;
            resources.ApplyResources(this.tsbCreateFact, "tsbCreateFact");
            this.tsbCreateFact.Name = "tsbCreateFact";
            this.tsbCreateFact.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbCreateAction
            // 
            this.tsbCreateAction.CheckOnClick = true;
            this.tsbCreateAction.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCreateAction.Image = Properties.Resources.f_create_action;
            resources.ApplyResources(this.tsbCreateAction, "tsbCreateAction");
            this.tsbCreateAction.Name = "tsbCreateAction";
            this.tsbCreateAction.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbCreateCondition
            // 
            this.tsbCreateCondition.CheckOnClick = true;
            this.tsbCreateCondition.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCreateCondition.Image = Properties.Resources.f_create_condition;
            resources.ApplyResources(this.tsbCreateCondition, "tsbCreateCondition");
            this.tsbCreateCondition.Name = "tsbCreateCondition";
            this.tsbCreateCondition.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbCreateActivator
            // 
            this.tsbCreateActivator.CheckOnClick = true;
            this.tsbCreateActivator.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCreateActivator.Image = Properties.Resources.f_create_activator;
            resources.ApplyResources(this.tsbCreateActivator, "tsbCreateActivator");
            this.tsbCreateActivator.Name = "tsbCreateActivator";
            this.tsbCreateActivator.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbPlace
            // 
            this.tsbPlace.CheckOnClick = true;
            this.tsbPlace.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbPlace.Image = Properties.Resources.f_place;
            resources.ApplyResources(this.tsbPlace, "tsbPlace");
            this.tsbPlace.Name = "tsbPlace";
            this.tsbPlace.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbRemove
            // 
            this.tsbRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRemove.Image = Properties.Resources.f_delete_selected;
            resources.ApplyResources(this.tsbRemove, "tsbRemove");
            this.tsbRemove.Margin = new Padding(12, 1, 0, 2);
            this.tsbRemove.Name = "tsbRemove";
            this.tsbRemove.Click += new EventHandler(this.tsbRemove_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = Properties.Resources.f_document_copy;
            resources.ApplyResources(this.tsbCopy, "tsbCopy");
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Click += new EventHandler(this.tsbCopy_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.CheckOnClick = true;
            this.tsbPaste.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbPaste.Image = Properties.Resources.f_paste;
            resources.ApplyResources(this.tsbPaste, "tsbPaste");
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Click += new EventHandler(this.tsbModifyGraph_Click);
            // 
            // tsbVisited
            // 
            this.tsbVisited.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbVisited.Image = Properties.Resources.f_toggle_visited;
            resources.ApplyResources(this.tsbVisited, "tsbVisited");
            this.tsbVisited.Margin = new Padding(12, 1, 0, 2);
            this.tsbVisited.Name = "tsbVisited";
            this.tsbVisited.Click += new EventHandler(this.tsbVisited_Click);
            // 
            // tsbShallBeVisited
            // 
            this.tsbShallBeVisited.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbShallBeVisited.Image = Properties.Resources.f_toggle_shall_be_visited;
            this.tsbShallBeVisited.Name = "tsbShallBeVisited";
            resources.ApplyResources(this.tsbShallBeVisited, "tsbShallBeVisited");
            this.tsbShallBeVisited.Click += new EventHandler(this.tsbShallBeVisited_Click);
            // 
            // tsbAutoLayoutGraph
            // 
            this.tsbAutoLayoutGraph.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAutoLayoutGraph.Image = Properties.Resources.f_genealogy;
            resources.ApplyResources(this.tsbAutoLayoutGraph, "tsbAutoLayoutGraph");
            this.tsbAutoLayoutGraph.Name = "tsbAutoLayoutGraph";
            this.tsbAutoLayoutGraph.Click += new EventHandler(this.tsbAutoLayoutGraph_Click);
            // 
            // splRigthPanel
            // 
            resources.ApplyResources(this.splRigthPanel, "splRigthPanel");
            this.splRigthPanel.BackColor = Color.CornflowerBlue;
            this.splRigthPanel.Name = "splRigthPanel";
            this.splRigthPanel.TabStop = false;
            // 
            // pnlRightPanel
            // 
            this.pnlRightPanel.Controls.Add(this.pnlRightPanelFactEdit);
            this.pnlRightPanel.Controls.Add(this.tlsRightPanelRetractable);
            resources.ApplyResources(this.pnlRightPanel, "pnlRightPanel");
            this.pnlRightPanel.Name = "pnlRightPanel";
            // 
            // pnlRightPanelFactEdit
            // 
            this.pnlRightPanelFactEdit.Controls.Add(this.rtbFactDescription);
            this.pnlRightPanelFactEdit.Controls.Add(this.splFactActionsDescription);
            this.pnlRightPanelFactEdit.Controls.Add(this.pnlFactActions);
            this.pnlRightPanelFactEdit.Controls.Add(this.splFactImageDescription);
            this.pnlRightPanelFactEdit.Controls.Add(this.pnlFactImage);
            this.pnlRightPanelFactEdit.Controls.Add(this.tlsFact);
            resources.ApplyResources(this.pnlRightPanelFactEdit, "pnlRightPanelFactEdit");
            this.pnlRightPanelFactEdit.Name = "pnlRightPanelFactEdit";
            // 
            // rtbFactDescription
            // 
            this.rtbFactDescription.BackColor = Color.White;
            this.rtbFactDescription.DisplayHtml = true;
            resources.ApplyResources(this.rtbFactDescription, "rtbFactDescription");
            this.rtbFactDescription.ForeColor = Color.Black;
            this.rtbFactDescription.Name = "rtbFactDescription";
            this.rtbFactDescription.ReadOnly = false;
            this.rtbFactDescription.Rtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1036{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n}\r\n";
            this.rtbFactDescription.ToolbarVisible = true;
            this.rtbFactDescription.ZoomFactor = 1F;
            this.rtbFactDescription.Leave += new EventHandler(this.rtbFactDescription_Leave);
            // 
            // splFactActionsDescription
            // 
            this.splFactActionsDescription.BackColor = Color.CornflowerBlue;
            resources.ApplyResources(this.splFactActionsDescription, "splFactActionsDescription");
            this.splFactActionsDescription.Name = "splFactActionsDescription";
            this.splFactActionsDescription.TabStop = false;
            // 
            // pnlFactActions
            // 
            this.pnlFactActions.Controls.Add(this.dgvFactActions);
            this.pnlFactActions.Controls.Add(this.tlsFactActions);
            resources.ApplyResources(this.pnlFactActions, "pnlFactActions");
            this.pnlFactActions.Name = "pnlFactActions";
            // 
            // dgvFactActions
            // 
            this.dgvFactActions.AutoGenerateColumns = false;
            this.dgvFactActions.BackgroundColor = Color.White;
            this.dgvFactActions.BorderStyle = BorderStyle.None;
            this.dgvFactActions.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.LightGray;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvFactActions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFactActions.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFactActions.Columns.AddRange(new DataGridViewColumn[] {
                this.dgcFactActionGo,
                this.dgcActionFactMedia,
                this.PrintedPrefix,
                this.dgcActionsDescription,
                this.dgcActionDestinationFact,
                this.dgcActionConditionVisited,
                this.dgcActionConditioningFact,
                this.AutoExecutionDelay});
            this.dgvFactActions.DataSource = this.bdsFactActions;
            resources.ApplyResources(this.dgvFactActions, "dgvFactActions");
            this.dgvFactActions.EnableHeadersVisualStyles = false;
            this.dgvFactActions.Name = "dgvFactActions";
            this.dgvFactActions.CellContentClick += new DataGridViewCellEventHandler(this.dgvFactActions_CellContentClick);
            this.dgvFactActions.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvFactActions_CellFormatting);
            this.dgvFactActions.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvFactActions_CellPainting);
            this.dgvFactActions.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.dgvFactActions_CellToolTipTextNeeded);
            this.dgvFactActions.CellValueChanged += new DataGridViewCellEventHandler(this.dgvFactActions_CellValueChanged);
            // 
            // dgcFactActionGo
            // 
            resources.ApplyResources(this.dgcFactActionGo, "dgcFactActionGo");
            this.dgcFactActionGo.Name = "dgcFactActionGo";
            this.dgcFactActionGo.ReadOnly = true;
            this.dgcFactActionGo.Resizable = DataGridViewTriState.False;
            this.dgcFactActionGo.Text = "";
            // 
            // dgcActionFactMedia
            // 
            this.dgcActionFactMedia.DataPropertyName = "FactMedia";
            resources.ApplyResources(this.dgcActionFactMedia, "dgcActionFactMedia");
            this.dgcActionFactMedia.Name = "dgcActionFactMedia";
            this.dgcActionFactMedia.Resizable = DataGridViewTriState.False;
            // 
            // PrintedPrefix
            // 
            this.PrintedPrefix.DataPropertyName = "PrintedPrefix";
            resources.ApplyResources(this.PrintedPrefix, "PrintedPrefix");
            this.PrintedPrefix.Name = "PrintedPrefix";
            // 
            // dgcActionsDescription
            // 
            this.dgcActionsDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgcActionsDescription.DataPropertyName = "Description";
            resources.ApplyResources(this.dgcActionsDescription, "dgcActionsDescription");
            this.dgcActionsDescription.Name = "dgcActionsDescription";
            // 
            // dgcActionDestinationFact
            // 
            this.dgcActionDestinationFact.DataPropertyName = "DestinationFact";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgcActionDestinationFact.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgcActionDestinationFact, "dgcActionDestinationFact");
            this.dgcActionDestinationFact.Name = "dgcActionDestinationFact";
            this.dgcActionDestinationFact.ReadOnly = true;
            this.dgcActionDestinationFact.Resizable = DataGridViewTriState.True;
            this.dgcActionDestinationFact.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dgcActionConditionVisited
            // 
            this.dgcActionConditionVisited.DataPropertyName = "ConditionRequiredFactVisited";
            resources.ApplyResources(this.dgcActionConditionVisited, "dgcActionConditionVisited");
            this.dgcActionConditionVisited.Name = "dgcActionConditionVisited";
            this.dgcActionConditionVisited.Resizable = DataGridViewTriState.False;
            this.dgcActionConditionVisited.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dgcActionConditioningFact
            // 
            this.dgcActionConditioningFact.DataPropertyName = "Condition";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgcActionConditioningFact.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.dgcActionConditioningFact, "dgcActionConditioningFact");
            this.dgcActionConditioningFact.Name = "dgcActionConditioningFact";
            this.dgcActionConditioningFact.ReadOnly = true;
            this.dgcActionConditioningFact.Resizable = DataGridViewTriState.True;
            this.dgcActionConditioningFact.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // AutoExecutionDelay
            // 
            this.AutoExecutionDelay.DataPropertyName = "AutoExecutionDelay";
            resources.ApplyResources(this.AutoExecutionDelay, "AutoExecutionDelay");
            this.AutoExecutionDelay.Name = "AutoExecutionDelay";
            // 
            // bdsFactActions
            // 
            this.bdsFactActions.DataSource = typeof(PELSAVIA.Core.Data.Action);
            this.bdsFactActions.CurrentChanged += new EventHandler(this.bdsFactActions_CurrentChanged);
            // 
            // tlsFactActions
            // 
            this.tlsFactActions.BackColor = Color.White;
            this.tlsFactActions.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsFactActions.ImageScalingSize = new Size(24, 24);
            this.tlsFactActions.Items.AddRange(new ToolStripItem[] {
                this.tsbAddFactAction,
                this.tsbAddActionAndDestinationFact,
                this.tsbRemoveFactAction,
                this.tsbLocateFactAction,
                this.tsbNavigateBack});
            resources.ApplyResources(this.tlsFactActions, "tlsFactActions");
            this.tlsFactActions.Name = "tlsFactActions";
            this.tlsFactActions.TabStop = true;
            // 
            // tsbAddFactAction
            // 
            this.tsbAddFactAction.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAddFactAction.Image = Properties.Resources.f_add;
            resources.ApplyResources(this.tsbAddFactAction, "tsbAddFactAction");
            this.tsbAddFactAction.Name = "tsbAddFactAction";
            this.tsbAddFactAction.Click += new EventHandler(this.tsbAddFactAction_Click);
            // 
            // tsbAddActionAndDestinationFact
            // 
            this.tsbAddActionAndDestinationFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbAddActionAndDestinationFact.Image = Properties.Resources.f_create_action_destination_fact;
            resources.ApplyResources(this.tsbAddActionAndDestinationFact, "tsbAddActionAndDestinationFact");
            this.tsbAddActionAndDestinationFact.Name = "tsbAddActionAndDestinationFact";
            this.tsbAddActionAndDestinationFact.Click += new EventHandler(this.tsbAddActionAndDestinationFact_Click);
            // 
            // tsbRemoveFactAction
            // 
            this.tsbRemoveFactAction.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRemoveFactAction.Image = Properties.Resources.f_delete;
            resources.ApplyResources(this.tsbRemoveFactAction, "tsbRemoveFactAction");
            this.tsbRemoveFactAction.Name = "tsbRemoveFactAction";
            this.tsbRemoveFactAction.Click += new EventHandler(this.tsbRemoveFactAction_Click);
            // 
            // tsbLocateFactAction
            // 
            this.tsbLocateFactAction.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbLocateFactAction.Image = Properties.Resources.f_locate;
            resources.ApplyResources(this.tsbLocateFactAction, "tsbLocateFactAction");
            this.tsbLocateFactAction.Name = "tsbLocateFactAction";
            this.tsbLocateFactAction.Click += new EventHandler(this.tsbLocateFactAction_Click);
            // 
            // tsbNavigateBack
            // 
            this.tsbNavigateBack.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbNavigateBack.Image = Properties.Resources.f_nav_left;
            resources.ApplyResources(this.tsbNavigateBack, "tsbNavigateBack");
            this.tsbNavigateBack.Name = "tsbNavigateBack";
            this.tsbNavigateBack.Click += new EventHandler(this.tsbNavigateBack_Click);
            // 
            // splFactImageDescription
            // 
            this.splFactImageDescription.BackColor = Color.CornflowerBlue;
            resources.ApplyResources(this.splFactImageDescription, "splFactImageDescription");
            this.splFactImageDescription.Name = "splFactImageDescription";
            this.splFactImageDescription.TabStop = false;
            // 
            // pnlFactImage
            // 
            this.pnlFactImage.Controls.Add(this.pnlImage);
            this.pnlFactImage.Controls.Add(this.splFactImages);
            this.pnlFactImage.Controls.Add(this.dgvFactMedia);
            this.pnlFactImage.Controls.Add(this.tlsFactMedia);
            this.pnlFactImage.Controls.Add(this.tlsMediaBank);
            resources.ApplyResources(this.pnlFactImage, "pnlFactImage");
            this.pnlFactImage.Name = "pnlFactImage";
            // 
            // pnlImage
            // 
            resources.ApplyResources(this.pnlImage, "pnlImage");
            this.pnlImage.Name = "pnlImage";
            // 
            // splFactImages
            // 
            this.splFactImages.BackColor = Color.CornflowerBlue;
            resources.ApplyResources(this.splFactImages, "splFactImages");
            this.splFactImages.Name = "splFactImages";
            this.splFactImages.TabStop = false;
            // 
            // dgvFactMedia
            // 
            this.dgvFactMedia.AllowUserToAddRows = false;
            this.dgvFactMedia.AllowUserToDeleteRows = false;
            this.dgvFactMedia.AllowUserToOrderColumns = true;
            this.dgvFactMedia.AllowUserToResizeColumns = false;
            this.dgvFactMedia.AllowUserToResizeRows = false;
            this.dgvFactMedia.AutoGenerateColumns = false;
            this.dgvFactMedia.BackgroundColor = Color.White;
            this.dgvFactMedia.BorderStyle = BorderStyle.None;
            this.dgvFactMedia.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.LightGray;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dgvFactMedia.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvFactMedia.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFactMedia.Columns.AddRange(new DataGridViewColumn[] {
                this.labelDataGridViewTextBoxColumn1,
                this.dgcFactMediaNumber,
                this.dgcFactMediaVisible,
                this.dgcFactMediaIcon});
            this.dgvFactMedia.DataSource = this.bdsFactMedias;
            resources.ApplyResources(this.dgvFactMedia, "dgvFactMedia");
            this.dgvFactMedia.EditMode = DataGridViewEditMode.EditOnF2;
            this.dgvFactMedia.EnableHeadersVisualStyles = false;
            this.dgvFactMedia.MultiSelect = false;
            this.dgvFactMedia.Name = "dgvFactMedia";
            this.dgvFactMedia.RowHeadersVisible = false;
            this.dgvFactMedia.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvFactMedia.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvFactMedia.StandardTab = true;
            this.dgvFactMedia.CellContentClick += new DataGridViewCellEventHandler(this.dgvFactMedia_CellContentClick);
            this.dgvFactMedia.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvFactMedia_CellDoubleClick);
            this.dgvFactMedia.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvFactMedia_CellFormatting);
            this.dgvFactMedia.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvFactMedia_CellPainting);
            // 
            // labelDataGridViewTextBoxColumn1
            // 
            this.labelDataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.labelDataGridViewTextBoxColumn1.DataPropertyName = "Label";
            resources.ApplyResources(this.labelDataGridViewTextBoxColumn1, "labelDataGridViewTextBoxColumn1");
            this.labelDataGridViewTextBoxColumn1.Name = "labelDataGridViewTextBoxColumn1";
            this.labelDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dgcFactMediaNumber
            // 
            resources.ApplyResources(this.dgcFactMediaNumber, "dgcFactMediaNumber");
            this.dgcFactMediaNumber.Name = "dgcFactMediaNumber";
            this.dgcFactMediaNumber.ReadOnly = true;
            // 
            // dgcFactMediaVisible
            // 
            resources.ApplyResources(this.dgcFactMediaVisible, "dgcFactMediaVisible");
            this.dgcFactMediaVisible.Name = "dgcFactMediaVisible";
            this.dgcFactMediaVisible.ReadOnly = true;
            this.dgcFactMediaVisible.Resizable = DataGridViewTriState.False;
            this.dgcFactMediaVisible.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dgcFactMediaIcon
            // 
            resources.ApplyResources(this.dgcFactMediaIcon, "dgcFactMediaIcon");
            this.dgcFactMediaIcon.Name = "dgcFactMediaIcon";
            this.dgcFactMediaIcon.ReadOnly = true;
            // 
            // bdsFactMedias
            // 
            this.bdsFactMedias.DataSource = typeof(PELSAVIA.Core.Data.Fact_Media);
            this.bdsFactMedias.CurrentChanged += new EventHandler(this.bdsFactMedias_CurrentChanged);
            this.bdsFactMedias.ListChanged += new ListChangedEventHandler(this.bdsFactMedias_ListChanged);
            // 
            // tlsFactMedia
            // 
            this.tlsFactMedia.BackColor = Color.White;
            this.tlsFactMedia.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsFactMedia.ImageScalingSize = new Size(24, 24);
            this.tlsFactMedia.Items.AddRange(new ToolStripItem[] {
                this.tsbFactMediaAdd,
                this.tsbFactMediaRemove,
                this.tsbFactImageUp,
                this.tsbFactImageDown,
                this.tsbImageLinkToFact,
                this.tsbImageUnlinkFromFact,
                this.tsbImageSetProportionalWidth,
                this.tsbImageSetProportionalHeight,
                this.tslAreaX,
                this.tbxImageShapeX,
                this.tslAreaY,
                this.tbxImageShapeY,
                this.tslAreaW,
                this.tbxImageShapeW,
                this.tslAreaH,
                this.tbxImageShapeH});
            resources.ApplyResources(this.tlsFactMedia, "tlsFactMedia");
            this.tlsFactMedia.Name = "tlsFactMedia";
            this.tlsFactMedia.TabStop = true;
            // 
            // tsbFactMediaAdd
            // 
            this.tsbFactMediaAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactMediaAdd.Image = Properties.Resources.f_add;
            resources.ApplyResources(this.tsbFactMediaAdd, "tsbFactMediaAdd");
            this.tsbFactMediaAdd.Name = "tsbFactMediaAdd";
            this.tsbFactMediaAdd.TextDirection = ToolStripTextDirection.Horizontal;
            this.tsbFactMediaAdd.Click += new EventHandler(this.tsbFactMediaAdd_Click);
            // 
            // tsbFactMediaRemove
            // 
            this.tsbFactMediaRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactMediaRemove.Image = Properties.Resources.f_delete;
            resources.ApplyResources(this.tsbFactMediaRemove, "tsbFactMediaRemove");
            this.tsbFactMediaRemove.Name = "tsbFactMediaRemove";
            this.tsbFactMediaRemove.Click += new EventHandler(this.tsbFactMediaRemove_Click);
            // 
            // tsbFactImageUp
            // 
            this.tsbFactImageUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactImageUp.Image = Properties.Resources.f_up;
            resources.ApplyResources(this.tsbFactImageUp, "tsbFactImageUp");
            this.tsbFactImageUp.Margin = new Padding(12, 1, 0, 2);
            this.tsbFactImageUp.Name = "tsbFactImageUp";
            this.tsbFactImageUp.Click += new EventHandler(this.tsbFactImageUp_Click);
            // 
            // tsbFactImageDown
            // 
            this.tsbFactImageDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactImageDown.Image = Properties.Resources.f_down;
            resources.ApplyResources(this.tsbFactImageDown, "tsbFactImageDown");
            this.tsbFactImageDown.Name = "tsbFactImageDown";
            this.tsbFactImageDown.Click += new EventHandler(this.tsbFactImageDown_Click);
            // 
            // tsbImageLinkToFact
            // 
            this.tsbImageLinkToFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbImageLinkToFact.Image = Properties.Resources.f_image_add;
            resources.ApplyResources(this.tsbImageLinkToFact, "tsbImageLinkToFact");
            this.tsbImageLinkToFact.Margin = new Padding(12, 1, 0, 2);
            this.tsbImageLinkToFact.Name = "tsbImageLinkToFact";
            this.tsbImageLinkToFact.Click += new EventHandler(this.tsbImageLinkToFact_Click);
            // 
            // tsbImageUnlinkFromFact
            // 
            this.tsbImageUnlinkFromFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbImageUnlinkFromFact.Image = Properties.Resources.f_image_remove;
            resources.ApplyResources(this.tsbImageUnlinkFromFact, "tsbImageUnlinkFromFact");
            this.tsbImageUnlinkFromFact.Name = "tsbImageUnlinkFromFact";
            this.tsbImageUnlinkFromFact.Click += new EventHandler(this.tsbImageUnlinkFromFact_Click);
            // 
            // tsbImageSetProportionalWidth
            // 
            this.tsbImageSetProportionalWidth.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbImageSetProportionalWidth.Image = Properties.Resources.f_image_width;
            resources.ApplyResources(this.tsbImageSetProportionalWidth, "tsbImageSetProportionalWidth");
            this.tsbImageSetProportionalWidth.Margin = new Padding(12, 1, 0, 2);
            this.tsbImageSetProportionalWidth.Name = "tsbImageSetProportionalWidth";
            this.tsbImageSetProportionalWidth.Click += new EventHandler(this.tsbImageSetProportionalWidth_Click);
            // 
            // tsbImageSetProportionalHeight
            // 
            this.tsbImageSetProportionalHeight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbImageSetProportionalHeight.Image = Properties.Resources.f_image_height;
            resources.ApplyResources(this.tsbImageSetProportionalHeight, "tsbImageSetProportionalHeight");
            this.tsbImageSetProportionalHeight.Name = "tsbImageSetProportionalHeight";
            this.tsbImageSetProportionalHeight.Click += new EventHandler(this.tsbImageSetProportionalHeight_Click);
            // 
            // tslAreaX
            // 
            this.tslAreaX.Name = "tslAreaX";
            resources.ApplyResources(this.tslAreaX, "tslAreaX");
            // 
            // tbxImageShapeX
            // 
            this.tbxImageShapeX.BorderStyle = BorderStyle.FixedSingle;
            this.tbxImageShapeX.Name = "tbxImageShapeX";
            resources.ApplyResources(this.tbxImageShapeX, "tbxImageShapeX");
            // 
            // tslAreaY
            // 
            this.tslAreaY.Name = "tslAreaY";
            resources.ApplyResources(this.tslAreaY, "tslAreaY");
            // 
            // tbxImageShapeY
            // 
            this.tbxImageShapeY.BorderStyle = BorderStyle.FixedSingle;
            this.tbxImageShapeY.Name = "tbxImageShapeY";
            resources.ApplyResources(this.tbxImageShapeY, "tbxImageShapeY");
            // 
            // tslAreaW
            // 
            this.tslAreaW.Name = "tslAreaW";
            resources.ApplyResources(this.tslAreaW, "tslAreaW");
            // 
            // tbxImageShapeW
            // 
            this.tbxImageShapeW.BorderStyle = BorderStyle.FixedSingle;
            this.tbxImageShapeW.Name = "tbxImageShapeW";
            resources.ApplyResources(this.tbxImageShapeW, "tbxImageShapeW");
            // 
            // tslAreaH
            // 
            this.tslAreaH.Name = "tslAreaH";
            resources.ApplyResources(this.tslAreaH, "tslAreaH");
            // 
            // tbxImageShapeH
            // 
            this.tbxImageShapeH.BorderStyle = BorderStyle.FixedSingle;
            this.tbxImageShapeH.Name = "tbxImageShapeH";
            resources.ApplyResources(this.tbxImageShapeH, "tbxImageShapeH");
            // 
            // tlsMediaBank
            // 
            this.tlsMediaBank.BackColor = Color.White;
            resources.ApplyResources(this.tlsMediaBank, "tlsMediaBank");
            this.tlsMediaBank.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsMediaBank.ImageScalingSize = new Size(24, 24);
            this.tlsMediaBank.Items.AddRange(new ToolStripItem[] {
                this.tsmMediaAdd,
                this.tsmMediaRemove,
                this.tsmMediaEdit,
                this.tsmMediaImport,
                this.tsmMediaExport});
            this.tlsMediaBank.Name = "tlsMediaBank";
            this.tlsMediaBank.TabStop = true;
            // 
            // tsmMediaAdd
            // 
            this.tsmMediaAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsmMediaAdd.Image = Properties.Resources.f_add;
            resources.ApplyResources(this.tsmMediaAdd, "tsmMediaAdd");
            this.tsmMediaAdd.Margin = new Padding(0, 23, 0, 2);
            this.tsmMediaAdd.Name = "tsmMediaAdd";
            this.tsmMediaAdd.Click += new EventHandler(this.tsmMediaAdd_Click);
            // 
            // tsmMediaRemove
            // 
            this.tsmMediaRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsmMediaRemove.Image = Properties.Resources.f_delete;
            resources.ApplyResources(this.tsmMediaRemove, "tsmMediaRemove");
            this.tsmMediaRemove.Name = "tsmMediaRemove";
            this.tsmMediaRemove.Click += new EventHandler(this.tsmMediaRemove_Click);
            // 
            // tsmMediaEdit
            // 
            this.tsmMediaEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsmMediaEdit.Image = Properties.Resources.f_edit;
            resources.ApplyResources(this.tsmMediaEdit, "tsmMediaEdit");
            this.tsmMediaEdit.Margin = new Padding(0, 12, 0, 2);
            this.tsmMediaEdit.Name = "tsmMediaEdit";
            this.tsmMediaEdit.Click += new EventHandler(this.tsmMediaEdit_Click);
            // 
            // tsmMediaImport
            // 
            this.tsmMediaImport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsmMediaImport.Image = Properties.Resources.f_import;
            resources.ApplyResources(this.tsmMediaImport, "tsmMediaImport");
            this.tsmMediaImport.Name = "tsmMediaImport";
            this.tsmMediaImport.Click += new EventHandler(this.tsmMediaImport_Click);
            // 
            // tsmMediaExport
            // 
            this.tsmMediaExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsmMediaExport.Image = Properties.Resources.f_export;
            resources.ApplyResources(this.tsmMediaExport, "tsmMediaExport");
            this.tsmMediaExport.Name = "tsmMediaExport";
            this.tsmMediaExport.Click += new EventHandler(this.tsmMediaExport_Click);
            // 
            // tlsFact
            // 
            this.tlsFact.BackColor = Color.White;
            this.tlsFact.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsFact.ImageScalingSize = new Size(24, 24);
            this.tlsFact.Items.AddRange(new ToolStripItem[] {
                this.tsbDefineStartFact,
                this.tsbRemoveCurrentFact,
                this.tsbLocateCurrentFact,
                this.tbxFactLabel,
                this.tsbFactComment,
                this.tsbInheritParentMedia,
                this.tsbInheritParentText,
                this.tsbInheritParentActions,
                this.tsbMediaExtractMerged,
                this.tsbStateManagement});
            resources.ApplyResources(this.tlsFact, "tlsFact");
            this.tlsFact.Name = "tlsFact";
            this.tlsFact.TabStop = true;
            // 
            // tsbDefineStartFact
            // 
            this.tsbDefineStartFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDefineStartFact, "tsbDefineStartFact");
            this.tsbDefineStartFact.Name = "tsbDefineStartFact";
            this.tsbDefineStartFact.Click += new EventHandler(this.tsbDefineStartFact_Click);
            // 
            // tsbRemoveCurrentFact
            // 
            this.tsbRemoveCurrentFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRemoveCurrentFact.Image = Properties.Resources.f_delete;
            resources.ApplyResources(this.tsbRemoveCurrentFact, "tsbRemoveCurrentFact");
            this.tsbRemoveCurrentFact.Name = "tsbRemoveCurrentFact";
            this.tsbRemoveCurrentFact.Click += new EventHandler(this.tsbRemoveCurrentFact_Click);
            // 
            // tsbLocateCurrentFact
            // 
            this.tsbLocateCurrentFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbLocateCurrentFact.Image = Properties.Resources.f_locate;
            resources.ApplyResources(this.tsbLocateCurrentFact, "tsbLocateCurrentFact");
            this.tsbLocateCurrentFact.Name = "tsbLocateCurrentFact";
            this.tsbLocateCurrentFact.Click += new EventHandler(this.tsbLocateCurrentFact_Click);
            // 
            // tbxFactLabel
            // 
            this.tbxFactLabel.BorderStyle = BorderStyle.FixedSingle;
            this.tbxFactLabel.Name = "tbxFactLabel";
            resources.ApplyResources(this.tbxFactLabel, "tbxFactLabel");
            this.tbxFactLabel.TextChanged += new EventHandler(this.tbxFactLabel_TextChanged);
            // 
            // tsbFactComment
            // 
            this.tsbFactComment.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactComment.Image = Properties.Resources.f_comment;
            resources.ApplyResources(this.tsbFactComment, "tsbFactComment");
            this.tsbFactComment.Name = "tsbFactComment";
            this.tsbFactComment.Click += new EventHandler(this.tsbFactComment_Click);
            // 
            // tsbInheritParentMedia
            // 
            this.tsbInheritParentMedia.CheckOnClick = true;
            this.tsbInheritParentMedia.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbInheritParentMedia.Image = Properties.Resources.f_inherit_medias;
            this.tsbInheritParentMedia.Name = "tsbInheritParentMedia";
            resources.ApplyResources(this.tsbInheritParentMedia, "tsbInheritParentMedia");
            this.tsbInheritParentMedia.Click += new EventHandler(this.tsbInheritParentMedia_Click);
            // 
            // tsbInheritParentText
            // 
            this.tsbInheritParentText.CheckOnClick = true;
            this.tsbInheritParentText.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbInheritParentText.Image = Properties.Resources.f_inherit_texts;
            resources.ApplyResources(this.tsbInheritParentText, "tsbInheritParentText");
            this.tsbInheritParentText.Name = "tsbInheritParentText";
            this.tsbInheritParentText.Click += new EventHandler(this.tsbInheritParentText_Click);
            // 
            // tsbInheritParentActions
            // 
            this.tsbInheritParentActions.CheckOnClick = true;
            this.tsbInheritParentActions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbInheritParentActions.Image = Properties.Resources.f_inherit_actions;
            resources.ApplyResources(this.tsbInheritParentActions, "tsbInheritParentActions");
            this.tsbInheritParentActions.Name = "tsbInheritParentActions";
            this.tsbInheritParentActions.Click += new EventHandler(this.tsbInheritParentActions_Click);
            // 
            // tsbMediaExtractMerged
            // 
            this.tsbMediaExtractMerged.CheckOnClick = true;
            this.tsbMediaExtractMerged.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbMediaExtractMerged.Image = Properties.Resources.f_book;
            resources.ApplyResources(this.tsbMediaExtractMerged, "tsbMediaExtractMerged");
            this.tsbMediaExtractMerged.Name = "tsbMediaExtractMerged";
            this.tsbMediaExtractMerged.Click += new EventHandler(this.tsbMediaExtractMerged_CheckedChanged);
            // 
            // tsbStateManagement
            // 
            this.tsbStateManagement.CheckOnClick = true;
            this.tsbStateManagement.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbStateManagement.Image = Properties.Resources.f_manage_internal_states;
            this.tsbStateManagement.Name = "tsbStateManagement";
            resources.ApplyResources(this.tsbStateManagement, "tsbStateManagement");
            this.tsbStateManagement.Click += new EventHandler(this.tsbStateManagement_Click);
            // 
            // tlsRightPanelRetractable
            // 
            this.tlsRightPanelRetractable.BackgroundImage = Properties.Resources.f_right_arrow_gray;
            resources.ApplyResources(this.tlsRightPanelRetractable, "tlsRightPanelRetractable");
            this.tlsRightPanelRetractable.Name = "tlsRightPanelRetractable";
            this.tlsRightPanelRetractable.TabStop = false;
            this.tlsRightPanelRetractable.Click += new EventHandler(this.tlsRightPanelRetractable_Click);
            // 
            // splLeftPanel
            // 
            this.splLeftPanel.BackColor = Color.CornflowerBlue;
            resources.ApplyResources(this.splLeftPanel, "splLeftPanel");
            this.splLeftPanel.Name = "splLeftPanel";
            this.splLeftPanel.TabStop = false;
            // 
            // pnlLeftPanel
            // 
            this.pnlLeftPanel.Controls.Add(this.pnlLeftPanelClient);
            this.pnlLeftPanel.Controls.Add(this.tlsLeftPanelRetractable);
            resources.ApplyResources(this.pnlLeftPanel, "pnlLeftPanel");
            this.pnlLeftPanel.Name = "pnlLeftPanel";
            // 
            // pnlLeftPanelClient
            // 
            this.pnlLeftPanelClient.Controls.Add(this.pnlFacts);
            this.pnlLeftPanelClient.Controls.Add(this.splFacts);
            this.pnlLeftPanelClient.Controls.Add(this.pnlLeftPanelProperties);
            resources.ApplyResources(this.pnlLeftPanelClient, "pnlLeftPanelClient");
            this.pnlLeftPanelClient.Name = "pnlLeftPanelClient";
            // 
            // pnlFacts
            // 
            this.pnlFacts.Controls.Add(this.dgvFacts);
            this.pnlFacts.Controls.Add(this.tlsFactEdition);
            resources.ApplyResources(this.pnlFacts, "pnlFacts");
            this.pnlFacts.Name = "pnlFacts";
            // 
            // dgvFacts
            // 
            this.dgvFacts.AutoGenerateColumns = false;
            this.dgvFacts.BackgroundColor = Color.White;
            this.dgvFacts.BorderStyle = BorderStyle.None;
            this.dgvFacts.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = Color.LightGray;
            dataGridViewCellStyle5.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle5.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
            this.dgvFacts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvFacts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFacts.Columns.AddRange(new DataGridViewColumn[] {
                this.dgcFactLabel,
                this.dgcFactVisited,
                this.dgcFactInitialyVisited,
                this.dgcFactParent,
                this.dgcFactGroup,
                this.dgcFactComment});
            this.dgvFacts.DataSource = this.bdsFacts;
            resources.ApplyResources(this.dgvFacts, "dgvFacts");
            this.dgvFacts.EnableHeadersVisualStyles = false;
            this.dgvFacts.Name = "dgvFacts";
            this.dgvFacts.StandardTab = true;
            this.dgvFacts.CellContentClick += new DataGridViewCellEventHandler(this.dgvFacts_CellContentClick);
            this.dgvFacts.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgvFacts_CellFormatting);
            this.dgvFacts.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvFacts_CellPainting);
            // 
            // dgcFactLabel
            // 
            this.dgcFactLabel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dgcFactLabel.DataPropertyName = "Label";
            resources.ApplyResources(this.dgcFactLabel, "dgcFactLabel");
            this.dgcFactLabel.Name = "dgcFactLabel";
            // 
            // dgcFactVisited
            // 
            this.dgcFactVisited.DataPropertyName = "Visited";
            resources.ApplyResources(this.dgcFactVisited, "dgcFactVisited");
            this.dgcFactVisited.Name = "dgcFactVisited";
            this.dgcFactVisited.Resizable = DataGridViewTriState.False;
            // 
            // dgcFactInitialyVisited
            // 
            this.dgcFactInitialyVisited.DataPropertyName = "InitialyVisited";
            resources.ApplyResources(this.dgcFactInitialyVisited, "dgcFactInitialyVisited");
            this.dgcFactInitialyVisited.Name = "dgcFactInitialyVisited";
            this.dgcFactInitialyVisited.Resizable = DataGridViewTriState.False;
            // 
            // dgcFactParent
            // 
            this.dgcFactParent.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.dgcFactParent.DataPropertyName = "ParentFact";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dgcFactParent.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.dgcFactParent, "dgcFactParent");
            this.dgcFactParent.Name = "dgcFactParent";
            this.dgcFactParent.ReadOnly = true;
            this.dgcFactParent.Resizable = DataGridViewTriState.True;
            this.dgcFactParent.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // dgcFactGroup
            // 
            this.dgcFactGroup.DataPropertyName = "IsContainer";
            resources.ApplyResources(this.dgcFactGroup, "dgcFactGroup");
            this.dgcFactGroup.Name = "dgcFactGroup";
            this.dgcFactGroup.ReadOnly = true;
            this.dgcFactGroup.Resizable = DataGridViewTriState.False;
            // 
            // dgcFactComment
            // 
            this.dgcFactComment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dgcFactComment.DataPropertyName = "Comment";
            resources.ApplyResources(this.dgcFactComment, "dgcFactComment");
            this.dgcFactComment.Name = "dgcFactComment";
            // 
            // bdsFacts
            // 
            this.bdsFacts.DataSource = typeof(PELSAVIA.Core.Data.Fact);
            this.bdsFacts.CurrentChanged += new EventHandler(this.bdsFacts_CurrentChanged);
            // 
            // tlsFactEdition
            // 
            this.tlsFactEdition.BackColor = Color.White;
            this.tlsFactEdition.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsFactEdition.ImageScalingSize = new Size(24, 24);
            this.tlsFactEdition.Items.AddRange(new ToolStripItem[] {
                this.tslFactLabel,
                this.tsbFactCreateFact,
                this.tsbFactRemoveFact});
            resources.ApplyResources(this.tlsFactEdition, "tlsFactEdition");
            this.tlsFactEdition.Name = "tlsFactEdition";
            // 
            // tslFactLabel
            // 
            this.tslFactLabel.Name = "tslFactLabel";
            resources.ApplyResources(this.tslFactLabel, "tslFactLabel");
            // 
            // tsbFactCreateFact
            // 
            this.tsbFactCreateFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactCreateFact.Image = Properties.Resources.f_add;
            resources.ApplyResources(this.tsbFactCreateFact, "tsbFactCreateFact");
            this.tsbFactCreateFact.Margin = new Padding(32, 1, 0, 2);
            this.tsbFactCreateFact.Name = "tsbFactCreateFact";
            this.tsbFactCreateFact.Click += new EventHandler(this.tsbFactCreateFact_Click);
            // 
            // tsbFactRemoveFact
            // 
            this.tsbFactRemoveFact.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFactRemoveFact.Image = Properties.Resources.f_delete;
            resources.ApplyResources(this.tsbFactRemoveFact, "tsbFactRemoveFact");
            this.tsbFactRemoveFact.Name = "tsbFactRemoveFact";
            this.tsbFactRemoveFact.Click += new EventHandler(this.tsbRemoveCurrentFact_Click);
            // 
            // splFacts
            // 
            this.splFacts.BackColor = Color.CornflowerBlue;
            resources.ApplyResources(this.splFacts, "splFacts");
            this.splFacts.Name = "splFacts";
            this.splFacts.TabStop = false;
            // 
            // pnlLeftPanelProperties
            // 
            this.pnlLeftPanelProperties.Controls.Add(this.tbcLeftPanelProperties);
            this.pnlLeftPanelProperties.Controls.Add(this.tlsLeftPanelProperties);
            resources.ApplyResources(this.pnlLeftPanelProperties, "pnlLeftPanelProperties");
            this.pnlLeftPanelProperties.Name = "pnlLeftPanelProperties";
            // 
            // tbcLeftPanelProperties
            // 
            this.tbcLeftPanelProperties.Controls.Add(this.tbpLeftPanelPropertiesPreferences);
            this.tbcLeftPanelProperties.Controls.Add(this.tbpLeftPanelPropertiesStatistics);
            resources.ApplyResources(this.tbcLeftPanelProperties, "tbcLeftPanelProperties");
            this.tbcLeftPanelProperties.Name = "tbcLeftPanelProperties";
            this.tbcLeftPanelProperties.SelectedIndex = 0;
            this.tbcLeftPanelProperties.SimpleMode = true;
            // 
            // tbpLeftPanelPropertiesPreferences
            // 
            this.tbpLeftPanelPropertiesPreferences.Controls.Add(this.ppyPreferences);
            resources.ApplyResources(this.tbpLeftPanelPropertiesPreferences, "tbpLeftPanelPropertiesPreferences");
            this.tbpLeftPanelPropertiesPreferences.Name = "tbpLeftPanelPropertiesPreferences";
            this.tbpLeftPanelPropertiesPreferences.UseVisualStyleBackColor = true;
            // 
            // ppyPreferences
            // 
            resources.ApplyResources(this.ppyPreferences, "ppyPreferences");
            this.ppyPreferences.Name = "ppyPreferences";
            this.ppyPreferences.ToolbarVisible = false;
            this.ppyPreferences.PropertyValueChanged += new PropertyValueChangedEventHandler(this.ppyPreferences_PropertyValueChanged);
            // 
            // tbpLeftPanelPropertiesStatistics
            // 
            this.tbpLeftPanelPropertiesStatistics.Controls.Add(this.lblLeftPanelPropertiesStatistics);
            resources.ApplyResources(this.tbpLeftPanelPropertiesStatistics, "tbpLeftPanelPropertiesStatistics");
            this.tbpLeftPanelPropertiesStatistics.Name = "tbpLeftPanelPropertiesStatistics";
            this.tbpLeftPanelPropertiesStatistics.UseVisualStyleBackColor = true;
            // 
            // lblLeftPanelPropertiesStatistics
            // 
            resources.ApplyResources(this.lblLeftPanelPropertiesStatistics, "lblLeftPanelPropertiesStatistics");
            this.lblLeftPanelPropertiesStatistics.Name = "lblLeftPanelPropertiesStatistics";
            // 
            // tlsLeftPanelProperties
            // 
            this.tlsLeftPanelProperties.BackColor = Color.White;
            this.tlsLeftPanelProperties.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsLeftPanelProperties.ImageScalingSize = new Size(24, 24);
            this.tlsLeftPanelProperties.Items.AddRange(new ToolStripItem[] {
                this.tsbMainPreferences,
                this.tsbMainStatistics});
            resources.ApplyResources(this.tlsLeftPanelProperties, "tlsLeftPanelProperties");
            this.tlsLeftPanelProperties.Name = "tlsLeftPanelProperties";
            // 
            // tsbMainPreferences
            // 
            this.tsbMainPreferences.Checked = true;
            this.tsbMainPreferences.CheckOnClick = true;
            this.tsbMainPreferences.CheckState = CheckState.Checked;
            this.tsbMainPreferences.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbMainPreferences.Image = Properties.Resources.f_parameters;
            resources.ApplyResources(this.tsbMainPreferences, "tsbMainPreferences");
            this.tsbMainPreferences.Name = "tsbMainPreferences";
            this.tsbMainPreferences.Click += new EventHandler(this.tsbLeftPanel_Click);
            // 
            // tsbMainStatistics
            // 
            this.tsbMainStatistics.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbMainStatistics.Image = Properties.Resources.f_statistics;
            resources.ApplyResources(this.tsbMainStatistics, "tsbMainStatistics");
            this.tsbMainStatistics.Name = "tsbMainStatistics";
            this.tsbMainStatistics.Click += new EventHandler(this.tsbLeftPanel_Click);
            // 
            // tlsLeftPanelRetractable
            // 
            this.tlsLeftPanelRetractable.BackgroundImage = Properties.Resources.f_left_arrow_gray;
            resources.ApplyResources(this.tlsLeftPanelRetractable, "tlsLeftPanelRetractable");
            this.tlsLeftPanelRetractable.Name = "tlsLeftPanelRetractable";
            this.tlsLeftPanelRetractable.TabStop = false;
            this.tlsLeftPanelRetractable.Click += new EventHandler(this.tlsLeftPanelRetractable_Click);
            // 
            // tlsImageEdit
            // 
            this.tlsImageEdit.GripStyle = ToolStripGripStyle.Hidden;
            this.tlsImageEdit.ImageScalingSize = new Size(24, 24);
            resources.ApplyResources(this.tlsImageEdit, "tlsImageEdit");
            this.tlsImageEdit.Name = "tlsImageEdit";
            // 
            // ntiTray
            // 
            resources.ApplyResources(this.ntiTray, "ntiTray");
            this.ntiTray.ContextMenuStrip = this.cmsTray;
            // 
            // cmsTray
            // 
            this.cmsTray.ImageScalingSize = new Size(24, 24);
            this.cmsTray.Items.AddRange(new ToolStripItem[] {
                this.tbxTrayEnter,
                this.tsbTrayQuit});
            this.cmsTray.Name = "cmsTray";
            resources.ApplyResources(this.cmsTray, "cmsTray");
            // 
            // tbxTrayEnter
            // 
            this.tbxTrayEnter.Name = "tbxTrayEnter";
            resources.ApplyResources(this.tbxTrayEnter, "tbxTrayEnter");
            // 
            // tsbTrayQuit
            // 
            this.tsbTrayQuit.Image = Properties.Resources.f_exit;
            this.tsbTrayQuit.Name = "tsbTrayQuit";
            resources.ApplyResources(this.tsbTrayQuit, "tsbTrayQuit");
            // 
            // dataGridViewLinkColumn1
            // 
            this.dataGridViewLinkColumn1.ActiveLinkColor = Color.Black;
            this.dataGridViewLinkColumn1.DataPropertyName = "DestinationFact";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.GrayText;
            dataGridViewCellStyle7.SelectionForeColor = Color.Black;
            this.dataGridViewLinkColumn1.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.dataGridViewLinkColumn1, "dataGridViewLinkColumn1");
            this.dataGridViewLinkColumn1.LinkBehavior = LinkBehavior.HoverUnderline;
            this.dataGridViewLinkColumn1.LinkColor = Color.Black;
            this.dataGridViewLinkColumn1.Name = "dataGridViewLinkColumn1";
            this.dataGridViewLinkColumn1.Resizable = DataGridViewTriState.True;
            this.dataGridViewLinkColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLinkColumn1.TrackVisitedState = false;
            this.dataGridViewLinkColumn1.VisitedLinkColor = Color.Black;
            // 
            // dataGridViewLinkColumn2
            // 
            this.dataGridViewLinkColumn2.ActiveLinkColor = Color.Black;
            this.dataGridViewLinkColumn2.DataPropertyName = "Condition";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewLinkColumn2.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.dataGridViewLinkColumn2, "dataGridViewLinkColumn2");
            this.dataGridViewLinkColumn2.LinkBehavior = LinkBehavior.AlwaysUnderline;
            this.dataGridViewLinkColumn2.LinkColor = Color.Black;
            this.dataGridViewLinkColumn2.Name = "dataGridViewLinkColumn2";
            this.dataGridViewLinkColumn2.ReadOnly = true;
            this.dataGridViewLinkColumn2.Resizable = DataGridViewTriState.True;
            this.dataGridViewLinkColumn2.SortMode = DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLinkColumn2.VisitedLinkColor = Color.Black;
            // 
            // cmsActions
            // 
            this.cmsActions.Name = "cmsActions";
            resources.ApplyResources(this.cmsActions, "cmsActions");
            // 
            // ctlTitleBar
            // 
            this.ctlTitleBar.GripStyle = ToolStripGripStyle.Hidden;
            this.ctlTitleBar.Icon = true;
            this.ctlTitleBar.ImageScalingSize = new Size(24, 24);
            this.ctlTitleBar.Items.AddRange(new ToolStripItem[] {
                this.tsbFileNew,
                this.tsbFileOpen,
                this.tsbFileClose,
                this.tsbFileSave,
                this.tsbPrint,
                this.tsbStartFromBeginning,
                this.tsbRun,
                this.tsbResetFromBeginning,
                this.tsbImportExport,
                this.tsbDonate,
                this.tsbHelp,
                this.tsbToolOptions,
                this.tsbConfidentiality,
                this.tbxSearch,
                this.lblSearch,
                this.tlsViews});
            resources.ApplyResources(this.ctlTitleBar, "ctlTitleBar");
            this.ctlTitleBar.Logo = (Image)resources.GetObject("ctlTitleBar.Logo");
            this.ctlTitleBar.MaximizeButton = true;
            this.ctlTitleBar.MinimizeButton = true;
            this.ctlTitleBar.Name = "ctlTitleBar";
            this.ctlTitleBar.TabStop = true;
            this.ctlTitleBar.TextCentered = true;
            this.ctlTitleBar.Title = "PELSAVIA";
            // 
            // tsbFileNew
            // 
            this.tsbFileNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFileNew.Image = Properties.Resources.f_document_empty;
            resources.ApplyResources(this.tsbFileNew, "tsbFileNew");
            this.tsbFileNew.Name = "tsbFileNew";
            // 
            // tsbFileOpen
            // 
            this.tsbFileOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFileOpen.Image = Properties.Resources.f_open;
            resources.ApplyResources(this.tsbFileOpen, "tsbFileOpen");
            this.tsbFileOpen.Name = "tsbFileOpen";
            // 
            // tsbFileClose
            // 
            this.tsbFileClose.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFileClose.Image = Properties.Resources.f_folder_closed;
            resources.ApplyResources(this.tsbFileClose, "tsbFileClose");
            this.tsbFileClose.Name = "tsbFileClose";
            // 
            // tsbFileSave
            // 
            this.tsbFileSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbFileSave.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsbSaveAs});
            this.tsbFileSave.Image = Properties.Resources.f_save;
            resources.ApplyResources(this.tsbFileSave, "tsbFileSave");
            this.tsbFileSave.Name = "tsbFileSave";
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.Image = Properties.Resources.f_save_as;
            this.tsbSaveAs.Name = "tsbSaveAs";
            resources.ApplyResources(this.tsbSaveAs, "tsbSaveAs");
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbPrint.Image = Properties.Resources.f_printer;
            resources.ApplyResources(this.tsbPrint, "tsbPrint");
            this.tsbPrint.Margin = new Padding(5, 1, 12, 2);
            this.tsbPrint.Name = "tsbPrint";
            // 
            // tsbStartFromBeginning
            // 
            this.tsbStartFromBeginning.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbStartFromBeginning.Image = Properties.Resources.f_media_play;
            resources.ApplyResources(this.tsbStartFromBeginning, "tsbStartFromBeginning");
            this.tsbStartFromBeginning.Name = "tsbStartFromBeginning";
            this.tsbStartFromBeginning.Click += new EventHandler(this.tsbStartFromBeginning_Click);
            // 
            // tsbRun
            // 
            this.tsbRun.CheckOnClick = true;
            this.tsbRun.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbRun.Image = Properties.Resources.f_play;
            resources.ApplyResources(this.tsbRun, "tsbRun");
            this.tsbRun.Name = "tsbRun";
            // 
            // tsbResetFromBeginning
            // 
            this.tsbResetFromBeginning.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbResetFromBeginning.Image = Properties.Resources.f_media_beginning;
            resources.ApplyResources(this.tsbResetFromBeginning, "tsbResetFromBeginning");
            this.tsbResetFromBeginning.Name = "tsbResetFromBeginning";
            this.tsbResetFromBeginning.Click += new EventHandler(this.tsbResetFromBeginning_Click);
            // 
            // tsbImportExport
            // 
            this.tsbImportExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbImportExport.DropDownItems.AddRange(new ToolStripItem[] {
                this.tsiHtmlBuildAndLaunch});
            this.tsbImportExport.Image = Properties.Resources.f_exchange;
            resources.ApplyResources(this.tsbImportExport, "tsbImportExport");
            this.tsbImportExport.Margin = new Padding(12, 1, 0, 2);
            this.tsbImportExport.Name = "tsbImportExport";
            this.tsbImportExport.ButtonClick += new EventHandler(this.tsbImportExport_ButtonClick);
            // 
            // tsiHtmlBuildAndLaunch
            // 
            this.tsiHtmlBuildAndLaunch.AutoToolTip = true;
            this.tsiHtmlBuildAndLaunch.Image = Properties.Resources.f_generate_html_launch;
            this.tsiHtmlBuildAndLaunch.Name = "tsiHtmlBuildAndLaunch";
            resources.ApplyResources(this.tsiHtmlBuildAndLaunch, "tsiHtmlBuildAndLaunch");
            this.tsiHtmlBuildAndLaunch.Click += new EventHandler(this.tsiHtmlBuildAndLaunch_Click);
            // 
            // tsbDonate
            // 
            this.tsbDonate.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbDonate.Image = Properties.Resources.f_donate;
            resources.ApplyResources(this.tsbDonate, "tsbDonate");
            this.tsbDonate.Margin = new Padding(5, 1, 12, 2);
            this.tsbDonate.Name = "tsbDonate";
            // 
            // tsbHelp
            // 
            this.tsbHelp.Alignment = ToolStripItemAlignment.Right;
            this.tsbHelp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbHelp.Image = Properties.Resources.f_about;
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Margin = new Padding(12, 1, 12, 2);
            this.tsbHelp.Name = "tsbHelp";
            // 
            // tsbToolOptions
            // 
            this.tsbToolOptions.Alignment = ToolStripItemAlignment.Right;
            this.tsbToolOptions.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbToolOptions.Image = Properties.Resources.f_settings;
            resources.ApplyResources(this.tsbToolOptions, "tsbToolOptions");
            this.tsbToolOptions.Name = "tsbToolOptions";
            this.tsbToolOptions.Click += new EventHandler(this.tsbToolOptions_Click);
            // 
            // tsbConfidentiality
            // 
            this.tsbConfidentiality.Alignment = ToolStripItemAlignment.Right;
            this.tsbConfidentiality.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.tsbConfidentiality.Image = Properties.Resources.f_confidentiality;
            resources.ApplyResources(this.tsbConfidentiality, "tsbConfidentiality");
            this.tsbConfidentiality.Name = "tsbConfidentiality";
            // 
            // tbxSearch
            // 
            this.tbxSearch.Alignment = ToolStripItemAlignment.Right;
            this.tbxSearch.BorderStyle = BorderStyle.FixedSingle;
            this.tbxSearch.Name = "tbxSearch";
            resources.ApplyResources(this.tbxSearch, "tbxSearch");
            this.tbxSearch.TextChanged += new EventHandler(this.tbxSearch_TextChanged);
            // 
            // lblSearch
            // 
            this.lblSearch.Alignment = ToolStripItemAlignment.Right;
            this.lblSearch.Margin = new Padding(12, 1, 0, 2);
            this.lblSearch.Name = "lblSearch";
            resources.ApplyResources(this.lblSearch, "lblSearch");
            // 
            // tlsViews
            // 
            this.tlsViews.Alignment = ToolStripItemAlignment.Right;
            this.tlsViews.DropDownItems.AddRange(new ToolStripItem[] {
                this.tlsViewGeneral,
                this.tlsViewRedaction,
                this.tlsViewMedia,
                this.tlsViewGraph});
            this.tlsViews.Image = Properties.Resources.f_graph;
            resources.ApplyResources(this.tlsViews, "tlsViews");
            this.tlsViews.Margin = new Padding(12, 1, 0, 2);
            this.tlsViews.Name = "tlsViews";
            // 
            // tlsViewGeneral
            // 
            this.tlsViewGeneral.Image = Properties.Resources.f_window_split_hor;
            this.tlsViewGeneral.Name = "tlsViewGeneral";
            resources.ApplyResources(this.tlsViewGeneral, "tlsViewGeneral");
            this.tlsViewGeneral.Tag = "general";
            // 
            // tlsViewRedaction
            // 
            this.tlsViewRedaction.Image = Properties.Resources.f_pen;
            this.tlsViewRedaction.Name = "tlsViewRedaction";
            resources.ApplyResources(this.tlsViewRedaction, "tlsViewRedaction");
            this.tlsViewRedaction.Tag = "redaction";
            // 
            // tlsViewMedia
            // 
            resources.ApplyResources(this.tlsViewMedia, "tlsViewMedia");
            this.tlsViewMedia.Name = "tlsViewMedia";
            this.tlsViewMedia.Tag = "media";
            // 
            // tlsViewGraph
            // 
            this.tlsViewGraph.Image = Properties.Resources.f_graph;
            this.tlsViewGraph.Name = "tlsViewGraph";
            resources.ApplyResources(this.tlsViewGraph, "tlsViewGraph");
            this.tlsViewGraph.Tag = "graph";
            // 
            // bdsMedias
            // 
            this.bdsMedias.DataSource = typeof(PELSAVIA.Core.Data.Media);
            this.bdsMedias.CurrentChanged += new EventHandler(this.bdsMedias_CurrentChanged);
            // 
            // timAutoAction
            // 
            this.timAutoAction.Enabled = true;
            this.timAutoAction.Interval = 1000;
            this.timAutoAction.Tick += new EventHandler(this.timAutoAction_Tick);
            // 
            // FMMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.ctlTitleBar);
            this.KeyPreview = true;
            this.Name = "FMMain";
            this.WindowState = FormWindowState.Maximized;
            this.KeyDown += new KeyEventHandler(this.FMMain_KeyDown);
            this.cmsContext.ResumeLayout(false);
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlGraphMain.ResumeLayout(false);
            this.pnlGraphMain.PerformLayout();
            this.tlsGraph.ResumeLayout(false);
            this.tlsGraph.PerformLayout();
            this.pnlRightPanel.ResumeLayout(false);
            this.pnlRightPanelFactEdit.ResumeLayout(false);
            this.pnlRightPanelFactEdit.PerformLayout();
            this.pnlFactActions.ResumeLayout(false);
            this.pnlFactActions.PerformLayout();
            ((ISupportInitialize)this.dgvFactActions).EndInit();
            ((ISupportInitialize)this.bdsFactActions).EndInit();
            this.tlsFactActions.ResumeLayout(false);
            this.tlsFactActions.PerformLayout();
            this.pnlFactImage.ResumeLayout(false);
            this.pnlFactImage.PerformLayout();
            ((ISupportInitialize)this.dgvFactMedia).EndInit();
            ((ISupportInitialize)this.bdsFactMedias).EndInit();
            this.tlsFactMedia.ResumeLayout(false);
            this.tlsFactMedia.PerformLayout();
            this.tlsMediaBank.ResumeLayout(false);
            this.tlsMediaBank.PerformLayout();
            this.tlsFact.ResumeLayout(false);
            this.tlsFact.PerformLayout();
            ((ISupportInitialize)this.tlsRightPanelRetractable).EndInit();
            this.pnlLeftPanel.ResumeLayout(false);
            this.pnlLeftPanelClient.ResumeLayout(false);
            this.pnlFacts.ResumeLayout(false);
            this.pnlFacts.PerformLayout();
            ((ISupportInitialize)this.dgvFacts).EndInit();
            ((ISupportInitialize)this.bdsFacts).EndInit();
            this.tlsFactEdition.ResumeLayout(false);
            this.tlsFactEdition.PerformLayout();
            this.pnlLeftPanelProperties.ResumeLayout(false);
            this.pnlLeftPanelProperties.PerformLayout();
            this.tbcLeftPanelProperties.ResumeLayout(false);
            this.tbpLeftPanelPropertiesPreferences.ResumeLayout(false);
            this.tbpLeftPanelPropertiesStatistics.ResumeLayout(false);
            this.tlsLeftPanelProperties.ResumeLayout(false);
            this.tlsLeftPanelProperties.PerformLayout();
            ((ISupportInitialize)this.tlsLeftPanelRetractable).EndInit();
            this.cmsTray.ResumeLayout(false);
            this.cmsTray.PerformLayout();
            this.ctlTitleBar.ResumeLayout(false);
            this.ctlTitleBar.PerformLayout();
            ((ISupportInitialize)this.bdsMedias).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
