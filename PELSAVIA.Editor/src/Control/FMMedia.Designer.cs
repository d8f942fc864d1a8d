using System;
using System.Windows.Forms;

namespace PELSAVIA.Editor.Control
{
    partial class FMMedia
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMedia));
            this.imlMedias = new System.Windows.Forms.ImageList(this.components);
            this.tlsMediaBank = new System.Windows.Forms.ToolStrip();
            this.tsmMediaAdd = new System.Windows.Forms.ToolStripButton();
            this.tsmMediaRemove = new System.Windows.Forms.ToolStripButton();
            this.tsmMediaEdit = new System.Windows.Forms.ToolStripButton();
            this.tsmMediaImport = new System.Windows.Forms.ToolStripButton();
            this.tsmMediaExport = new System.Windows.Forms.ToolStripButton();
            this.tlpStatus = new System.Windows.Forms.TableLayoutPanel();
            this.tsbProgress = new System.Windows.Forms.ProgressBar();
            this.btnClose = new Gnerx.Tools.Control.WinForm.CtlButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSelect = new Gnerx.Tools.Control.WinForm.CtlButton();
            this.lsvMedias = new System.Windows.Forms.ListView();
            this.splImages = new System.Windows.Forms.Splitter();
            this.pbxImage = new System.Windows.Forms.PictureBox();
            this.bdsMedias = new System.Windows.Forms.BindingSource(this.components);
            this.ctlTitleBar = new Gnerx.Tools.Control.WinForm.CtrlTitleBar();
            this.tlsMediaBank.SuspendLayout();
            this.tlpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsMedias)).BeginInit();
            this.SuspendLayout();
            // 
            // imlMedias
            // 
            this.imlMedias.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imlMedias, "imlMedias");
            this.imlMedias.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tlsMediaBank
            // 
            resources.ApplyResources(this.tlsMediaBank, "tlsMediaBank");
            this.tlsMediaBank.BackColor = System.Drawing.Color.White;
            this.tlsMediaBank.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMediaBank.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
            this.tsmMediaAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmMediaAdd, "tsmMediaAdd");
            this.tsmMediaAdd.Image = global::PELSAVIA.Editor.Properties.Resources.f_add;
            this.tsmMediaAdd.Name = "tsmMediaAdd";
            this.tsmMediaAdd.Click += new System.EventHandler(this.tsmMediaAdd_Click);
            // 
            // tsmMediaRemove
            // 
            this.tsmMediaRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmMediaRemove, "tsmMediaRemove");
            this.tsmMediaRemove.Image = global::PELSAVIA.Editor.Properties.Resources.f_delete;
            this.tsmMediaRemove.Name = "tsmMediaRemove";
            this.tsmMediaRemove.Click += new System.EventHandler(this.tsmMediaRemove_Click);
            // 
            // tsmMediaEdit
            // 
            this.tsmMediaEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmMediaEdit, "tsmMediaEdit");
            this.tsmMediaEdit.Image = global::PELSAVIA.Editor.Properties.Resources.f_edit;
            this.tsmMediaEdit.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.tsmMediaEdit.Name = "tsmMediaEdit";
            this.tsmMediaEdit.Click += new System.EventHandler(this.tsmMediaEdit_Click);
            // 
            // tsmMediaImport
            // 
            this.tsmMediaImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmMediaImport, "tsmMediaImport");
            this.tsmMediaImport.Image = global::PELSAVIA.Editor.Properties.Resources.f_import;
            this.tsmMediaImport.Margin = new System.Windows.Forms.Padding(12, 1, 0, 2);
            this.tsmMediaImport.Name = "tsmMediaImport";
            this.tsmMediaImport.Click += new System.EventHandler(this.tsmMediaImport_Click);
            // 
            // tsmMediaExport
            // 
            this.tsmMediaExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsmMediaExport, "tsmMediaExport");
            this.tsmMediaExport.Image = global::PELSAVIA.Editor.Properties.Resources.f_export;
            this.tsmMediaExport.Name = "tsmMediaExport";
            this.tsmMediaExport.Click += new System.EventHandler(this.tsmMediaExport_Click);
            // 
            // tlpStatus
            // 
            resources.ApplyResources(this.tlpStatus, "tlpStatus");
            this.tlpStatus.Controls.Add(this.tsbProgress, 0, 0);
            this.tlpStatus.Controls.Add(this.btnClose, 3, 0);
            this.tlpStatus.Controls.Add(this.lblStatus, 1, 0);
            this.tlpStatus.Controls.Add(this.btnSelect, 2, 0);
            this.tlpStatus.Name = "tlpStatus";
            // 
            // tsbProgress
            // 
            resources.ApplyResources(this.tsbProgress, "tsbProgress");
            this.tsbProgress.Name = "tsbProgress";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(181)))), ((int)(((byte)(236)))));
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.btnClose.Image = global::PELSAVIA.Editor.Properties.Resources.f_close;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Name = "lblStatus";
            // 
            // btnSelect
            // 
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(181)))), ((int)(((byte)(236)))));
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            this.btnSelect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.btnSelect.Image = global::PELSAVIA.Editor.Properties.Resources.f_check;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = false;
            // 
            // lsvMedias
            // 
            resources.ApplyResources(this.lsvMedias, "lsvMedias");
            this.lsvMedias.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lsvMedias.CheckBoxes = true;
            this.lsvMedias.LabelEdit = true;
            this.lsvMedias.LargeImageList = this.imlMedias;
            this.lsvMedias.Name = "lsvMedias";
            this.lsvMedias.ShowGroups = false;
            this.lsvMedias.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lsvMedias.TileSize = new System.Drawing.Size(64, 64);
            this.lsvMedias.UseCompatibleStateImageBehavior = false;
            this.lsvMedias.VirtualListSize = 100000000;
            this.lsvMedias.VirtualMode = true;
            this.lsvMedias.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lsvMedias_AfterLabelEdit);
            this.lsvMedias.CacheVirtualItems += new System.Windows.Forms.CacheVirtualItemsEventHandler(this.lsvMedias_CacheVirtualItems);
            this.lsvMedias.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lsvMedias_RetrieveVirtualItem);
            this.lsvMedias.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.lsvMedias_SearchForVirtualItem);
            this.lsvMedias.SelectedIndexChanged += new System.EventHandler(this.lsvMedias_SelectedIndexChanged);
            this.lsvMedias.DoubleClick += new System.EventHandler(this.lsvMedias_DoubleClick);
            this.lsvMedias.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lsvMedias_PreviewKeyDown);
            // 
            // splImages
            // 
            this.splImages.BackColor = System.Drawing.Color.CornflowerBlue;
            resources.ApplyResources(this.splImages, "splImages");
            this.splImages.Name = "splImages";
            this.splImages.TabStop = false;
            // 
            // pbxImage
            // 
            resources.ApplyResources(this.pbxImage, "pbxImage");
            this.pbxImage.Name = "pbxImage";
            this.pbxImage.TabStop = false;
            this.pbxImage.Click += new System.EventHandler(this.pbxImage_Click);
            // 
            // bdsMedias
            // 
            this.bdsMedias.DataSource = typeof(PELSAVIA.Core.Data.Media);
            // 
            // ctlTitleBar
            // 
            this.ctlTitleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ctlTitleBar.Icon = false;
            resources.ApplyResources(this.ctlTitleBar, "ctlTitleBar");
            this.ctlTitleBar.Logo = ((System.Drawing.Image)(resources.GetObject("ctlTitleBar.Logo")));
            this.ctlTitleBar.MaximizeButton = true;
            this.ctlTitleBar.MinimizeButton = true;
            this.ctlTitleBar.Name = "ctlTitleBar";
            this.ctlTitleBar.TextCentered = true;
            this.ctlTitleBar.Title = "Media";
            // 
            // FMMedia
            // 
            this.AcceptButton = this.btnSelect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.lsvMedias);
            this.Controls.Add(this.splImages);
            this.Controls.Add(this.pbxImage);
            this.Controls.Add(this.tlpStatus);
            this.Controls.Add(this.tlsMediaBank);
            this.Controls.Add(this.ctlTitleBar);
            this.Name = "FMMedia";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMMedia_FormClosing);
            this.Load += new System.EventHandler(this.FMMedia_Load);
            this.Shown += new System.EventHandler(this.FMMedia_Shown);
            this.tlsMediaBank.ResumeLayout(false);
            this.tlsMediaBank.PerformLayout();
            this.tlpStatus.ResumeLayout(false);
            this.tlpStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsMedias)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource bdsMedias;
        private System.Windows.Forms.ImageList imlMedias;
        private System.Windows.Forms.ToolStrip tlsMediaBank;
        private System.Windows.Forms.ToolStripButton tsmMediaAdd;
        private System.Windows.Forms.ToolStripButton tsmMediaRemove;
        private System.Windows.Forms.ToolStripButton tsmMediaEdit;
        private System.Windows.Forms.ToolStripButton tsmMediaImport;
        private System.Windows.Forms.ToolStripButton tsmMediaExport;
        private System.Windows.Forms.TableLayoutPanel tlpStatus;
        private System.Windows.Forms.ProgressBar tsbProgress;
        private Gnerx.Tools.Control.WinForm.CtlButton btnClose;
        private System.Windows.Forms.Label lblStatus;
        private Gnerx.Tools.Control.WinForm.CtlButton btnSelect;
        private System.Windows.Forms.ListView lsvMedias;
        private System.Windows.Forms.Splitter splImages;
        private System.Windows.Forms.PictureBox pbxImage;
        private Gnerx.Tools.Control.WinForm.CtrlTitleBar ctlTitleBar;
    }
}
