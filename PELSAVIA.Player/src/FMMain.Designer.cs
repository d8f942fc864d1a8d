namespace PELSAVIA.Player
{
    partial class FMMain
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip tlsMenu;
        private System.Windows.Forms.ToolStripButton tsbResetFromBeginning;
        private System.Windows.Forms.StatusStrip stsStatus;
        private System.Windows.Forms.ToolStripProgressBar tsbProgress;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripButton tsbFileSaveSavegame;
        private System.Windows.Forms.BindingSource bdsFactMedias;
        private Gnerx.Tools.Control.WinForm.CtlBindableRichTextBox rtbFactDescription;
        private System.Windows.Forms.LinkLabel llbFactActions;
        private System.Windows.Forms.Panel pnlFactReader;
        private System.Windows.Forms.Splitter splFactActions;
        private System.Windows.Forms.Panel pnlFactImage;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Splitter splFactMain;
        private System.Windows.Forms.ToolStripButton tsbFileLoadSavegame;
        private System.Windows.Forms.ToolStripButton tsbFullScreen;
        private System.Windows.Forms.ToolStripButton tsbGamePreferences;
        private Gnerx.Tools.Control.WinForm.CtrlTitleBar ctlTitleBar;
        private System.Windows.Forms.ToolStripSplitButton tsbFileOpen;
        private System.Windows.Forms.ToolStripButton tsbFileClose;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.ToolStripButton tsbToolOptions;
        private System.Windows.Forms.ToolStripButton tsbConfidentiality;
        private System.Windows.Forms.ContextMenuStrip cmsActions;
        private System.Windows.Forms.Timer timAutoAction;
        private System.Windows.Forms.ToolStripButton tsbDonate;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMain));
            this.tlsMenu = new System.Windows.Forms.ToolStrip();
            this.tsbFileLoadSavegame = new System.Windows.Forms.ToolStripButton();
            this.tsbFileSaveSavegame = new System.Windows.Forms.ToolStripButton();
            this.tsbResetFromBeginning = new System.Windows.Forms.ToolStripButton();
            this.tsbFullScreen = new System.Windows.Forms.ToolStripButton();
            this.tsbGamePreferences = new System.Windows.Forms.ToolStripButton();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tsbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.llbFactActions = new System.Windows.Forms.LinkLabel();
            this.pnlFactReader = new System.Windows.Forms.Panel();
            this.rtbFactDescription = new Gnerx.Tools.Control.WinForm.CtlBindableRichTextBox();
            this.splFactActions = new System.Windows.Forms.Splitter();
            this.pnlFactImage = new System.Windows.Forms.Panel();
            this.cmsActions = new System.Windows.Forms.ContextMenuStrip();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splFactMain = new System.Windows.Forms.Splitter();
            this.bdsFactMedias = new System.Windows.Forms.BindingSource();
            this.ctlTitleBar = new Gnerx.Tools.Control.WinForm.CtrlTitleBar();
            this.tsbFileOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.tsbFileClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbToolOptions = new System.Windows.Forms.ToolStripButton();
            this.tsbConfidentiality = new System.Windows.Forms.ToolStripButton();
            this.timAutoAction = new System.Windows.Forms.Timer(this.components);
            this.tsbDonate = new System.Windows.Forms.ToolStripButton();
            this.tlsMenu.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.pnlFactReader.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bdsFactMedias)).BeginInit();
            this.ctlTitleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlsMenu
            // 
            this.tlsMenu.BackColor = System.Drawing.Color.White;
            this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFileLoadSavegame,
            this.tsbFileSaveSavegame,
            this.tsbResetFromBeginning,
            this.tsbFullScreen,
            this.tsbGamePreferences});
            resources.ApplyResources(this.tlsMenu, "tlsMenu");
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.TabStop = true;
            // 
            // tsbFileLoadSavegame
            // 
            this.tsbFileLoadSavegame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileLoadSavegame.Image = global::PELSAVIA.Player.Properties.Resources.f_open1;
            resources.ApplyResources(this.tsbFileLoadSavegame, "tsbFileLoadSavegame");
            this.tsbFileLoadSavegame.Name = "tsbFileLoadSavegame";
            // 
            // tsbFileSaveSavegame
            // 
            this.tsbFileSaveSavegame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileSaveSavegame.Image = global::PELSAVIA.Player.Properties.Resources.f_floppy_disk;
            resources.ApplyResources(this.tsbFileSaveSavegame, "tsbFileSaveSavegame");
            this.tsbFileSaveSavegame.Name = "tsbFileSaveSavegame";
            // 
            // tsbResetFromBeginning
            // 
            this.tsbResetFromBeginning.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResetFromBeginning.Image = global::PELSAVIA.Player.Properties.Resources.f_media_beginning;
            resources.ApplyResources(this.tsbResetFromBeginning, "tsbResetFromBeginning");
            this.tsbResetFromBeginning.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.tsbResetFromBeginning.Name = "tsbResetFromBeginning";
            this.tsbResetFromBeginning.Click += new System.EventHandler(this.tsbResetFromBeginning_Click);
            // 
            // tsbFullScreen
            // 
            this.tsbFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFullScreen.Image = global::PELSAVIA.Player.Properties.Resources.f_fullscreen;
            resources.ApplyResources(this.tsbFullScreen, "tsbFullScreen");
            this.tsbFullScreen.Name = "tsbFullScreen";
            // 
            // tsbGamePreferences
            // 
            this.tsbGamePreferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGamePreferences.Image = global::PELSAVIA.Player.Properties.Resources.f_parameters;
            resources.ApplyResources(this.tsbGamePreferences, "tsbGamePreferences");
            this.tsbGamePreferences.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.tsbGamePreferences.Name = "tsbGamePreferences";
            this.tsbGamePreferences.Click += new System.EventHandler(this.tsbGamePreferences_Click);
            // 
            // stsStatus
            // 
            this.stsStatus.BackColor = System.Drawing.Color.White;
            this.stsStatus.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbProgress,
            this.lblStatus});
            resources.ApplyResources(this.stsStatus, "stsStatus");
            this.stsStatus.Name = "stsStatus";
            // 
            // tsbProgress
            // 
            this.tsbProgress.Name = "tsbProgress";
            resources.ApplyResources(this.tsbProgress, "tsbProgress");
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Spring = true;
            // 
            // llbFactActions
            // 
            this.llbFactActions.ActiveLinkColor = System.Drawing.Color.SteelBlue;
            resources.ApplyResources(this.llbFactActions, "llbFactActions");
            this.llbFactActions.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbFactActions.LinkColor = System.Drawing.Color.SteelBlue;
            this.llbFactActions.Name = "llbFactActions";
            this.llbFactActions.TabStop = true;
            this.llbFactActions.VisitedLinkColor = System.Drawing.Color.SlateGray;
            this.llbFactActions.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbActions_LinkClicked);
            // 
            // pnlFactReader
            // 
            this.pnlFactReader.Controls.Add(this.rtbFactDescription);
            this.pnlFactReader.Controls.Add(this.splFactActions);
            this.pnlFactReader.Controls.Add(this.llbFactActions);
            resources.ApplyResources(this.pnlFactReader, "pnlFactReader");
            this.pnlFactReader.Name = "pnlFactReader";
            // 
            // rtbFactDescription
            // 
            this.rtbFactDescription.BackColor = System.Drawing.Color.White;
            this.rtbFactDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbFactDescription.CaretVisible = false;
            this.rtbFactDescription.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbFactDescription.DisplayHtml = false;
            resources.ApplyResources(this.rtbFactDescription, "rtbFactDescription");
            this.rtbFactDescription.Name = "rtbFactDescription";
            this.rtbFactDescription.ReadOnly = true;
            this.rtbFactDescription.Selectable = false;
            this.rtbFactDescription.SelectionAlignment = Gnerx.Tools.Text.GTextAlign.Center;
            this.rtbFactDescription.UserMouse = true;
            // 
            // splFactActions
            // 
            this.splFactActions.BackColor = System.Drawing.Color.CornflowerBlue;
            resources.ApplyResources(this.splFactActions, "splFactActions");
            this.splFactActions.Name = "splFactActions";
            this.splFactActions.TabStop = false;
            // 
            // pnlFactImage
            // 
            resources.ApplyResources(this.pnlFactImage, "pnlFactImage");
            this.pnlFactImage.Name = "pnlFactImage";
            // 
            // cmsActions
            // 
            this.cmsActions.Name = "cmsActions";
            resources.ApplyResources(this.cmsActions, "cmsActions");
            this.cmsActions.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsActions_ItemClicked);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlFactImage);
            this.pnlMain.Controls.Add(this.splFactMain);
            this.pnlMain.Controls.Add(this.pnlFactReader);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // splFactMain
            // 
            this.splFactMain.BackColor = System.Drawing.Color.CornflowerBlue;
            resources.ApplyResources(this.splFactMain, "splFactMain");
            this.splFactMain.Name = "splFactMain";
            this.splFactMain.TabStop = false;
            // 
            // bdsFactMedias
            // 
            this.bdsFactMedias.DataSource = typeof(PELSAVIA.Core.Data.Fact_Media);
            // 
            // ctlTitleBar
            // 
            this.ctlTitleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ctlTitleBar.Icon = true;
            this.ctlTitleBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFileOpen,
            this.tsbFileClose,
            this.tsbHelp,
            this.tsbToolOptions,
            this.tsbConfidentiality,
            this.tsbDonate});
            resources.ApplyResources(this.ctlTitleBar, "ctlTitleBar");
            this.ctlTitleBar.Logo = ((System.Drawing.Image)(resources.GetObject("ctlTitleBar.Logo")));
            this.ctlTitleBar.MaximizeButton = true;
            this.ctlTitleBar.MinimizeButton = true;
            this.ctlTitleBar.Name = "ctlTitleBar";
            this.ctlTitleBar.TabStop = true;
            this.ctlTitleBar.TextCentered = true;
            this.ctlTitleBar.Title = "PELSAVIA Player";
            // 
            // tsbFileOpen
            // 
            this.tsbFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileOpen.Image = global::PELSAVIA.Player.Properties.Resources.f_open;
            resources.ApplyResources(this.tsbFileOpen, "tsbFileOpen");
            this.tsbFileOpen.Name = "tsbFileOpen";
            // 
            // tsbFileClose
            // 
            this.tsbFileClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileClose.Image = global::PELSAVIA.Player.Properties.Resources.f_folder_closed;
            resources.ApplyResources(this.tsbFileClose, "tsbFileClose");
            this.tsbFileClose.Margin = new System.Windows.Forms.Padding(0, 1, 12, 2);
            this.tsbFileClose.Name = "tsbFileClose";
            // 
            // tsbHelp
            // 
            this.tsbHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbHelp.Image = global::PELSAVIA.Player.Properties.Resources.f_about;
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Margin = new System.Windows.Forms.Padding(12, 1, 12, 2);
            this.tsbHelp.Name = "tsbHelp";
            // 
            // tsbToolOptions
            // 
            this.tsbToolOptions.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbToolOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbToolOptions.Image = global::PELSAVIA.Player.Properties.Resources.f_settings;
            resources.ApplyResources(this.tsbToolOptions, "tsbToolOptions");
            this.tsbToolOptions.Name = "tsbToolOptions";
            this.tsbToolOptions.Click += new System.EventHandler(this.tsbToolOptions_Click);
            // 
            // tsbConfidentiality
            // 
            this.tsbConfidentiality.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbConfidentiality.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbConfidentiality.Image = global::PELSAVIA.Player.Properties.Resources.f_confidentiality;
            resources.ApplyResources(this.tsbConfidentiality, "tsbConfidentiality");
            this.tsbConfidentiality.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.tsbConfidentiality.Name = "tsbConfidentiality";
            // 
            // timAutoAction
            // 
            this.timAutoAction.Enabled = true;
            this.timAutoAction.Interval = 1000;
            this.timAutoAction.Tick += new System.EventHandler(this.timAutoAction_Tick);
            // 
            // tsbDonate
            // 
            this.tsbDonate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDonate.Image = global::PELSAVIA.Player.Properties.Resources.f_donate;
            resources.ApplyResources(this.tsbDonate, "tsbDonate");
            this.tsbDonate.Margin = new System.Windows.Forms.Padding(5, 1, 12, 2);
            this.tsbDonate.Name = "tsbDonate";
            // 
            // FMMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.tlsMenu);
            this.Controls.Add(this.ctlTitleBar);
            this.KeyPreview = true;
            this.Name = "FMMain";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.pnlFactReader.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bdsFactMedias)).EndInit();
            this.ctlTitleBar.ResumeLayout(false);
            this.ctlTitleBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
