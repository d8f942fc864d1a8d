/*
 * Handles the main editor form's toolbar, context menu and grid events, and keeps its lists,
 * property panels, image control and graph view in step with the editing engine. Most handlers
 * change the model through Engine and then call the UI_ refresh or redraw helpers that read
 * Engine's current fact, media and action back. The refresh helpers detach each binding source's
 * CurrentChanged handler while rebinding and reselecting, then reattach it, so a selection set by
 * code is not fed back as a user choice. Rich-text edits are stored with UI_CurrentFact_StoreText
 * before any step that reloads the fact text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Gnerx.AppFramework.Preferences.UserData;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Presentation;
using PELSAVIA.Core;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Properties;
using PELSAVIA.Editor.Resources;
using PELSAVIA.Editor.Viewer;
using Action = PELSAVIA.Core.Data.Action;

namespace PELSAVIA.Editor
{
	public sealed partial class FMMain : FMNoTitleForm
	{
		#region UI events

		#region ToolStrip Game

		/// <summary>
		/// Shared by the X, Y, width and height boxes. Typed values are percentages divided by 100,
		/// so "25" becomes 0.25; text that fails to parse leaves value at 0. Nothing is applied
		/// unless the current fact-media row is a Fact_Media.
		/// </summary>
		private void tbxImageShapeSize_TextChanged(object sender, EventArgs e)
		{
			if (!(bdsFactMedias.Current is Fact_Media factMedia)) return;

			var tb = sender as ToolStripTextBox;

			double.TryParse(tb.Text, out double value);
			// m_imageShapeSizeEdition is true only while the setter calls below run, and is reset
			// afterwards.
			m_imageShapeSizeEdition = true;
			if (sender == tbxImageShapeX) m_imageControl.SetX( value / 100);
			if (sender == tbxImageShapeY) m_imageControl.SetY( value / 100);
			if (sender == tbxImageShapeW) m_imageControl.SetWidth( value / 100);
			if (sender == tbxImageShapeH) m_imageControl.SetHeight( value / 100);
			m_imageShapeSizeEdition = false;
		}

		#endregion

		#region ToolStrip Fact actions

		private void tsbLocateFactAction_Click(object sender, EventArgs e)
		{
			UI_Graph_Locate(Engine.CurrentAction);
		}

		/// <summary>
		/// After deletion, the fact is reselected in the graph, which is redrawn without moving
		/// focus to it.
		/// </summary>
		private void tsbRemoveFactAction_Click(object sender, EventArgs e)
		{
			Engine.DeleteCurrentAction();
			UI_CurrentFact_ActionsList_Refresh();
			UI_Graph_SelectCurrentFact();
			UI_Graph_Redraw(false, false);
		}

		#endregion

		#region ToolStrip Fact Media

		private void tsbFactMediaAdd_Click(object sender, EventArgs e)
		{
			Engine.CreateCurrentFactMedia();
			UI_CurrentFact_MediasList_Refresh();
		}

		/// <summary>
		/// The actions list is refreshed too, because its media column shows each action's media
		/// number, which can change when a media is removed.
		/// </summary>
		private void tsbFactMediaRemove_Click(object sender, EventArgs e)
		{
			Engine.RemoveCurrentFactMedia();
			UI_CurrentFact_MediasList_Refresh();
			UI_CurrentFact_ActionsList_Refresh();
		}

		#endregion

		#region ToolStrip Image

		private void tsbImageLinkToFact_Click(object sender, EventArgs e)
		{
			// Inherited fact media cannot be relinked; this returns before the dialog opens and
			// skips the refresh.
			if (Engine.Model.IsInheritedFactMedia(Engine.CurrentFact, Engine.CurrentFactMedia)) return;
			// The chosen media is applied only on OK, but the list is refreshed in either case.
			if (m_fmMedia.Display() == DialogResult.OK)
				Engine.SetCurrentFactMediaCurrentMedia();
			UI_CurrentFact_MediasList_Refresh();
		}

		private void tsbImageUnlinkFromFact_Click(object sender, EventArgs e)
		{
			Engine.UnsetCurrentFactMediaMedia();
			UI_CurrentFact_MediasList_Refresh();
		}

		private void tsbFactImageUp_Click(object sender, EventArgs e)
		{
			// Moving a media changes the numbers the action grid shows, so both lists are rebuilt.
			Engine.UpCurrentFactMedia();
			UI_CurrentFact_MediasList_Refresh();
			UI_CurrentFact_ActionsList_Refresh();
		}

		private void tsbFactImageDown_Click(object sender, EventArgs e)
		{
			Engine.DownCurrentFactMedia();
			UI_CurrentFact_MediasList_Refresh();
			UI_CurrentFact_ActionsList_Refresh();
		}

		#endregion

		#region ToolStrip context

		/// <summary>
		/// Most items forward to the matching toolbar button with PerformClick, so menu and toolbar
		/// share one handler. The first matching item returns.
		/// </summary>
		private void cmsContext_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == cmbAddAction)
			{
				tsbCreateAction.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbAddCondition)
			{
				tsbCreateCondition.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbAddActivator)
			{
				tsbCreateActivator.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbAddActionAndDestinationFact)
			{
				tsbAddActionAndDestinationFact.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbAddFact)
			{
				// The menu's own position is turned into unzoomed graph coordinates. A Fact lying
				// under that point is passed as the first argument, otherwise null.
				Engine.CreateFact(
					m_graphControl.GetElementUnderUnzoomedPointRelative(cmsContext.Left, cmsContext.Top) as Fact,
					m_graphControl.GetUnZoomedPointRelative(cmsContext.Left, cmsContext.Top));

				UI_FactsList_Rebuild();
				UI_CurrentFact_Properties_Refresh();
				// Selecting the label text and focusing it lets the new fact be renamed by typing
				// at once.
				tbxFactLabel.SelectAll(); 
				tbxFactLabel.Focus();
				UI_Graph_Redraw(true, false);
				return;
			}

			if (e.ClickedItem == cmbPlace)
			{
				tsbPlace.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbRemove)
			{
				tsbRemove.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbCopy)
			{
				tsbCopy.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbPaste)
			{
				// Pasting uses the node under the mouse, not under the menu position, and unlike
				// adding a fact it does not redraw the graph here.
				Paste(m_graphControl.UnderMouse as G2DGraphNode,
					m_graphControl.GetUnZoomedPointRelative(cmsContext.Left, cmsContext.Top));

				UI_FactsList_Rebuild();
				UI_CurrentFact_Properties_Refresh();
				tbxFactLabel.SelectAll(); 
				tbxFactLabel.Focus();
				return;
			}

			if (e.ClickedItem == cmbVisited)
			{
				tsbVisited.PerformClick();
				return;
			}

			if (e.ClickedItem == cmbShallBeVisited)
			{
				tsbShallBeVisited.PerformClick();
				return;
			}
		}

		private void tsiHtmlBuildAndLaunch_Click(object sender, EventArgs e)
		{
			if (!Engine.IsOpen) return;
			// The game is launched only when generation reports success, and only if the engine is
			// open.
			if (Engine.Generator.Generate("HTML_game")) 
				Engine.Generator.LaunchLocaly("HTML_game");
		}

		#endregion

		#region ToolStrip View

		/// <summary>
		/// The item's Tag must hold a boxed int filter id, or the cast throws. The filter gets the
		/// inverse of the item's Checked value at the time of the click.
		/// </summary>
		private void tsbGraphDisplayFilters_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			(m_graphControl.View as GraphView).SetFilterActivation((int) e.ClickedItem.Tag,
				!(e.ClickedItem as ToolStripMenuItem).Checked);

			UI_Graph_Redraw(false, false);
		}

		private void tbxSearch_TextChanged(object sender, EventArgs e)
		{
			// The query is lowercased first, and the graph jumps to the result on every keystroke.
			var result = Engine.Model.Search(tbxSearch.Text.ToLowerInvariant());
			UI_Graph_Locate(result);
		}

		#endregion

		#region Player mode:  Action events

		private void tsbInheritParentMedia_Click(object sender, EventArgs e)
		{
			Engine.SetCurrentFactInheritanceMedia(tsbInheritParentMedia.Checked);
			UI_CurrentFact_MediasList_Refresh();
			UI_Graph_Redraw(false, false);
		}

		private void tsbInheritParentText_Click(object sender, EventArgs e)
		{
			// Stores pending description edits before the inheritance switch, because the box's
			// RTF is replaced just below.
			UI_CurrentFact_StoreText();
			Engine.SetCurrentFactInheritanceText(tsbInheritParentText.Checked);

			int start = 0;
			// GetCurrentFactText reports through start the offset handed to Protect.
			rtbFactDescription.Rtf = Engine.GetCurrentFactText(ref start);
			rtbFactDescription.Protect(start);

			UI_Graph_Redraw(false, false);
		}

		private void tsbInheritParentActions_Click(object sender, EventArgs e)
		{
			Engine.SetCurrentFactInheritanceActions(tsbInheritParentActions.Checked);
			UI_CurrentFact_ActionsList_Refresh();
			UI_Graph_Redraw(false, false);
		}

		private void dgvFactActions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			UI_Graph_Redraw(false, false);
		}

		/// <summary>
		/// Replaces bound objects with display text and sets FormattingApplied so the grid does no
		/// default conversion. The visited-condition cell is blanked because CellPainting draws it.
		/// </summary>
		private void dgvFactActions_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var column = (sender as DataGridView).Columns[e.ColumnIndex];

			if (column == dgcActionDestinationFact)
			{
				var fact = e.Value as Fact;
				e.Value = fact == null ? string.Empty : fact.Label;
				e.FormattingApplied = true;
				return;
			}

			if (column == dgcActionConditioningFact)
			{
				var condition = e.Value as Condition;
				e.Value = condition == null || condition.ConditioningFact == null ? string.Empty : condition.ConditioningFact.Label;
				e.FormattingApplied = true;
				return;
			}

			if (column == dgcActionFactMedia)
			{
				var media = e.Value as Fact_Media;
				// A negative InheritedNumber shows as an empty cell.
				e.Value = media == null || media.InheritedNumber < 0 ? string.Empty : media.InheritedNumber.ToString();
				e.FormattingApplied = true;
				return;
			}

			if (column == dgcActionConditionVisited)
			{
				e.Value = string.Empty;
				e.FormattingApplied = true;
				return;
			}

		}

		private void dgvFactActions_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Header rows (RowIndex -1) keep the grid's default painting.
			if (e.RowIndex < 0) return;
			var dtView = sender as DataGridView;
			var value = dtView.Rows[e.RowIndex].DataBoundItem as Action;
			var column = dtView.Columns[e.ColumnIndex];

			if (column == dgcFactActionGo)
			{
				// Authorized actions get the go icon, others the prohibited icon. Inherited
				// actions get a light gray background.
				Image image = Engine.Model.IsAuthorized(value) ? Properties.Resources.f_go : Properties.Resources.f_prohibited;
				GThemeApparence.DrawDataGridViewCell(dtView, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex, 
					Engine.Model.IsInheritedAction(Engine.CurrentFact, value) ? Color.LightGray : Color.Transparent, 
					image);
				e.Handled = true;
				return;
			}

			if (column == dgcActionConditionVisited)
			{
				e.PaintBackground(e.CellBounds, true);
				GThemeApparence.DrawDataGridViewCell(dtView, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex);

				// Draws two concentric circles. The outer one shows whether the conditioning fact
				// is visited, and the inner one shows RequiredFactVisited.
				if (Engine.Model.HasConditions(value))
				{
					// The circle is square and centered: an 80x20 cell gives 20x20, shrunk by
					// Inflate to 16x16, with X at cell X + (80-16)/2 = +32.
					var cellRec = e.CellBounds;
					cellRec.Width = cellRec.Height;
					cellRec.Inflate(-2, -2);
					cellRec.X = e.CellBounds.X + (e.CellBounds.Width - cellRec.Width) / 2;

					var brush = MainGraphStyle.UnvisitedColor.ToBrush();
					if (value.LegacyCondition != null && value.LegacyCondition.ConditioningFact != null && value.LegacyCondition.ConditioningFact.Visited)
						brush = MainGraphStyle.VisitedColor.ToBrush();

					e.Graphics.FillEllipse(
						brush,
						cellRec);

					var rec = cellRec;
					// The inner circle is inset by a quarter of the outer size on each side, so
					// 16x16 gives 8x8.
					rec.Inflate(-(cellRec.Width / 4), -(cellRec.Height / 4));

					brush = MainGraphStyle.UnvisitedColor.ToBrush();
					if (value.LegacyCondition != null && value.LegacyCondition.RequiredFactVisited)
						brush = MainGraphStyle.VisitedColor.ToBrush();

					e.Graphics.FillEllipse(brush, rec);
					e.Graphics.DrawEllipse(
						GThemeApparence.Normal.ToPen(),
						rec);
				}

				e.Handled = true;
				return;
			}

			// Button columns are drawn by the theme alone. Any other column gets default
			// background and content, then the theme overlay.
			if (column is DataGridViewButtonColumn)
			{
				GThemeApparence.DrawDataGridViewCell(dtView, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex);
				e.Handled = true;
				return;
			}

			e.PaintBackground(e.CellBounds, true);
			e.PaintContent(e.CellBounds);
			GThemeApparence.DrawDataGridViewCell(dtView, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex);
			e.Handled = true;
		}

		#endregion

		#region Fact events

		private void dgvFacts_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			var column = (sender as DataGridView).Columns[e.ColumnIndex];

			// The parent column shows the parent fact's label, and the two visited columns are
			// blanked because dgvFacts_CellPainting draws them.
			if (column == dgcFactParent)
			{
				var fact = e.Value as Fact;
				e.Value = fact == null ? string.Empty : fact.Label;
				e.FormattingApplied = true;
				return;
			}

			if (column == dgcFactVisited)
			{
				e.Value = string.Empty;
				e.FormattingApplied = true;
				return;
			}
			
			if (column == dgcFactInitialyVisited)
			{
				e.Value = string.Empty;
				e.FormattingApplied = true;
				return;
			}
		}

		private void pnlMain_VisibleChanged(object sender, EventArgs e)
		{
			// The media icon column is hidden when confidentiality is enabled; nothing changes
			// while m_application is null.
			if (m_application != null)
				dgcFactMediaIcon.Visible = !m_application.Config.IsConfidentialityEnabled;
		}

		#endregion

		#endregion

		#region UI

		#region Full

		/// <summary>
		/// Rebuilds in order: preferences, media list, facts list, then the current fact's panels.
		/// </summary>
		private void UI_Full_Refresh()
		{
			UI_Preferences_Refresh();
			UI_MediasList_Refresh();
			UI_FactsList_Rebuild();
			UI_CurrentFact_Properties_Refresh();
		}

		#endregion

		#region Preferences

		private void UI_Preferences_Refresh()
		{
			// A fresh options object is built on each refresh. With no game loaded, the property
			// grid shows its defaults.
			var preferences = new GameEditorOptions();
			if ( Engine.Model.Game != null)
			{
				const string passMask = "<Hidden>";

				preferences.Version = Engine.Model.Game.Version.ToString();
				preferences.SceneRatio = Engine.Model.Game.SceneRatio;
				preferences.GoToChapter = Engine.Model.Game.GoToChapterText;
				preferences.DefaultActionPrefix = Engine.Model.Game.DefaultActionPrintedPrefix;
				preferences.Author = Engine.Model.Game.Author;
				// Passwords are never displayed: the grid shows a fixed mask when a password is
				// set, and empty text otherwise.
				preferences.PasswordEdition = Engine.HasEditPassword ? passMask : string.Empty;
				preferences.PasswordRead = Engine.HasReadPassword ? passMask : string.Empty;
				preferences.Title = Engine.Model.Game.Title;
				preferences.Language = Engine.Model.Game.Language;
				preferences.DefaultFont = Engine.Model.DefaultFont;
			}
			ppyPreferences.SelectedObject = preferences;
		}

		#endregion

		#region Fact

		private void UI_CurrentFact_Properties_Refresh()
		{
			// The handler is unhooked so that setting the label from code is not taken as a user
			// edit.
			tbxFactLabel.TextChanged -= tbxFactLabel_TextChanged;
			tbxFactLabel.Text = Engine.CurrentFact != null ? Engine.CurrentFact.Label : string.Empty;
			tbxFactLabel.TextChanged += tbxFactLabel_TextChanged;

			HighLightFactComment();

			int start = 0;
			rtbFactDescription.Rtf = Engine.GetCurrentFactText(ref start);
			rtbFactDescription.Protect(start);

			UI_CurrentFact_ActionsList_Refresh();
			UI_CurrentFact_MediasList_Refresh();

			// With no current fact, every toggle below is unchecked.
			tsbMediaExtractMerged.Checked = Engine.CurrentFact != null && Engine.CurrentFact.MediaGenerateMerged;
			tsbInheritParentMedia.Checked = Engine.CurrentFact != null && Engine.CurrentFact.ParentInheritanceMedia;
			tsbInheritParentText.Checked = Engine.CurrentFact != null && Engine.CurrentFact.ParentInheritanceText;
			tsbInheritParentActions.Checked = Engine.CurrentFact != null && Engine.CurrentFact.ParentInheritanceActions;
			tsbStateManagement.Checked = Engine.CurrentFact != null && Engine.CurrentFact.StateManagement;
		}

		private void UI_CurrentFact_MediasList_Refresh()
		{
			bdsFactMedias.CurrentChanged -= bdsFactMedias_CurrentChanged;
			// Rebinding moves the binding source's current item, so CurrentChanged stays detached
			// until Engine's current media is selected again.
			bdsFactMedias.DataSource = Engine.GetCurrentFactMedias();
			bdsFactMedias.Select(Engine.CurrentFactMedia);
			foreach (DataGridViewRow row in dgvFactMedia.Rows)
			{
				var fact_media = row.DataBoundItem as Fact_Media;
				// Rows for inherited media are read-only.
				row.ReadOnly = Engine.Model.IsInheritedFactMedia(Engine.CurrentFact, fact_media);
			}
			bdsFactMedias.CurrentChanged += bdsFactMedias_CurrentChanged;

			// Runs after the handler is reattached, so the media property panel matches the
			// reselected row.
			UI_CurrentFact_Media_Properties_Refresh();
		}

		private void UI_CurrentFact_ActionsList_Refresh()
		{
			bdsFactActions.CurrentChanged -= bdsFactActions_CurrentChanged;
			bdsFactActions.DataSource = Engine.GetCurrentFactActions();
			bdsFactActions.Select(Engine.CurrentAction);
			foreach (DataGridViewRow row in dgvFactActions.Rows)
			{
				var action = row.DataBoundItem as Action;

				// Each row's ReadOnly is set both ways, so rows follow the inherited state for the
				// current fact.
				if (Engine.Model.IsInheritedAction(Engine.CurrentFact, action))
				{
					row.ReadOnly = true;
				}
				else
				{
					row.ReadOnly = false;
				}
			}
			bdsFactActions.CurrentChanged += bdsFactActions_CurrentChanged;
		}

		/// <summary>
		/// Selects a fact in the list without firing bdsFacts_CurrentChanged.
		/// </summary>
		private void UI_FactsList_Select(Fact fact)
		{
			bdsFacts.CurrentChanged -= bdsFacts_CurrentChanged;
			bdsFacts.Select(fact);
			bdsFacts.CurrentChanged += bdsFacts_CurrentChanged;
		}

		private void UI_FactsList_Rebuild()
		{
			bdsFacts.CurrentChanged -= bdsFacts_CurrentChanged;
			bdsFacts.DataSource = Engine.Model.Facts;
			bdsFacts.Select(Engine.CurrentFact);
			bdsFacts.CurrentChanged += bdsFacts_CurrentChanged;
		}

		private void UI_MediasList_Refresh()
		{
			bdsMedias.CurrentChanged -= bdsMedias_CurrentChanged;
			bdsMedias.DataSource = Engine.Model.Medias;
			bdsMedias.Select(Engine.CurrentMedia);
			bdsMedias.CurrentChanged += bdsMedias_CurrentChanged;

			// The image control takes the game's scene ratio, or 1 when no game is loaded.
			m_imageControl.Ratio = Engine.Model.Game != null ? Engine.Model.Game.SceneRatio : 1;
			m_imageControl.Refresh();
		}

		private void UI_CurrentFact_Actions_Select(Action action)
		{
			bdsFactActions.CurrentChanged -= bdsFactActions_CurrentChanged;
			bdsFactActions.Select(action);
			bdsFactActions.CurrentChanged += bdsFactActions_CurrentChanged;
		}

		private void UI_FactsList_Redraw()
		{
			dgvFacts.Refresh();
		}

		private void UI_FactActions_Redraw()
		{
			dgvFactActions.Refresh();
		}

		private void UI_ImageControl_Redraw()
		{
			m_imageControl.Refresh();
		}

		/// <summary>
		/// While the engine runs, allowFocusToCurrentFact makes the graph locate the current fact
		/// instead of redrawing. Otherwise withZoom picks Refresh over Redraw. Without a graph
		/// control this does nothing.
		/// </summary>
		private void UI_Graph_Redraw(bool allowFocusToCurrentFact, bool withZoom = false)
		{
			if (m_graphControl == null) return;
			if (Engine.IsRunning && allowFocusToCurrentFact) UI_Graph_Locate(Engine.CurrentFact);
			else
				if (withZoom) m_graphControl.Refresh();
				else m_graphControl.Redraw();
		}

		private void UI_Graph_Locate(G2DGraphNode node)
		{
			if (m_graphControl == null) return;
			m_graphControl.Locate(node);
		}

		private void UI_Graph_ForgetCopy()
		{
			if (m_graphControl == null) return;
			m_graphControl.Copieds.Clear();
		}

		private void UI_Graph_Select(G2DGraphNode node)
		{
			if (m_graphControl == null) return;
			m_graphControl.Selecteds.SetUnique(node);
		}

		#endregion

		#region Context

		private void UI_CurrentFact_StoreText()
		{
			// Writes the box's UnprotectedRtf back to the current fact. Callers run this before
			// anything reloads rtbFactDescription, so typed edits are kept.
			Engine.SetCurrentFactText(rtbFactDescription.UnprotectedRtf);
		}

		#endregion

		#endregion

		#region UI events

		#region Main

		private void FMMain_KeyDown(object sender, KeyEventArgs e)
		{
			// Only F10 is affected; its keypress is suppressed so it is not processed further.
			if (e.KeyData == Keys.F10)
				e.SuppressKeyPress = true;
		}

		#endregion

		#region ToolStrip Background

		private void tsbMediaExtractMerged_CheckedChanged(object sender, EventArgs e)
		{
			Engine.SetCurrentFactBookGeneratedMedia(tsbMediaExtractMerged.Checked);
			UI_Graph_Redraw(false, false);
		}

		#endregion

		#region ToolStrip Graph

		private void tsbCopy_Click(object sender, EventArgs e)
		{
			m_graphControl.CopySelecteds();
		}

		#endregion

		#region Fact events

		/// <summary>
		/// Rows with no bound Fact keep default painting. Button columns report through Handled
		/// whether the theme drew them.
		/// </summary>
		private void dgvFacts_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0) return;
			var value = dgvFacts.Rows[e.RowIndex].DataBoundItem as Fact;
			if (value == null) return;

			e.Handled = false;
			var column = dgvFacts.Columns[e.ColumnIndex];

			if (column is DataGridViewButtonColumn)
				e.Handled |= GThemeApparence.DrawDataGridViewCell(dgvFacts, e.Graphics, e.CellBounds, e.RowIndex, e.ColumnIndex);

			if (column == dgcFactVisited)
			{
                // Same centered square as the actions grid: height-sized, shrunk 2 px per side,
                // then centered horizontally.
                var rec = e.CellBounds;
                rec.Width = rec.Height;
                rec.Inflate(-2, -2);
                rec.X = e.CellBounds.X + (e.CellBounds.Width - rec.Width) / 2;

				var brush = value.Visited ? 
					MainGraphStyle.VisitedColor.ToBrush() 
					: MainGraphStyle.UnvisitedColor.ToBrush();

				e.Graphics.FillRectangle(brush, rec);
				e.Handled = true;
				return;
			}

			if (column == dgcFactInitialyVisited)
			{
                var rec = e.CellBounds;
                rec.Width = rec.Height;
                rec.Inflate(-2, -2);
                rec.X = e.CellBounds.X + (e.CellBounds.Width - rec.Width) / 2;

				var brush = value.InitialyVisited ?
					MainGraphStyle.VisitedColor.ToBrush()
					: MainGraphStyle.UnvisitedColor.ToBrush();

				e.Graphics.FillRectangle(brush, rec);
				e.Handled = true;
				return;
			}

			// Group facts show a square in the unvisited color with a square inset 3 px per side,
			// filled in the theme's normal color, giving a frame. Other facts show only the
			// background.
			if (column == dgcFactGroup)
			{
				e.PaintBackground(e.CellBounds, true);

				var rec = e.CellBounds;
				rec.Width = rec.Height;
				rec.Inflate(-2, -2);
				rec.X = e.CellBounds.X + (e.CellBounds.Width - rec.Width) / 2;

				if (Engine.Model.IsGroup(value))
				{
					var brush = MainGraphStyle.UnvisitedColor.ToBrush();

					e.Graphics.FillRectangle(brush, rec);

					rec.Inflate(-3, -3);
					brush = GThemeApparence.Normal.ToBrush();
					e.Graphics.FillRectangle(brush, rec);
				}

				e.Handled = true;
			}
		}

		#endregion

		#region Fact Media events

		private void dgvFactMedia_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			var column = (sender as DataGridView).Columns[e.ColumnIndex];
			if (e.RowIndex < 0) return;

			if (column == dgcFactMediaVisible)
			{
				var factMedia = bdsFactMedias.Current as Fact_Media;
				if (factMedia != null)
				{
					// Each click on the visibility cell cycles EditTransparency 0 → 100 → 50 → 0.
					// Any value other than 0 or 100, such as 50 or 30, goes back to 0.
					if (factMedia.EditTransparency != 0 && factMedia.EditTransparency != 100)
						factMedia.EditTransparency = 0;
					else
						if (factMedia.EditTransparency == 0)
							factMedia.EditTransparency = 100;
						else
							if (factMedia.EditTransparency == 100)
								factMedia.EditTransparency = 50;
				}
			}

			// The image control is redrawn after any content click on a data row, whatever its
			// column.
			UI_ImageControl_Redraw();
		}

		#endregion

		#region Fact events

		private void dgvFacts_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			var dgv = sender as DataGridView;
			var column = dgv.Columns[e.ColumnIndex];
			var value = dgv.Rows[e.RowIndex].DataBoundItem as Fact;

			if (value == null) return;

			if (column == dgcFactParent)
			{
				// The chooser lists the facts currently bound to the grid and starts on the fact's
				// existing parent. The fact is moved only on OK.
				m_fmFactChoice.Facts = bdsFacts.DataSource as Fact[];
				m_fmFactChoice.SelectedFact = value.ParentFact;
				if (m_fmFactChoice.ShowDialog() == DialogResult.OK)
				{
					Engine.Model.PlaceFact(value, m_fmFactChoice.SelectedFact);
					UI_Graph_Redraw(false, false);
					UI_FactsList_Redraw();
				}
				return;
			}

			if (column == dgcFactVisited)
			{
				// Visited state feeds the action grid's go icons and condition circles, so the
				// actions list is rebuilt after toggling.
				Engine.Model.ToggleVisited(value);
				UI_Graph_Redraw(false, false);
				UI_CurrentFact_ActionsList_Refresh();
				return;
			}

			if (column == dgcFactInitialyVisited)
			{
				Engine.Model.ToggleInitialyVisited(value);
				UI_Graph_Redraw(false, false);
				UI_CurrentFact_ActionsList_Refresh();
				return;
			}
		}

		#endregion

		#region Fact Action events

		/// <summary>
		/// Builds a tooltip for the media column. It names the area the action is assigned to,
		/// then, for a non-inherited action when a fact media is current, offers to assign it to
		/// that area. The two parts are joined with ". ", for example "...2: "Door". ...3:
		/// "Window"" followed by QuestionEnd.
		/// </summary>
		private void dgvFactActions_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
		{
			if (e.RowIndex < 0) return;
			if (Engine == null) return;
			var dtView = sender as DataGridView;
			var column = dtView.Columns[e.ColumnIndex];
			var value = dtView.Rows[e.RowIndex].DataBoundItem as Action;

			if (value == null) return;
			if (column == dgcActionFactMedia)
			{
				e.ToolTipText = string.Empty;
				if (value.FactMedia != null)
				{
					e.ToolTipText = Translations.ActionAssignedToArea + " " + value.FactMedia.InheritedNumber + ": \"" + value.FactMedia.Label + "\"";
				}
				if (!Engine.Model.IsInheritedAction(Engine.CurrentFact, value) && Engine.CurrentFactMedia != null)
				{
					if (!string.IsNullOrEmpty(e.ToolTipText)) e.ToolTipText += ". ";
					e.ToolTipText += Translations.AssignActionToArea + " " + Engine.CurrentFactMedia.InheritedNumber + ": \"" + Engine.CurrentFactMedia.Label + "\"" + Translations.QuestionEnd;
				}
			}
		}

		#endregion

		#endregion

		#region Private function methods

		/// <summary>
		/// Text is stored before the restart. The list is then resynced without events, panels
		/// refresh, the graph selection is cleared, and the graph redraws with focus on the
		/// starting fact.
		/// </summary>
		private void tsbStartFromBeginning_Click(object sender, EventArgs e)
		{
			UI_CurrentFact_StoreText();
			Engine.StartFromBeginning();
			UI_FactsList_Select(Engine.CurrentFact);
			UI_CurrentFact_Properties_Refresh();
			UI_FactsList_Redraw();
			UI_Graph_Select(null);
			UI_Graph_Redraw(true, false);
		}

		private void tsbStateManagement_Click(object sender, EventArgs e)
		{
			// Applies the button's checked state to the current fact, then redraws the graph
			// without moving focus.
			Engine.SetCurrentFactStateManagement(tsbStateManagement.Checked);
			UI_Graph_Redraw(false, false);
		}

		#endregion
	}

}
