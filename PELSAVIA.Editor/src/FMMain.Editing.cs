/*
 * Handles the main form's editing commands for facts, actions and media, the tool and game option
 * dialogs, and the grid events that keep the engine's current selection in step with the controls.
 * Most handlers follow one sequence: flush the description box to the engine, call a single Engine
 * operation, then rebuild or refresh the lists and redraw the graph. The engine holds the current
 * fact, action, media and fact media, and the binding sources' CurrentChanged handlers push each
 * grid selection into it. Around programmatic updates, event handlers are detached and then
 * reattached, so filling a control does not call back into the engine. The option dialogs copy
 * settings into an editor object, show it, and write values back only when the dialog is
 * confirmed.
 */
using System;using System.Collections.Generic;using System.ComponentModel;using System.Diagnostics;using System.Drawing;using System.Globalization;using System.IO;using System.Text;using System.Windows.Forms;using Gnerx.AppFramework;using Gnerx.AppFramework.WinForm;using Gnerx.Languages.XmlHelpers;using Gnerx.Tools.Collection.Graph;using Gnerx.Tools.Control.WinForm;using Gnerx.Tools.Files;using Gnerx.Languages;using Gnerx.Tools.Presentation;using Gnerx.Tools.Presentation.Display;using Gnerx.Tools.Presentation.Display.Abstract;using Gnerx.Tools.StateUtility;using Gnerx.Tools.WinForm;using PELSAVIA.Core;using PELSAVIA.Core.Data;using PELSAVIA.Core.Presentation;using PELSAVIA.Editor.Control;using PELSAVIA.Editor.Properties;using PELSAVIA.Editor.Resources;using PELSAVIA.Editor.Viewer;using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Editor{/// <summary>
/// Classe principale de l’application
/// </summary>
public partial class FMMain : FMNoTitleForm
{
    // Graphique

    /// <summary>
    /// Cet évenement est déclenché lorsque clique sur le bouton de suppression d’un fait courant
    /// </summary>
    void tsbRemoveCurrentFact_Click(object sender, EventArgs e)
    {
        // The pending description text is stored first, while the fact shown is still current, so
        // it is not lost when the deletion makes another fact current.
        UI_CurrentFact_StoreText();

        this.Engine.DeleteCurrentFact();

        // The facts list is rebuilt because a row disappears. The properties panel, graph
        // selection and redraw then follow the engine's new current fact.
        this.UI_FactsList_Rebuild();
        this.UI_CurrentFact_Properties_Refresh();
        this.UI_Graph_SelectCurrentFact();
        this.UI_Graph_Redraw(true);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque clique sur le bouton de création d’un fait
    /// </summary>
    void tsbFactCreateFact_Click(object sender , EventArgs e)
    {
        UI_CurrentFact_StoreText();
        this.Engine.CreateFact();

        this.UI_FactsList_Rebuild();
        this.UI_CurrentFact_Properties_Refresh();
        this.UI_Graph_SelectCurrentFact();
        this.UI_Graph_Redraw(true);

        // Opens the new fact's cell in the facts grid for editing, so the user can type its label
        // at once.
        this.dgvFacts.BeginEdit(true);
    }

    private void UI_Graph_SelectCurrentFact()
    {
        this.UI_Graph_Select(this.Engine.CurrentFact);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque clique sur l’agrangement automatique du graphique
    /// </summary>
    void tsbAutoLayoutGraph_Click(object sender , EventArgs e)
    {
        // Cancel is the default button, so pressing Enter in the confirmation box does not
        // rearrange the graph.
        if (FMMessageBox.Show(Translations.QuestionAutoLayout, Translations.LabelAutoLayoutConfirmation, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            return;

        this.Engine.AutoLayoutGraph();
        // Node positions change after the layout, so the view is moved back onto the current fact.
        this.UI_Graph_Locate(this.Engine.CurrentFact);
    }

    void tsbDefineStartFact_Click(object sender , EventArgs e)
    {
        UI_CurrentFact_StoreText();

        this.Engine.SetCurrentFactAsStart();
        // No fact is added or removed here, so only the graph is redrawn and the facts list is
        // left as is.
        this.UI_Graph_Redraw(false);
    }

    void tsbNavigateBack_Click(object sender, EventArgs e)
    {
        UI_CurrentFact_StoreText();

        this.Engine.NavigateBack();
        // Navigating back changes the current fact, so its properties panel and the graph are
        // refreshed.
        this.UI_CurrentFact_Properties_Refresh();
        this.UI_Graph_Redraw(true);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton de création d’une action dans un fait courant
    /// </summary>
    void tsbAddFactAction_Click(object sender, EventArgs e)
    {
        this.UI_CurrentFact_StoreText();
        this.Engine.CreateCurrentFactAction();
        this.UI_CurrentFact_ActionsList_Refresh();
        // Creating an action adds no fact, so the facts list is not rebuilt; only the current
        // fact's actions list and the graph change.
        this.UI_Graph_Redraw(false);
        // Moves the focus to the description column of the grid's current row and starts editing
        // there. This needs the refresh above to have left a current row.
        this.dgvFactActions.CurrentCell = this.dgvFactActions[this.dgcActionsDescription.Index, dgvFactActions.CurrentRow.Index];
        this.dgvFactActions.BeginEdit(true);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton de création d’une action entrainant un déplacement dans un fait courant
    /// </summary>
    void tsbAddActionAndDestinationFact_Click(object sender, EventArgs e)
    {
        this.UI_CurrentFact_StoreText();
        this.Engine.CreateCurrentActionAndDestination();
        // Unlike tsbAddFactAction_Click, this also rebuilds the facts list, because a destination
        // fact is created along with the action.
        this.UI_FactsList_Rebuild();
        this.UI_CurrentFact_ActionsList_Refresh();
        this.UI_Graph_Redraw(false);
        this.dgvFactActions.CurrentCell = this.dgvFactActions[this.dgcActionsDescription.Index, dgvFactActions.CurrentRow.Index];
        this.dgvFactActions.BeginEdit(true);
    }

    void tbxFactLabel_TextChanged(object sender, EventArgs e)
    {
        this.UI_CurrentFact_StoreText();
        // Runs on every text change, so the label in the facts list and on the graph node follows
        // the typing character by character.
        this.Engine.SetCurrentFactLabel(this.tbxFactLabel.Text);
        this.UI_FactsList_Redraw();
        this.UI_Graph_Redraw(false);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton de placement du fait de départ dans le graphique
    /// </summary>
    void tsbLocateStartFact_Click(object sender, EventArgs e)
    {
        UI_CurrentFact_StoreText();        
        // The start fact becomes the current fact before it is selected and located, so the graph
        // centres on it.
        this.Engine.SetStartFactAsCurrent();
        UI_Graph_SelectCurrentFact();
        this.UI_Graph_Locate(this.Engine.CurrentFact);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton de commentaire du fait courant
    /// </summary>
    void tsbFactComment_Click(object sender, EventArgs e)
    {
        // With no current fact there is nothing to comment on, and the dialog is not shown.
        if(this.Engine.CurrentFact == null)
            return;

        FMInputBox fmInputBox = new FMInputBox();

        // The comment is replaced only when ShowAndEdit returns true; otherwise the old comment
        // stays. The highlight and list rebuild run in both cases.
        if (fmInputBox.ShowAndEdit(this.Engine.CurrentFact.Comment))
            this.Engine.CurrentFact.Comment = fmInputBox.TextData;

        this.HighLightFactComment();
        UI_FactsList_Rebuild();
    }

    /// <summary>
    /// Avec commentaire ou pas ?
    /// </summary>
    private void HighLightFactComment()
    {
        if (this.Engine.CurrentFact == null)
            return;

        // The button stays pressed when the model reports a comment for the fact, and its tooltip
        // shows the comment text.
        this.tsbFactComment.Checked = this.Engine.Model.HasComment(this.Engine.CurrentFact);
        this.tsbFactComment.ToolTipText = this.Engine.CurrentFact != null ? this.Engine.CurrentFact.Comment : string.Empty;
    }


    // Outils

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton d’importation et exportation
    /// </summary>
    private void tsbImportExport_ButtonClick(object sender, EventArgs e)
    {
        // Import and export need an open project.
        if (!this.Engine.IsOpen)
            return;

        // For a temporary file the user is asked to save first; declining stops here.
        if (m_application.IsFileTemporar && !m_application.FileQuestionSave())
            return;

        // Checked again after the question, so the generation dialog opens only once the file is
        // no longer temporary.
        if (m_application.IsFileTemporar)
            return;

        // Hands the description box's RTF straight to the engine, so generation works with the
        // text as currently typed.
        this.Engine.SetCurrentFactText(this.rtbFactDescription.UnprotectedRtf);
        FMGeneration fmGeneration = new FMGeneration(this.Engine);
        fmGeneration.ShowDialog();
        // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
        fmGeneration.Dispose();

        // Generation may have changed the project, so the whole UI is refreshed and the graph is
        // fully redrawn.
        this.UI_Full_Refresh();
        this.UI_Graph_Redraw(true, true);
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque l’on clique sur le bouton d’options
    /// </summary>
    private void tsbToolOptions_Click(object sender, EventArgs e)
    {
        // The options editor receives the graph views and the available languages to choose from,
        // then is filled from the engine and application configuration.
        ToolEditorOptions toolEditorOptions = new ToolEditorOptions(this.m_graphControl.Views.ToArray(), this.m_application.Config.AvailableLanguages);
        // Stands in for an existing password in the dialog. Comparing against it afterwards shows
        // whether the user changed the field.
        const string StringHidden = "<Hidden>";
        toolEditorOptions.FTPAddress = this.Engine.ConfigHTMLPublishURI;
        toolEditorOptions.FTPLogin = this.Engine.ConfigHTMLPublishLogin;
        toolEditorOptions.FTPPassword = this.Engine.ConfigHTMLPublishPassword;
        toolEditorOptions.LocalGenerationDirectory = this.Engine.ConfigLocalGenerationDirectory;
        toolEditorOptions.OnlineConsultationURL = this.Engine.ConfigOnlineConsultationURL;
        toolEditorOptions.AdvancedEditionMode = this.Engine.ConfigShowAdvancedPanel;
        toolEditorOptions.GraphLabelTextLineBreak = this.Engine.ConfigGraphLabelTextLineBreak;
        toolEditorOptions.GraphTooltipMaxWidth = this.Engine.ConfigGraphTooltipMaxWidth;
        toolEditorOptions.GraphPlaceMoveMode = this.Engine.ConfigGraphPlaceMoveMode;
        toolEditorOptions.FactInheritanceDefaultActions = this.Engine.ConfigFactInheritanceDefaultActions;
        toolEditorOptions.FactGenerationDefaultMediaBook = this.Engine.ConfigFactGenerationDefaultMediaBook;
        toolEditorOptions.FactInheritanceDefaultMedia = this.Engine.ConfigFactInheritanceDefaultMedia;
        toolEditorOptions.FactInheritanceDefaultText = this.Engine.ConfigFactInheritanceDefaultText;
        toolEditorOptions.MergedImageGenerationFormat = this.Engine.ConfigMergedImageGenerationFormat;
        toolEditorOptions.GraphErgonomyDesktopMode = this.Engine.ConfigGraphErgonomyDesktopMode;
        toolEditorOptions.Confidentiality = this.m_application.Config.IsConfidentialityEnabled;
        toolEditorOptions.ConfidentialityAvailable = this.m_application.Config.IsConfidentialityAvailable;
        toolEditorOptions.PasswordConfidentiality = this.m_application.Config.HasConfidentialityPassword ? StringHidden : string.Empty;
        toolEditorOptions.ShowSplashScreen = this.m_application.Config.ShowSplashScreen;
        toolEditorOptions.LogsEnabled = this.m_application.Config.IsLogsEnabled;
        toolEditorOptions.Spoken = this.Engine.ConfigSpoken;
        toolEditorOptions.GraphView = this.m_graphControl.View;
        toolEditorOptions.Language = this.m_application.Config.Language;

        // The dialog title is the clicked item's text without trailing dots; for example,
        // "Options..." becomes "Options". Values are copied back only when FMOptions.Show returns
        // true.
        if(FMOptions.Show((sender as ToolStripItem).Text.TrimEnd('.'), toolEditorOptions))
        {
            this.Engine.ConfigHTMLPublishURI = toolEditorOptions.FTPAddress;
            this.Engine.ConfigHTMLPublishLogin = toolEditorOptions.FTPLogin;
            this.Engine.ConfigHTMLPublishPassword = toolEditorOptions.FTPPassword;
            this.Engine.ConfigLocalGenerationDirectory = toolEditorOptions.LocalGenerationDirectory;
            this.Engine.ConfigOnlineConsultationURL = toolEditorOptions.OnlineConsultationURL;
            this.Engine.ConfigGraphLabelTextLineBreak = toolEditorOptions.GraphLabelTextLineBreak;
            this.Engine.ConfigGraphPlaceMoveMode = toolEditorOptions.GraphPlaceMoveMode;
            this.Engine.ConfigGraphTooltipMaxWidth = toolEditorOptions.GraphTooltipMaxWidth;
            this.Engine.ConfigGraphErgonomyDesktopMode = toolEditorOptions.GraphErgonomyDesktopMode;
            // A null view is stored as an empty view id.
            this.Engine.ConfigGraphViewId = toolEditorOptions.GraphView == null ? string.Empty : toolEditorOptions.GraphView.Id;
            this.Engine.ConfigFactInheritanceDefaultActions = toolEditorOptions.FactInheritanceDefaultActions;
            this.Engine.ConfigFactGenerationDefaultMediaBook = toolEditorOptions.FactGenerationDefaultMediaBook;
            this.Engine.ConfigMergedImageGenerationFormat = toolEditorOptions.MergedImageGenerationFormat;
            this.Engine.ConfigFactInheritanceDefaultMedia = toolEditorOptions.FactInheritanceDefaultMedia;
            this.Engine.ConfigFactInheritanceDefaultText = toolEditorOptions.FactInheritanceDefaultText;

            // The password is saved only if the field differs from what it showed at first. If a
            // password exists and the field still reads "<Hidden>", nothing is saved. If the user
            // typed "abc", or cleared the field to empty, that new value is passed on.
            if (toolEditorOptions.PasswordConfidentiality != (this.m_application.Config.HasConfidentialityPassword ? StringHidden : string.Empty))
                this.m_application.Config.SaveConfidentialityPassword(toolEditorOptions.PasswordConfidentiality);

            // Confidentiality availability is applied before the requested confidentiality state
            // is verified and set.
            this.m_application.SetConfidentialityModeAvailable(toolEditorOptions.ConfidentialityAvailable);
            this.m_application.VerifyAndSetConfidentiality(toolEditorOptions.Confidentiality);

            this.m_application.Config.ShowSplashScreen = toolEditorOptions.ShowSplashScreen;
            this.m_application.Config.IsLogsEnabled = toolEditorOptions.LogsEnabled;
            this.m_application.SetLanguage(toolEditorOptions.Language);
            this.Engine.ConfigShowAdvancedPanel = toolEditorOptions.AdvancedEditionMode;
            this.Engine.ConfigSpoken = toolEditorOptions.Spoken;
        }

        // The configuration is saved even when the dialog was cancelled. Everything below also
        // runs in both cases.
        this.m_application.Config.Save();
        (this.m_graphControl.View as GraphView).OnStatistics -= this.FMMain_OnStatistics;
        this.m_graphControl.SelectView(this.Engine.ConfigGraphViewId, this.m_graphControl.LastViewId);
        (this.m_graphControl.View as GraphView).OnStatistics += this.FMMain_OnStatistics;
        // The remaining lines reapply the settings to the graph control, filters, view group and
        // grid columns.
        this.m_graphControl.LeftButtonSelectionMode = this.Engine.ConfigGraphErgonomyDesktopMode;
        UI_Graph_Filters_Definitions_Update();
        this.m_groupViews.Refresh();
        // The condition, destination and visited columns are shown only in advanced edition mode.
        this.dgcActionConditioningFact.Visible = this.Engine.ConfigShowAdvancedPanel;
        this.dgcActionDestinationFact.Visible = this.Engine.ConfigShowAdvancedPanel;
        this.dgcActionConditionVisited.Visible = this.Engine.ConfigShowAdvancedPanel;
    }

    private void tsbGamePreferences_Click(object sender, EventArgs e)
    {
        // Game preferences need a loaded game.
        if(this.Engine.Model.Game == null)
            return;

        GameEditorOptions gameEditorOptions = new GameEditorOptions();
        const string StringHidden = "<Hidden>";
        // The version is edited as text and parsed back further down.
        gameEditorOptions.Version = this.Engine.Model.Game.Version.ToString();
        gameEditorOptions.SceneRatio = this.Engine.Model.Game.SceneRatio;
        gameEditorOptions.GoToChapter = this.Engine.Model.Game.GoToChapterText;
        gameEditorOptions.DefaultActionPrefix = this.Engine.Model.Game.DefaultActionPrintedPrefix;
        gameEditorOptions.Author = this.Engine.Model.Game.Author;
        // The same placeholder rule as the tool options applies to both game passwords.
        gameEditorOptions.PasswordEdition = this.Engine.HasEditPassword ? StringHidden : string.Empty;
        gameEditorOptions.PasswordRead = this.Engine.HasReadPassword ? StringHidden : string.Empty;
        gameEditorOptions.Title = this.Engine.Model.Game.Title;
        gameEditorOptions.Language = this.Engine.Model.Game.Language;
        gameEditorOptions.DefaultFont = this.Engine.Model.DefaultFont;
        
        if(FMOptions.Show((sender as ToolStripItem).Text.TrimEnd('.'), gameEditorOptions))
        {
            this.Engine.Model.Game.Author = gameEditorOptions.Author;
            this.Engine.Model.Game.Title = gameEditorOptions.Title;
            this.Engine.Model.Game.GoToChapterText = gameEditorOptions.GoToChapter;
            this.Engine.Model.Game.DefaultActionPrintedPrefix = gameEditorOptions.DefaultActionPrefix;
            this.Engine.Model.Game.Language = gameEditorOptions.Language;
            this.Engine.Model.Game.SceneRatio = gameEditorOptions.SceneRatio;
            this.Engine.Model.DefaultFont = gameEditorOptions.DefaultFont;

            // A changed edition password must be confirmed in FMPasswordChange. On a mismatch only
            // the status text changes, and the old password is kept.
            if(gameEditorOptions.PasswordEdition != (this.Engine.HasEditPassword ? StringHidden : string.Empty))
            {
                if(FMPasswordChange.ShowAndConfirm(Translations.PasswordConfirmationEdition, StringHidden, gameEditorOptions.PasswordEdition))
                {
                    this.Engine.SaveEditionPassword(gameEditorOptions.PasswordEdition);
                    this.Engine.SetStatus(Translations.PasswordChangeEdition);
                }
                else
                {
                    this.Engine.SetStatus(Translations.PasswordsNotMatching);
                }
            }

            // The read password is saved on change without a confirmation step.
            if(gameEditorOptions.PasswordRead != (this.Engine.HasReadPassword ? StringHidden : string.Empty))
                this.Engine.SaveReadPassword(gameEditorOptions.PasswordRead);

            Version version;

            // Invalid text leaves the version untouched. For example, "1.2" parses, but "1.x" does
            // not and is ignored.
            if(Version.TryParse(gameEditorOptions.Version, out version))
                this.Engine.Model.Game.Version = version;

            // The media list is refreshed after the game settings are applied.
            UI_MediasList_Refresh();
        }
    }

    // UI Events

    /// <summary>
    /// Cet évenement est déclenché lorsque la selection des actions change
    /// </summary>
    private void bdsFactActions_CurrentChanged(object sender, EventArgs e)
    {
        // The as cast yields null when the binding source has no Action as current, and that null
        // is passed to the engine.
        this.Engine.SetCurrentFactAction(this.bdsFactActions.Current as Action);
        this.UI_Graph_Redraw(false);
    }

    private void bdsMedias_CurrentChanged(object sender, EventArgs e)
    {
        this.Engine.SetCurrentMedia(this.bdsMedias.Current as Media);
    }

    private void bdsFacts_CurrentChanged(object sender, EventArgs e)
    {
        // A new selection in the facts grid becomes the engine's current fact, and the properties
        // panel and graph then follow it.
        this.Engine.SetCurrentFact(this.bdsFacts.Current as Fact);
        this.UI_CurrentFact_Properties_Refresh();
        this.UI_Graph_SelectCurrentFact();
        this.UI_Graph_Redraw(true);
    }

    private void BdsMediasSelect(Media media)
    {
        // The handler is detached while the selection is set in code, so this selection does not
        // call SetCurrentMedia; it is reattached right after.
        this.bdsMedias.CurrentChanged -= this.bdsMedias_CurrentChanged;
        GDataBindingHelper.Select(this.bdsMedias, media);
        this.bdsMedias.CurrentChanged += this.bdsMedias_CurrentChanged;
    }

    private void tsmMediaAdd_Click(object sender, EventArgs e)
    {
        string fileName = OpenFileDialog(Translations.MediaAdd, Translations.MediaFilters);

        // A cancelled dialog returns an empty string, which File.Exists rejects, so nothing is
        // added.
        if(!File.Exists(fileName))
            return ;

        this.Engine.AddMedia(fileName);
        this.UI_MediasList_Refresh();
    }

    private string OpenFileDialog(string title, string filter)
    {
        string fileName = string.Empty;

        OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Title = title;
        openFileDialog.Filter = filter;

        if(openFileDialog.ShowDialog() == DialogResult.OK)
            fileName = openFileDialog.FileName;

        // Lets pending window messages run after the dialog closes, so the form repaints before
        // the caller's work starts.
        Application.DoEvents();

        return fileName;
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque la cellule d’un média du fait courant est sur le formatage
    /// </summary>
    private void dgvFactMedia_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.ColumnIndex == this.dgcFactMediaNumber.Index)
        {
            // The number column shows the zero-based row index, so the first media reads "0".
            e.Value = e.RowIndex.ToString();
            e.FormattingApplied = true;
        }
    }

    /// <summary>
    /// Cet évenement est déclenché lorsque la cellule d’un média a été peinte
    /// </summary>
    private void dgvFactMedia_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        DataGridView gridVue = sender as DataGridView;
        DataGridViewColumn column = gridVue.Columns[e.ColumnIndex];

        // A negative row index means the header row, which keeps default painting.
        if(e.RowIndex < 0)
            return;

        DataGridViewRow row = gridVue.Rows[e.RowIndex];

        if(row == null)
            return;

        Fact_Media fMedia = row.DataBoundItem as Fact_Media;

        // Button columns are painted by the theme helper, and Handled records whether it drew the
        // cell.
        e.Handled = false;

        if(gridVue.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
            e.Handled |= GThemeApparence.DrawDataGridViewCell(gridVue, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex);

        if (column == this.dgcFactMediaVisible)
        {
            // Builds a square box centred in the cell. For a 60×20 cell at X=100, the box starts
            // 20×20, shrinks to 14×14, and X becomes 100+(60−14)/2=123.
            Rectangle rectangle = e.CellBounds;
            rectangle.Width = rectangle.Height;
            rectangle.Inflate(-3 , -3);
            rectangle.X = e.CellBounds.X + (e.CellBounds.Width - rectangle.Width) / 2;

            // At transparency 0 the box is filled solid; between 0 and 100 it is filled at alpha
            // 127; at 100 only the outline is drawn.
            if(fMedia.EditTransparency == 0)
            {
                e.Graphics.FillRectangle(GThemeApparence.Border.ToBrush(), rectangle);
            }
            else if(fMedia.EditTransparency != 100)
            {
                GColor color = GThemeApparence.Border;
                color.A = 127;
                e.Graphics.FillRectangle(color.ToBrush(), rectangle);
            }

            e.Graphics.DrawRectangle(GThemeApparence.Border.ToPen(), rectangle);
            e.Handled = true;
        }
        else if (column == this.dgcFactMediaNumber)
        {
            // The number cell gets a light grey background when the model reports the media as
            // inherited by the current fact, and white otherwise.
            Brush brush = this.Engine.Model.IsInheritedFactMedia(this.Engine.CurrentFact, fMedia) ? Brushes.LightGray : Brushes.White;
            e.Graphics.FillRectangle(brush, e.CellBounds);

            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            e.Graphics.DrawString(e.FormattedValue as string, gridVue.Font, Brushes.Black, e.CellBounds, stringFormat);
            e.Handled = true;
        }
        else if (column == this.dgcFactMediaIcon)
        {
            e.Graphics.FillRectangle(Brushes.White, e.CellBounds);

            Image image = null;

            // Images show a 16×16 thumbnail and sounds show a fixed icon. Other media types leave
            // Handled unset, so the grid paints the cell itself.
            if (this.Engine.Model.IsMediaImage(fMedia.Media))
            {
                GImage gimage= this.Engine.GetThumbnailImage(fMedia.Media, 16 , 16);
                image = gimage != null ? gimage.ToImage() : null;
            }
            else if (this.Engine.Model.IsMediaSound(fMedia.Media))
            {
                image = Properties.Resources.f_sound;
            }

            if (image != null)
            {
                // The image is drawn at its own size at the cell's top-left corner.
                e.Graphics.DrawImage(image, new Rectangle(e.CellBounds.X, e.CellBounds.Y, image.Width, image.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                e.Handled = true;
            }
        }
    }

    private void dgvFactMedia_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        DataGridView gridVue = sender as DataGridView;
        DataGridViewColumn column = gridVue.Columns[e.ColumnIndex];

        // Only a double-click on the icon column previews or plays the media.
        if(column != this.dgcFactMediaIcon)
            return;

        if(e.RowIndex < 0)
            return;

        DataGridViewRow row = gridVue.Rows[e.RowIndex];

        if(row == null)
            return;

        Media media = null;

        Fact_Media fMedia = row.DataBoundItem as Fact_Media;
        if (fMedia != null)
            media = fMedia.Media;

        // Images open in a modal viewer, and sounds are played by the engine.
        if (this.Engine.Model.IsMediaImage(media))
        {
            FMImage.ShowModal(media.Label, this.Engine.GetImage(media));
        }
        else if (this.Engine.Model.IsMediaSound(media))
        {
            this.Engine.PlaySound(media);
        }
    }

    private void tsmMediaRemove_Click(object sender, EventArgs e)
    {
        if(this.Engine.CurrentMedia == null)
            return;

        this.Engine.DeleteCurrentMedia();
        UI_MediasList_Refresh();
        UI_CurrentFact_MediasList_Refresh();
    }

    private void tsmMediaEdit_Click(object sender, EventArgs e)
    {
        // Editing in an external program is only offered when the configuration is in editor mode.
        if(!this.m_application.Config.IsEditor)
            return;

        if(this.Engine.CurrentMedia == null)
            return ;

        try
        {
            // The media is exported to a working file under the application directory, named after
            // its stored file name. An export failure stops here.
            string fileName = this.m_application.Config.ApplicationDirectory + this.Engine.CurrentMedia.Filename;

            if(!this.Engine.ExportCurrentMedia(fileName))
                return;

            // The file opens with its associated program. Once that process exits, the file is
            // imported back into the current media and deleted. Process.Start returns null when no
            // new process is started, and then the file is neither re-imported nor removed.
            Process P = Process.Start(fileName);

            if(P != null)
            {
                P.WaitForExit();
                this.Engine.ImportMediaInternal(this.Engine.CurrentMedia, fileName);
                GFileHelper.RemoveFile(fileName);
                P.Dispose();
            }
        }
        catch(Exception exception)
        {
            // Any failure is shown as a message, and the lists are still refreshed afterwards.
            FMMessageBox.Show(exception.Message);
        }

        UI_MediasList_Refresh();
        UI_CurrentFact_MediasList_Refresh();
    }

    private void tsmMediaImport_Click(object sender, EventArgs e)
    {
        string fileName = OpenFileDialog(Translations.MediaImport, Translations.MediaFilters);

        if(!File.Exists(fileName))
            return;

        // The chosen file is handed to the engine for the current media, then both media lists are
        // refreshed.
        this.Engine.ImportCurrentMedia(fileName);
        UI_MediasList_Refresh();
        UI_CurrentFact_MediasList_Refresh();
    }

    private void tsmMediaExport_Click(object sender, EventArgs e)
    {
        if(this.Engine.CurrentMedia == null)
            return;

        // The suggested name is the media label plus the extension of its stored file. For
        // example, label "Door" with "x.png" gives "Door.png"; SaveFileDialog keeps only that
        // file-name part.
        string fileName = SaveFileDialog(Translations.MediaExport, Translations.MediaFilters,
            this.m_application.Config.ApplicationDirectory + Path.DirectorySeparatorChar + this.Engine.CurrentMedia.Label + Path.GetExtension(this.Engine.CurrentMedia.Filename));

        // An empty result means the dialog was cancelled, and nothing is exported.
        if(!string.IsNullOrWhiteSpace(fileName))
            this.Engine.ExportCurrentMedia(fileName);
    }

    private string SaveFileDialog(string title, string filter, string fileName)
    {
        string fullFileName = string.Empty;

        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Title = title;
        saveFileDialog.Filter = filter;
        saveFileDialog.FileName = Path.GetFileName(fileName);

        if(saveFileDialog.ShowDialog() == DialogResult.OK)
            fullFileName = saveFileDialog.FileName;

        Application.DoEvents();

        return fullFileName;
    }

    private void bdsFactMedias_CurrentChanged(object sender, EventArgs e)
    {
        // A new fact-media selection becomes the engine's current fact media, and its area boxes
        // are refilled.
        this.Engine.SetCurrentFactMedia(this.bdsFactMedias.Current as Fact_Media);
        this.UI_CurrentFact_Media_Properties_Refresh();
    }

    private void bdsFactMedias_ListChanged(object sender, ListChangedEventArgs e)
    {
        // Only item edits and list resets refill the area boxes; additions, deletions and moves do
        // not.
        if (e.ListChangedType == ListChangedType.ItemChanged || e.ListChangedType == ListChangedType.Reset)
        {
            this.UI_CurrentFact_Media_Properties_Refresh();
        }
    }

    void UI_CurrentFact_Media_Properties_Refresh()
    {
        // While m_imageShapeSizeEdition is set, the four boxes are left unchanged.
        if (!this.m_imageShapeSizeEdition)
        {
            // The handlers are detached so writing the boxes does not call
            // tbxImageShapeSize_TextChanged; the matching reattachment follows the fill.
            this.tbxImageShapeX.TextChanged -= this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeY.TextChanged -= this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeW.TextChanged -= this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeH.TextChanged -= this.tbxImageShapeSize_TextChanged;

            this.tbxImageShapeX.Text = string.Empty;
            this.tbxImageShapeY.Text = string.Empty;
            this.tbxImageShapeW.Text = string.Empty;
            this.tbxImageShapeH.Text = string.Empty;

            // With no engine or no current fact media, the boxes stay empty.
            Fact_Media media = this.Engine != null ? this.Engine.CurrentFactMedia : null;

            if (media != null)
            {
                // AreaRect values are fractions shown as whole percentages in invariant culture.
                // For example, 0.25 shows as "25", and 0.333 rounds to "33".
                this.tbxImageShapeX.Text = (media.AreaRect.X * 100d).ToString("F0" , CultureInfo.InvariantCulture);
                this.tbxImageShapeY.Text = (media.AreaRect.Y * 100d).ToString("F0", CultureInfo.InvariantCulture);
                this.tbxImageShapeW.Text = (media.AreaRect.Width * 100d).ToString("F0", CultureInfo.InvariantCulture);
                this.tbxImageShapeH.Text = (media.AreaRect.Height * 100d).ToString("F0", CultureInfo.InvariantCulture);
            }

            this.tbxImageShapeX.TextChanged += this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeY.TextChanged += this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeW.TextChanged += this.tbxImageShapeSize_TextChanged;
            this.tbxImageShapeH.TextChanged += this.tbxImageShapeSize_TextChanged;
        }
    }

    private void timAutoAction_Tick(object sender, EventArgs e)
    {
        // The UI is refreshed only when the engine reports that it navigated through an autoplay
        // action on this tick.
        if (this.Engine.CheckAndNavigateThroughAutoplayAction())
        {
            UI_RefreshAndAutoplayFactActions();
        }
    }

    private void UI_RefreshAndAutoplayFactActions()
    {
        // Pending messages are processed before the lists and graph are rebuilt for the new
        // current fact.
        Application.DoEvents();
        this.UI_FactsList_Rebuild();
        this.UI_CurrentFact_Properties_Refresh();
        this.UI_Graph_SelectCurrentFact();
        this.UI_Graph_Redraw(true);
    }

    void dgvFactActions_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        DataGridView gridView = sender as DataGridView;
        DataGridViewColumn column = gridView.Columns[e.ColumnIndex];

        // Clicks on the header row are ignored.
        if (e.RowIndex < 0)
            return;

        DataGridViewRow row = gridView.Rows[e.RowIndex];
        Action data = row.DataBoundItem as Action;

        // The Go column stores the description, then navigates through the current action to its
        // destination.
        if(column == this.dgcFactActionGo)
        {
            this.UI_CurrentFact_StoreText();
            this.Engine.NavigateThroughCurrentAction();
            UI_RefreshAndAutoplayFactActions();
        }
        else if (column == this.dgcActionConditionVisited)
        {
            // Toggles the visited flag of the action's legacy condition; only the graph needs
            // redrawing.
            this.Engine.Model.ToggleVisited(data.LegacyCondition);
            this.UI_Graph_Redraw(false);
        }
        else if (column == this.dgcActionDestinationFact && !row.ReadOnly)
        {
            // The shared fact chooser is filled with the facts grid's data, and the action's
            // current destination is preselected.
            this.m_fmFactChoice.Facts = this.bdsFacts.DataSource as Fact[];
            this.m_fmFactChoice.SelectedFact = data.DestinationFact;

            if (this.m_fmFactChoice.ShowDialog() == DialogResult.OK)
            {
                this.Engine.Model.SetActionDestination(data, this.m_fmFactChoice.SelectedFact);
                this.UI_Graph_Redraw(false);
                this.UI_FactActions_Redraw();
            }
        }
        else if (column == this.dgcActionConditioningFact && !row.ReadOnly)
        {
            this.m_fmFactChoice.Facts = this.bdsFacts.DataSource as Fact[];
            // Without a legacy condition, no fact is preselected in the chooser.
            this.m_fmFactChoice.SelectedFact = data.LegacyCondition != null ? data.LegacyCondition.ConditioningFact : null;

            if (this.m_fmFactChoice.ShowDialog() == DialogResult.OK)
            {
                // The chosen fact is passed to AddCondition, and the graph and actions grid are
                // redrawn.
                this.Engine.Model.AddCondition(data, this.m_fmFactChoice.SelectedFact);
                this.UI_Graph_Redraw(false);
                this.UI_FactActions_Redraw();
            }
        }
        else if (column == this.dgcActionFactMedia && !row.ReadOnly)
        {
            // Links the current fact media to the clicked action.
            this.Engine.Model.SetActionFactMedia(data, this.Engine.CurrentFactMedia);
        }
    }

    private void tsbImageSetProportionalWidth_Click(object sender, EventArgs e)
    {
        this.m_imageControl.SetProportionalWidth();
    }

    private void tsbImageSetProportionalHeight_Click(object sender, EventArgs e)
    {
        this.m_imageControl.SetProportionalHeight();
    }

    private void rtbFactDescription_Leave(object sender, EventArgs e)
    {
        // The description is also stored whenever the box loses focus, so switching to another
        // control keeps the typed text.
        this.Engine.SetCurrentFactText(this.rtbFactDescription.UnprotectedRtf);
    }
}
}
