/*
 * Shows a dialog where the user picks one Fact, or an explicit "no fact" entry, from a grid that a
 * search box filters as the user types. Assigning Facts wraps a copy of the array in a
 * FilterBindingList. That list keeps a full master copy and refills the visible list on each
 * filter, so typing never loses entries. A null entry at index 0 stands for the absence of a fact,
 * and both cell formatting and the search give it a display text. Set Facts before the search box
 * is used or Facts is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gnerx.Tools.Control.WinForm;
using PELSAVIA.Core.Data;
using PELSAVIA.Core.Properties;

namespace PELSAVIA.Editor
{
    /// <summary>
    /// Boite de dialogue de sélection de Fait.
    /// </summary>
    public class FMFactsList : FMNoTitleForm
    {
        #region Constructeur

        /// <summary>
        /// Initialise une nouvelle instance de <see cref="FMFactsList"/>.
        /// </summary>
        public FMFactsList()
        {
            // InitializeComponent must run first, because it creates ctlTitleBar and the controls
            // the theme is applied to.
            InitializeComponent();

            // Appliquer le Theme
            SetTitleBar(ctlTitleBar);
            GThemeApparence.ApplyTo(this);
        }
        #endregion Constructeur

        #region Methodes privées
        private void dgvFacts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The parent column is bound to the ParentFact object, so its Label is shown in place
            // of the object's default text, and a missing parent shows as empty.
            if (e.ColumnIndex == dgcFactParent.Index)
            {
                Fact fact = dgvFacts[e.ColumnIndex, e.RowIndex].Value as Fact;
                e.Value = fact == null ? string.Empty : fact.Label;
                e.FormattingApplied = true;
            }
            else if (e.ColumnIndex == dgcFactLabel.Index && dgvFacts.Rows[e.RowIndex].DataBoundItem == null)
            {
                // Only the inserted null row has no bound item, so it shows the resource "no fact"
                // text in the label column.
                e.Value = PELSAVIA.Core.Properties.Resources.DefaultTextNoFactLabel;
                e.FormattingApplied = true;
            }
        }
        #endregion Methodes privées

        #region Accesseurs
        public Fact[] Facts
        {
            // Enumerates the visible list, so after a search it returns only the matching facts,
            // plus the null entry if it matches.
            get { return (bdsFacts.DataSource as FilterBindingList<Fact>).ToArray(); }
            set
            {
                // Copying into a new List leaves the caller's array untouched when filtering
                // clears the wrapped list. The following Insert(0, null) goes through the
                // InsertItem override, so null also lands in the master list and survives later
                // filters.
                bdsFacts.DataSource = new FilterBindingList<Fact>(new List<Fact>(value));
                // Ajouter un Fait représentant l'absence de Fait.
                (bdsFacts.DataSource as FilterBindingList<Fact>).Insert(0, null);
            }
        }

        public Fact SelectedFact
        {
            get
            {
                // Returns null both when no row is selected and when the "no fact" row is
                // selected.
                return dgvFacts.SelectedRows.Count > 0 ? dgvFacts.SelectedRows[0].DataBoundItem as Fact : null;
            }
            set
            {
                // Searches the visible list only, so a fact that is hidden by the filter or absent
                // leaves the position unchanged. Null selects the "no fact" row while it is
                // visible.
                int index = bdsFacts.List.IndexOf(value);
                if (index >= 0) bdsFacts.Position = index;
            }
        }
        #endregion Accesseurs

        #region Gestionnaires d'évènements
        private void tbxSearchLabel_TextChanged(object sender, EventArgs e)
        {
            // Filtrer avec le Libellé saisi
            (bdsFacts.DataSource as FilterBindingList<Fact>).Filter(
                delegate (Fact p)
                {
                    // The match is a case-insensitive substring test, so an empty search text
                    // matches every item. The null entry is tested against its displayed text.
                    return (p == null ? PELSAVIA.Core.Properties.Resources.DefaultTextNoFactLabel : p.Label).ToLowerInvariant().Contains(tbxSearchLabel.Text.ToLowerInvariant());
                });
        }
        #endregion Gestionnaires d'évènements

        #region Code généré pour le Concepteur (Designer)
        private System.ComponentModel.IContainer components;
        private Gnerx.Tools.Control.WinForm.CtlDataGridView dgvFacts;
        private System.Windows.Forms.BindingSource bdsFacts;
        private System.Windows.Forms.ToolStrip tlsMenu;
        private System.Windows.Forms.ToolStripTextBox tbxSearchLabel;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.FlowLayoutPanel flpStatus;
        private Gnerx.Tools.Control.WinForm.CtlButton btnCancel;
        private Gnerx.Tools.Control.WinForm.CtlButton btnOk;
        private Gnerx.Tools.Control.WinForm.CtrlTitleBar ctlTitleBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcFactLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgcFactParent;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isContainerDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn commentDataGridViewTextBoxColumn;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMFactsList));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvFacts = new Gnerx.Tools.Control.WinForm.CtlDataGridView();
            this.dgcFactLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgcFactParent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.isContainerDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.commentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bdsFacts = new System.Windows.Forms.BindingSource(this.components);
            this.tlsMenu = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tbxSearchLabel = new System.Windows.Forms.ToolStripTextBox();
            this.flpStatus = new System.Windows.Forms.FlowLayoutPanel();
            this.btnCancel = new Gnerx.Tools.Control.WinForm.CtlButton();
            this.btnOk = new Gnerx.Tools.Control.WinForm.CtlButton();
            this.ctlTitleBar = new Gnerx.Tools.Control.WinForm.CtrlTitleBar();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFacts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsFacts)).BeginInit();
            this.tlsMenu.SuspendLayout();
            this.flpStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvFacts
            // 
            resources.ApplyResources(this.dgvFacts, "dgvFacts");
            this.dgvFacts.AllowUserToAddRows = false;
            this.dgvFacts.AllowUserToDeleteRows = false;
            this.dgvFacts.AllowUserToResizeRows = false;
            this.dgvFacts.AutoGenerateColumns = false;
            this.dgvFacts.BackgroundColor = System.Drawing.Color.White;
            this.dgvFacts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvFacts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvFacts.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvFacts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvFacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFacts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgcFactLabel,
            this.dgcFactParent,
            this.isContainerDataGridViewCheckBoxColumn,
            this.commentDataGridViewTextBoxColumn});
            this.dgvFacts.DataSource = this.bdsFacts;
            this.dgvFacts.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvFacts.EnableHeadersVisualStyles = false;
            this.dgvFacts.MultiSelect = false;
            this.dgvFacts.Name = "dgvFacts";
            this.dgvFacts.ReadOnly = true;
            this.dgvFacts.RowHeadersVisible = false;
            this.dgvFacts.RowTemplate.Height = 20;
            this.dgvFacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFacts.StandardTab = true;
            this.dgvFacts.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvFacts_CellFormatting);
            // 
            // dgcFactLabel
            // 
            this.dgcFactLabel.DataPropertyName = "Label";
            resources.ApplyResources(this.dgcFactLabel, "dgcFactLabel");
            this.dgcFactLabel.Name = "dgcFactLabel";
            this.dgcFactLabel.ReadOnly = true;
            // 
            // dgcFactParent
            // 
            this.dgcFactParent.DataPropertyName = "ParentFact";
            resources.ApplyResources(this.dgcFactParent, "dgcFactParent");
            this.dgcFactParent.Name = "dgcFactParent";
            this.dgcFactParent.ReadOnly = true;
            // 
            // isContainerDataGridViewCheckBoxColumn
            // 
            this.isContainerDataGridViewCheckBoxColumn.DataPropertyName = "IsContainer";
            resources.ApplyResources(this.isContainerDataGridViewCheckBoxColumn, "isContainerDataGridViewCheckBoxColumn");
            this.isContainerDataGridViewCheckBoxColumn.Name = "isContainerDataGridViewCheckBoxColumn";
            this.isContainerDataGridViewCheckBoxColumn.ReadOnly = true;
            this.isContainerDataGridViewCheckBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // commentDataGridViewTextBoxColumn
            // 
            this.commentDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.commentDataGridViewTextBoxColumn.DataPropertyName = "Comment";
            resources.ApplyResources(this.commentDataGridViewTextBoxColumn, "commentDataGridViewTextBoxColumn");
            this.commentDataGridViewTextBoxColumn.Name = "commentDataGridViewTextBoxColumn";
            this.commentDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // bdsFacts
            // 
            this.bdsFacts.DataSource = typeof(PELSAVIA.Core.Data.Fact);
            // 
            // tlsMenu
            // 
            resources.ApplyResources(this.tlsMenu, "tlsMenu");
            this.tlsMenu.BackColor = System.Drawing.Color.White;
            this.tlsMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tlsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tbxSearchLabel});
            this.tlsMenu.Name = "tlsMenu";
            this.tlsMenu.TabStop = true;
            // 
            // toolStripLabel1
            // 
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // tbxSearchLabel
            // 
            resources.ApplyResources(this.tbxSearchLabel, "tbxSearchLabel");
            this.tbxSearchLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxSearchLabel.Name = "tbxSearchLabel";
            this.tbxSearchLabel.TextChanged += new System.EventHandler(this.tbxSearchLabel_TextChanged);
            // 
            // flpStatus
            // 
            resources.ApplyResources(this.flpStatus, "flpStatus");
            this.flpStatus.Controls.Add(this.btnCancel);
            this.flpStatus.Controls.Add(this.btnOk);
            this.flpStatus.Name = "flpStatus";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(181)))), ((int)(((byte)(236)))));
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.btnCancel.Image = global::PELSAVIA.Editor.Properties.Resources.f_close;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(181)))), ((int)(((byte)(236)))));
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightBlue;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.btnOk.Image = global::PELSAVIA.Editor.Properties.Resources.f_check;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // ctlTitleBar
            // 
            resources.ApplyResources(this.ctlTitleBar, "ctlTitleBar");
            this.ctlTitleBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ctlTitleBar.Icon = false;
            this.ctlTitleBar.Logo = ((System.Drawing.Image)(resources.GetObject("ctlTitleBar.Logo")));
            this.ctlTitleBar.MaximizeButton = true;
            this.ctlTitleBar.MinimizeButton = true;
            this.ctlTitleBar.Name = "ctlTitleBar";
            this.ctlTitleBar.TextCentered = true;
            this.ctlTitleBar.Title = "Sélectionner un Fait";
            // 
            // FMFactsList
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.dgvFacts);
            this.Controls.Add(this.flpStatus);
            this.Controls.Add(this.tlsMenu);
            this.Controls.Add(this.ctlTitleBar);
            this.Name = "FMFactsList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dgvFacts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bdsFacts)).EndInit();
            this.tlsMenu.ResumeLayout(false);
            this.tlsMenu.PerformLayout();
            this.flpStatus.ResumeLayout(false);
            this.flpStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Code généré pour le Concepteur (Designer)

    }
    /// <summary>Filtre une liste pour modification dans un DataGridView.
    /// </summary>
    internal class FilterBindingList<T> : BindingList<T>
    {
        // The master list
        private List<T> m_items = new List<T>();
        // The filter predicate
        private Predicate<T> m_predicate;
        /// <summary>
        /// base(list) uses list itself as the visible Items, while m_items keeps a separate full
        /// copy that filtering reads from.
        /// </summary>
        public FilterBindingList(IList<T> list) : base(list)
        {
            m_items = new List<T>(list);
        }
        public void Filter(Predicate<T> predicate)
        {
            m_predicate = predicate;
            Filter();
        }
        /// <summary>
        /// Clears and refills Items directly, bypassing the ClearItems and InsertItem overrides, so
        /// the master list is never altered. The Reset notice makes bound controls reload
        /// everything.
        /// </summary>
        private void Filter()
        {
            // Clean list
            Items.Clear();
            // Fill with filtered items
            foreach(T item in m_items)
            {
                if(m_predicate == null || m_predicate(item))
                {
                    Items.Add(item);
                }
            }
            // Notify view
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void InsertItem(int index, T item)
        {
            // The index is applied unchanged to the master list; for example, inserting at 0 puts
            // the item first in both lists.
            m_items.Insert(index, item);
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            // Removes the first master item equal to the visible one, so with duplicates the
            // earliest copy goes.
            m_items.Remove(Items[index]);
            base.RemoveItem(index);
        }
        protected override void ClearItems()
        {
            // Clears both lists, so a later filter has nothing left to restore.
            m_items.Clear();
            base.ClearItems();
        }
        protected override void SetItem(int index, T item)
        {
            // Overwrites the master slot of the first item equal to the visible item being
            // replaced.
            m_items[m_items.IndexOf(Items[index])] = item;
            base.SetItem(index, item);
        }
    }
}
