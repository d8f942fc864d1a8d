/*
 * Event handlers of the main editor form: they turn graph-surface clicks, toolbar buttons and
 * application lifecycle events into calls on the engine and its model, then refresh the parts of
 * the UI that changed. The checked graph tool button decides the surface mode. When a node is
 * targeted, it also decides which operation runs on the current selection. Most data-changing
 * handlers first call UI_CurrentFact_StoreText, so text typed for the current fact is kept before
 * that fact changes. Pasting copies facts, places them, then copies actions and then conditions,
 * mapping each original to its copy. Panel sizes are written to and read from the application
 * config.
 */
namespace PELSAVIA.Editor
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Gnerx.AppFramework;
	using Gnerx.Tools.Collection;
	using Gnerx.Tools.Collection.Graph;
	using Gnerx.Tools.Control.WinForm;
	using Gnerx.Tools.Geometry;
	using Gnerx.Tools.Presentation;
	using PELSAVIA.Core;
	using PELSAVIA.Core.Data;
	using PELSAVIA.Editor.Properties;
	using PELSAVIA.Editor.Resources;
	using PELSAVIA.Editor.Viewer;
	using Action = PELSAVIA.Core.Data.Action;
	using Activator = PELSAVIA.Core.Data.Activator;

	partial class FMMain
	{
		/// <summary>
		/// Applies the checked tool to the targeted node together with the current selection. The
		/// branches only set flags; the refreshes they ask for run once at the end, in a fixed
		/// order. The as casts turn a null or non-matching target into null.
		/// </summary>
		private void m_graphControl_OnNodeTargeted(G2DGraphNode targetedNode, GPoint position, ref bool graphRefreshNeeded)
		{
			// Stored before any engine call, because creating, pasting or linking can change which
			// fact is current.
			this.UI_CurrentFact_StoreText();

			// Each flag asks for one refresh after all tool branches ran, so a refresh runs at
			// most once per click.
			bool editPanelNeedsRefresh = false;
			bool actionsNeedRefresh = false;
			bool actionDescriptionNeedsEdit = false;
			bool focusOnEditPanel = false;
			bool factsListNeedsRefresh = false;

			// Shifts the click point up and left by 10 in each axis; for example, a click at (110,
			// 60) becomes (100, 50) for creation, paste and placement.
			position.Offset(-10, -10);
			if (this.tsbCreateFact.Checked)
			{
				// The new fact goes under the targeted fact, or under null if the target is not a
				// fact. The graph is selected and redrawn here, so graphRefreshNeeded is cleared
				// to stop the caller redrawing again. Focus then moves to the label box so the new
				// fact can be named at once.
				this.Engine.CreateFact(targetedNode as Fact, position);
				factsListNeedsRefresh = true;
				editPanelNeedsRefresh = true;
				focusOnEditPanel = true;
				this.UI_Graph_SelectCurrentFact();
				this.UI_Graph_Redraw(true, false);
				graphRefreshNeeded = false;
			}
			if (this.tsbPaste.Checked)
			{
				// Same refresh pattern as creation, but focus stays where it is because pasted
				// facts already carry labels.
				this.Paste(targetedNode, position);
				factsListNeedsRefresh = true;
				editPanelNeedsRefresh = true;
				focusOnEditPanel = false;
				this.UI_Graph_SelectCurrentFact();
				this.UI_Graph_Redraw(true, false);
				graphRefreshNeeded = false;
			}
			if (this.tsbCreateAction.Checked)
			{
				// Every selected node is paired with the target, and the pair's types pick the
				// operation: action or condition onto a fact sets the destination; fact onto
				// action or condition sets the source; fact onto fact creates an action. Pairs
				// that match no branch are ignored.
				foreach (G2DGraphNode node in m_graphControl.Selecteds.Nodes)
				{
					if (node is Action && targetedNode is Fact)
					{
						this.Engine.Model.SetActionDestination(node as Action, targetedNode as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Condition && targetedNode is Fact)
					{
						this.Engine.Model.SetActionDestination((node as Condition).Action, targetedNode as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Fact && targetedNode is Fact)
					{
						this.Engine.CreateAction(node as Fact, targetedNode as Fact);
						actionsNeedRefresh = true;
						// Only a newly created action opens its description cell for editing at
						// the end of the handler.
						actionDescriptionNeedsEdit = true;
						graphRefreshNeeded = true;
					}
					else if (node is Fact && targetedNode is Action)
					{
						this.Engine.Model.SetActionSource(targetedNode as Action, node as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Fact && targetedNode is Condition)
					{
						this.Engine.Model.SetActionSource((targetedNode as Condition).Action, node as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
				}
			}
			if (this.tsbCreateCondition.Checked)
			{
				// The same pairing for conditions: action and fact in either order adds a
				// condition, and condition and fact in either order sets its conditioning fact.
				foreach (G2DGraphNode node in m_graphControl.Selecteds.Nodes)
				{
					if (node is Action && targetedNode is Fact)
					{
						this.Engine.Model.AddCondition(node as Action, targetedNode as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Fact && targetedNode is Action)
					{
						this.Engine.Model.AddCondition(targetedNode as Action, node as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Condition && targetedNode is Fact)
					{
						this.Engine.Model.SetConditioningFact(node as Condition, targetedNode as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
					else if (node is Fact && targetedNode is Condition)
					{
						this.Engine.Model.SetConditioningFact(targetedNode as Condition, node as Fact);
						actionsNeedRefresh = true;
						graphRefreshNeeded = true;
					}
				}
			}
			// Fact onto fact creates an activator; an activator onto a fact, or a fact onto an
			// activator, sets one of its two ends.
			if (this.tsbCreateActivator.Checked)
			{
				foreach (G2DGraphNode node in m_graphControl.Selecteds.Nodes)
				{
					if (node is Fact && targetedNode is Fact)
					{
						this.Engine.Model.CreateActivator(node as Fact, targetedNode as Fact);
					}
					else if (node is Activator && targetedNode is Fact)
					{
						this.Engine.Model.SetActivatorActivatedFact(node as Activator, targetedNode as Fact);
					}
					else if (node is Fact && targetedNode is Activator)
					{
						this.Engine.Model.SetActivatorActivatingFact(targetedNode as Activator, node as Fact);
					}
				}
				// Set after the loop, so these refreshes run even when no selected pair matched.
				actionsNeedRefresh = true;
				graphRefreshNeeded = true;
			}
			if (this.tsbPlace.Checked)
			{
				// Keeps the selection's layout: each node lands at the click point plus its offset
				// from the first selected node. For example, with nodes at (50, 50) and (80, 70)
				// and a click at (210, 110), shifted to (200, 100), they land at (200, 100) and
				// (230, 120).
				GPoint origin = m_graphControl.Selecteds.FirstNodeOrigin;
				foreach (SelectedStruct item in m_graphControl.Selecteds.NodeStructs)
				{
					this.Engine.PlaceFact(item.Node as Fact, targetedNode as Fact, position + (item.Origin - origin));
				}
				editPanelNeedsRefresh = true;
				graphRefreshNeeded = true;
			}

			// Facts list first, then properties, then actions list, so the later panels read the
			// rebuilt state.
			if (factsListNeedsRefresh)
			{
				this.UI_FactsList_Rebuild();
			}
			if (editPanelNeedsRefresh)
			{
				this.UI_CurrentFact_Properties_Refresh();
			}
			if (actionsNeedRefresh)
			{
				this.UI_CurrentFact_ActionsList_Refresh();
			}
			if (focusOnEditPanel)
			{
				tbxFactLabel.SelectAll();
				tbxFactLabel.Focus();
			}
			if (actionDescriptionNeedsEdit)
			{
				// Moves to the description cell of the current row, or to no cell when there is no
				// current row. BeginEdit(true) then selects the cell's existing text.
				dgvFactActions.CurrentCell = dgvFactActions.CurrentRow != null ? dgvFactActions[dgcActionsDescription.Index, dgvFactActions.CurrentRow.Index] : null;
				if (dgvFactActions.CurrentCell != null)
				{
					dgvFactActions.BeginEdit(true);
				}
			}

			// Returns to the select tool, so each targeting tool acts on one click and must be
			// chosen again.
			this.tsbSelect.PerformClick();
		}

		/// <summary>
		/// Paste in editor at any position.
		/// </summary>
		/// <param name="targetedNode">can be null</param>
		private void Paste(G2DGraphNode targetedNode, GPoint position)
		{
			// The first copied item is the reference point, and every pasted item keeps its offset
			// from it. With nothing copied, the loops below never run, so the null origin is not
			// read.
			SelectedStruct origin = m_graphControl.Copieds.Count > 0 ? m_graphControl.Copieds[0] : null;

			// Maps each original node to its copy. Later passes call Get with the original as its
			// second argument, so a parent, source or destination outside the pasted set is looked
			// up as itself.
			GDictionary<G2DGraphNode, G2DGraphNode> data = new GDictionary<G2DGraphNode, G2DGraphNode>();
			foreach (SelectedStruct struc in m_graphControl.Copieds)
			{
				// For example, with the reference at (40, 40), an item at (100, 70) and a paste at
				// (300, 200), the item goes to (360, 230).
				GPoint position2 = position + GSize.FromPoints(struc.Origin, origin.Origin);
				if (struc.Node is Fact)
				{
					Fact fact = struc.Node as Fact;
					// Created under the target first; the second pass moves it under its parent's
					// copy when that parent was copied too.
					Fact factCopy = this.Engine.CreateFact(targetedNode as Fact, position2);
					if (factCopy != null)
					{
						// dictionnary stores copied Fact for caching
						data.Add(fact, factCopy);
						factCopy.Label = fact.Label + " (copy)";
						factCopy.DirectRtfText = fact.DirectRtfText;
					}
				}
			}
			// Runs only after every fact is copied, so a parent that appears later in the copied
			// list is already in the map.
			foreach (SelectedStruct struc in m_graphControl.Copieds)
			{
				if (struc.Node is Fact)
				{
					Fact originFact = struc.Node as Fact;
					Fact factCopy = data[originFact] as Fact;
					Fact parentFact = data.Get(originFact.ParentFact, originFact.ParentFact) as Fact;
					this.Engine.Model.PlaceFact(factCopy, parentFact);
				}
			}
			// Actions come after all facts, so their source and destination resolve to the copies.
			foreach (SelectedStruct struc in m_graphControl.Copieds)
			{
				GPoint position2 = position + GSize.FromPoints(struc.Origin, origin.Origin);
				if (struc.Node is Action)
				{
					Action action = struc.Node as Action;
					Fact sourceCopy = data.Get(action.SourceFact, action.SourceFact) as Fact;
					Fact destCopy = data.Get(action.DestinationFact, action.DestinationFact) as Fact;
					Action actionCopy = this.Engine.Model.CreateAction(sourceCopy, destCopy);
					if (actionCopy != null)
					{
						// dictionnary stores copied Action for caching
						data.Add(action, actionCopy);
						actionCopy.Position = position2;
						actionCopy.Description = action.Description;
						actionCopy.PrintedPrefix = action.PrintedPrefix;
					}
				}
			}
			// Conditions come last because they attach to copied actions and to copied
			// conditioning facts.
			foreach (SelectedStruct struc in m_graphControl.Copieds)
			{
				GPoint position2 = position + GSize.FromPoints(struc.Origin, origin.Origin);
				if (struc.Node is Condition)
				{
					Condition condition = struc.Node as Condition;
					Action actionCopy = data.Get(condition.Action, condition.Action) as Action;
					Fact conditioningFactCopy = data.Get(condition.ConditioningFact, condition.ConditioningFact) as Fact;

					Condition conditionCopy = this.Engine.Model.AddCondition(actionCopy, conditioningFactCopy);
					if (conditionCopy != null)
					{
						// dictionnary stores copied Condition for caching
						data.Add(condition, conditionCopy);
						conditionCopy.Position = position2;
					}
				}
			}
		}

		/// <summary>
		/// Selecting an action or condition makes its source fact current and marks the action as
		/// current within it. Only selecting a fact rebuilds the facts list.
		/// </summary>
		private void m_graphControl_OnNodeSelected(G2DGraphNode node, GPoint point, ref bool refreshNeeded)
		{
			this.UI_CurrentFact_StoreText();

			if (node is Fact)
			{
				Fact fact = node as Fact;
				this.Engine.SetCurrentFact(fact);
				this.UI_FactsList_Rebuild();
				this.UI_CurrentFact_Properties_Refresh();
				refreshNeeded = true;
			}
			else if (node is Action)
			{
				Action action = node as Action;
				this.Engine.SetCurrentFact(action.SourceFact);
				this.Engine.SetCurrentFactAction(action);
				this.UI_CurrentFact_Properties_Refresh();
				refreshNeeded = true;
			}
			else if (node is Condition)
			{
				Condition condition = node as Condition;
				this.Engine.SetCurrentFact(condition.SourceFact);
				this.Engine.SetCurrentFactAction(condition.Action);
				this.UI_CurrentFact_Properties_Refresh();
				refreshNeeded = true;
			}
		}

		/// <summary>The image panel's height while docked Top; Mono does not give it back after a view docked it Fill.</summary>
		private int m_factImageHeight;

		/// <summary>
		/// Shows and docks panels for the chosen view: Graph shows only the graph; General shows
		/// the graph with the right-hand edit panel; Media fills the form with the image panel;
		/// Redaction fills it with the description. In player mode the layout is left as it is.
		/// </summary>
		private void m_groupViews_OnSelectedChanged(ToolStripItem previousItem, ToolStripItem newItem)
		{
			if (m_application.Config.IsPlayer)
				return;
			// Height is recorded only while docked Top; under Fill it is the view's full size, not
			// the user's chosen height.
			if (this.pnlFactImage.Dock == DockStyle.Top)
				m_factImageHeight = this.pnlFactImage.Height;

			if (newItem == tlsViewGraph)
			{
				// In graph-only view the inner docking is left as the previous view set it; only
				// the right side is hidden.
				pnlGraphMain.Visible = true;
				splRigthPanel.Visible = false;
				tlsRightPanelRetractable.Visible = false;
				pnlRightPanel.Visible = false;
			}
			else if (newItem == tlsViewGeneral)
			{
				this.pnlGraphMain.Visible = true;
				this.splRigthPanel.Visible = true;
				this.tlsRightPanelRetractable.Visible = true;
				this.splFactImageDescription.Visible = true;
				this.splFactActionsDescription.Visible = true;
				this.pnlRightPanel.Visible = true;
				this.pnlRightPanel.Dock = DockStyle.Right;
				this.rtbFactDescription.Visible = true;
				this.rtbFactDescription.Dock = DockStyle.Fill;
				this.tlsFactActions.Visible = true;
				this.tlsFactActions.Dock = DockStyle.Top;
				this.pnlFactImage.Visible = true;
				this.pnlFactImage.Dock = DockStyle.Top;
				// Mono first hands the panel its filled size back; the height is set after it.
				Application.DoEvents();
				this.pnlFactImage.Height = m_factImageHeight;
				this.pnlFactActions.Visible = true;
				this.pnlFactActions.Dock = DockStyle.Bottom;
			}
			else if (newItem == tlsViewMedia)
			{
				this.pnlGraphMain.Visible = false;
				this.splRigthPanel.Visible = false;
				this.tlsRightPanelRetractable.Visible = false;
				this.splFactImageDescription.Visible = false;
				this.splFactActionsDescription.Visible = false;
				this.pnlRightPanel.Visible = true;
				// The right panel takes the whole form, and the image panel fills it, because the
				// graph and splitters are hidden.
				this.pnlRightPanel.Dock = DockStyle.Fill;
				this.rtbFactDescription.Visible = false;
				this.rtbFactDescription.Dock = DockStyle.Fill;
				this.tlsFactActions.Visible = false;
				this.tlsFactActions.Dock = DockStyle.Top;
				this.pnlFactImage.Visible = true;
				this.pnlFactImage.Dock = DockStyle.Fill;
				this.pnlFactActions.Visible = false;
				this.pnlFactActions.Dock = DockStyle.Bottom;
			}
			else if (newItem == tlsViewRedaction)
			{
				this.pnlGraphMain.Visible = false;
				this.splRigthPanel.Visible = false;
				this.tlsRightPanelRetractable.Visible = false;
				this.splFactImageDescription.Visible = false;
				this.splFactActionsDescription.Visible = false;
				this.pnlRightPanel.Visible = true;
				// Same as the media view, but the description box fills the panel and the image is
				// hidden.
				this.pnlRightPanel.Dock = DockStyle.Fill;
				this.rtbFactDescription.Visible = true;
				this.rtbFactDescription.Dock = DockStyle.Fill;
				this.tlsFactActions.Visible = false;
				this.tlsFactActions.Dock = DockStyle.Top;
				this.pnlFactImage.Visible = false;
				this.pnlFactImage.Dock = DockStyle.Fill;
				this.pnlFactActions.Visible = false;
				this.pnlFactActions.Dock = DockStyle.Bottom;
			}
		}

		/// <summary>
		/// Gives every DataGridView and ToolStrip the same look and behaviour when it is
		/// initialised. Grids select whole rows one at a time, enter edit mode on entry, and use
		/// Tab to leave the grid.
		/// </summary>
		private void m_application_OnControlInitialization(System.Windows.Forms.Control control)
		{
			// APPEARANCE ARBITRARY DEFAULTS:
			if (control is DataGridView)
			{
				DataGridView grid = control as DataGridView;
				grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
				grid.AllowUserToAddRows = false;
				grid.AllowUserToOrderColumns = false;
				grid.AllowUserToResizeRows = false;
				grid.EditMode = DataGridViewEditMode.EditOnEnter;
				grid.RowHeadersVisible = false;
				grid.MultiSelect = false;
				grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				// Hooks the handler below, so check box, combo box and button cells commit as soon
				// as they change.
				grid.CurrentCellDirtyStateChanged += new EventHandler(l_dataGridView_CurrentCellDirtyStateChanged);
				grid.RowTemplate.Height = 20;
				grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
				grid.StandardTab = true;
			}
			if (control is ToolStrip)
				CtlFlatToolstripRenderer.ApplyTo(control as ToolStrip);
		}

		/// <summary>
		/// A DataGridView keeps a changed check box or combo value uncommitted until the cell is
		/// left; committing on the dirty event makes the change reach the data at once. Other
		/// column types keep the normal commit on leaving the cell.
		/// </summary>
		private void l_dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			DataGridView grid = sender as DataGridView;
			if (grid.IsCurrentCellDirty)
			{
				DataGridViewColumn column = grid.CurrentCell.OwningColumn;
				if (column is DataGridViewCheckBoxColumn || column is DataGridViewComboBoxColumn || column is DataGridViewButtonColumn)
				{
					// send data immediately:
					grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
					if (column == this.dgcFactVisited)
					{
						// fact properties have been changed, so we refresh the actions list and the graph
						this.UI_CurrentFact_ActionsList_Refresh();
						this.UI_Graph_Redraw(false, false);
					}
					if (column == this.dgcActionConditionVisited)
					{
						// condition properties have been changed
						this.UI_FactActions_Redraw();
					}
				}
			}
		}

		/// <summary>
		/// The view group goes back to its default before sizes are read, so the saved sizes come
		/// from that view's docking rather than a Fill-docked view.
		/// </summary>
		private void m_application_OnSaveConfig()
		{
			m_groupViews.SelectDefault();
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutEditPanelWidth, pnlRightPanel.Width);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutEditPanelFactImagePanelHeight, pnlFactImage.Height);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutEditPanelFactDescriptionPanelHeight, rtbFactDescription.Height);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutEditPanelFactMediaPanelWidth, dgvFactMedia.Width);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutFactsListPanelWidth, pnlLeftPanel.Width);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutPropertiesListPanelHeight, pnlLeftPanelProperties.Height);
			m_application.Config.SetInt(Properties.Resources.ConfigLayoutEditPanelFactActionPanelHeight, pnlFactActions.Height);
		}

		private void m_application_OnApplyConfig()
		{
			m_application.Config.Conditions = Translations.Conditions;
			
			m_application.Config.WebSiteUrl = Properties.Resources.WebSiteUrl;
			m_application.Config.ProjectUrl = Properties.Resources.ProjectUrl;
			m_application.Config.CommunityUrl = Properties.Resources.CommunityUrl;
			m_application.Config.FollowUrl = Properties.Resources.FollowUrl;
			m_application.Config.DonationUrl = Properties.Resources.DonationUrl;

			m_application.Config.Logo = global::PELSAVIA.Editor.Properties.Resources.logo;

			// The destination column shows only with the advanced panel; the conditioning-fact and
			// condition-visited columns stay hidden.
			this.dgcActionDestinationFact.Visible = this.Engine.ConfigShowAdvancedPanel;
			this.dgcActionConditioningFact.Visible = false;
			this.dgcActionConditionVisited.Visible = false;

			// Each size is read with three numbers after its key, such as 100, 500 and 300 for the
			// image height; both side panels pass their retractable toolstrip's width as the
			// first.
			pnlRightPanel.Width = m_application.Config.GetInt(Properties.Resources.ConfigLayoutEditPanelWidth, tlsRightPanelRetractable.Width, 700, 550);
			pnlFactImage.Height = m_application.Config.GetInt(Properties.Resources.ConfigLayoutEditPanelFactImagePanelHeight, 100, 500, 300);
			pnlFactActions.Height = m_application.Config.GetInt(Properties.Resources.ConfigLayoutEditPanelFactActionPanelHeight, 100, 700, 100);
			rtbFactDescription.Height = m_application.Config.GetInt(Properties.Resources.ConfigLayoutEditPanelFactDescriptionPanelHeight, 100, 500, 300);
			dgvFactMedia.Width = m_application.Config.GetInt(Properties.Resources.ConfigLayoutEditPanelFactMediaPanelWidth, 100, 500, 100);
			pnlLeftPanel.Width = m_application.Config.GetInt(Properties.Resources.ConfigLayoutFactsListPanelWidth, tlsLeftPanelRetractable.Width, 700, 330);
			pnlLeftPanelProperties.Height = m_application.Config.GetInt(Properties.Resources.ConfigLayoutPropertiesListPanelHeight, 100, 700, 330);

			// Rebuilt last, so the filter menu matches the graph view present after the config is
			// applied.
			UI_Graph_Filters_Definitions_Update();
		}

		/// <summary>
		/// Rebuilds the filter drop-down from the graph view. It stays empty and disabled when
		/// there is no control or view, and is enabled only if the view reports at least one filter
		/// id. Each item keeps its id in Tag and toggles its own check mark.
		/// </summary>
		private void UI_Graph_Filters_Definitions_Update()
		{
			this.tsbGraphDisplayFilters.DropDownItems.Clear();
			this.tsbGraphDisplayFilters.Enabled = false;
			if (m_graphControl != null && m_graphControl.View != null)
			{
				GraphView view = m_graphControl.View as GraphView;
				int[] ids = view.GetFilterIds();
				if (ids.Length > 0)
					this.tsbGraphDisplayFilters.Enabled = true;
				foreach (int id in ids)
				{
					ToolStripMenuItem item = new ToolStripMenuItem(view.GetFilterName(id));
					this.tsbGraphDisplayFilters.DropDownItems.Add(item);
					item.Checked = view.IsFilterActivated(id);
					item.CheckOnClick = true;
					item.Tag = id;
				}
			}
		}

		/// <summary>
		/// Both counters start at 1 and are passed by reference, so GetInheritedShapesOfFact can
		/// advance them as it gathers shapes for the current fact.
		/// </summary>
		private G2DSceneShape[] m_imageControl_OnGet2DSceneShapes()
		{
			List<G2DSceneShape> shapes = new List<G2DSceneShape>();
			int cptFrames = 1;
			int cptshapes = 1;
			this.Engine.GetInheritedShapesOfFact(shapes, this.Engine.CurrentFact, this.m_imageControl.FactMedias.List as Fact_Media[], ref cptFrames, ref cptshapes);
			return shapes.ToArray();
		}

		private void m_application_OnFileNew()
		{
			// reset things
			UI_Full_Refresh();
			UI_Graph_Select(null);
			UI_Graph_ForgetCopy();
		}

		/// <summary>
		/// Locating the current fact waits for the finished event, when the new file's content
		/// exists.
		/// </summary>
		private void m_application_OnFileNewFinished()
		{
			this.UI_Graph_Locate(this.Engine.CurrentFact);
		}

		/// <summary>
		/// Opening resets the view and the copy buffer like a new file, and also centres on the
		/// current fact and clears the media form.
		/// </summary>
		private void m_application_OnFileOpen()
		{
			// reset things
			UI_Full_Refresh();
			UI_Graph_Select(null);
			UI_Graph_ForgetCopy();

			UI_Graph_Locate(this.Engine.CurrentFact);
			m_fmMedia.Clear();
		}

		/// <summary>
		/// Switches back to the select tool first, so no creation tool stays active on an empty
		/// document.
		/// </summary>
		private void m_application_OnFileClose()
		{
			tsbSelect.PerformClick();
			UI_Full_Refresh();
			UI_Graph_Select(null);
			UI_Graph_ForgetCopy();
			UI_Graph_Redraw(false, true);
			m_fmMedia.Clear();
		}

		private void m_application_OnFilePrint()
		{
			// Generation is requested under the name "Printer".
			this.Engine.Generator.Generate("Printer");
		}

		private void FMMain_MouseWheel(object sender, MouseEventArgs e)
		{
			// Zoom steps by a tenth of the wheel delta; for example, a delta of 120 gives 12, and
			// a delta of -120 gives -12.
			m_graphControl.ZoomToMouse(1, 400, (int)(e.Delta * 0.1));
		}

		/// <summary>
		/// Unchecks all seven tool buttons and checks the clicked one. The select tool gives
		/// ManipulateSelections; every other tool gives TargetNodes, which routes clicks to the
		/// targeting handler.
		/// </summary>
		private void tsbModifyGraph_Click(object sender, EventArgs e)
		{
			// check or uncheck tools:
			G2DGraphSurfaceMode mode = G2DGraphSurfaceMode.ManipulateSelections;
			this.tsbCreateFact.Checked = false;
			this.tsbCreateAction.Checked = false;
			this.tsbCreateCondition.Checked = false;
			this.tsbCreateActivator.Checked = false;
			this.tsbSelect.Checked = false;
			this.tsbPlace.Checked = false;
			this.tsbPaste.Checked = false;
			(sender as ToolStripButton).Checked = true;

			if (this.tsbCreateFact.Checked) mode = G2DGraphSurfaceMode.TargetNodes;
			if (this.tsbCreateAction.Checked) mode = G2DGraphSurfaceMode.TargetNodes;
			if (this.tsbCreateCondition.Checked) mode = G2DGraphSurfaceMode.TargetNodes;
			if (this.tsbCreateActivator.Checked) mode = G2DGraphSurfaceMode.TargetNodes;
			if (this.tsbSelect.Checked) mode = G2DGraphSurfaceMode.ManipulateSelections;
			if (this.tsbPlace.Checked) mode = G2DGraphSurfaceMode.TargetNodes;
			if (this.tsbPaste.Checked) mode = G2DGraphSurfaceMode.TargetNodes;

			this.m_graphControl.SetMode(mode);
		}

		private void tsbZoomFit_Click(object sender, EventArgs e)
		{
			this.m_graphControl.ZoomFit();
		}

		private void tsbRemove_Click(object sender, EventArgs e)
		{
			this.UI_CurrentFact_StoreText();
			// When Delete returns false, nothing was removed and the UI is left untouched.
			if (!this.Engine.Delete(m_graphControl.Selecteds.Nodes)) return;
			this.UI_FactsList_Rebuild();
			this.UI_CurrentFact_Properties_Refresh();
			this.UI_Graph_SelectCurrentFact();
			this.UI_Graph_Redraw(true, false);
		}

		private void tsbZoom100_Click(object sender, EventArgs e)
		{
			this.m_graphControl.ZoomAndCenter();
		}

		private void tsbResetFromBeginning_Click(object sender, EventArgs e)
		{
			this.UI_CurrentFact_StoreText();
			// After a restart the current fact may differ, so the facts list, properties and graph
			// are all reselected and redrawn.
			this.Engine.RestartGame();
			this.UI_FactsList_Select(this.Engine.CurrentFact);
			this.UI_CurrentFact_Properties_Refresh();
			this.UI_FactsList_Redraw();
			this.UI_Graph_Select(null);
			this.UI_Graph_Redraw(true, false);
		}

		private void tsbVisited_Click(object sender, EventArgs e)
		{
			this.UI_CurrentFact_StoreText();
			// Acts on every selected element, not only the current fact, then redraws without
			// rebuilding the lists.
			this.Engine.Model.ToggleVisited(m_graphControl.Selecteds.Elements);
			this.UI_CurrentFact_Properties_Refresh();
			this.UI_FactsList_Redraw();
			this.UI_Graph_Redraw(false, false);
		}

		private void tsbShallBeVisited_Click(object sender, EventArgs e)
		{
			this.UI_CurrentFact_StoreText();
			// Same flow as the visited toggle, applied to the initial visited state.
			this.Engine.Model.ToggleInitialyVisited(m_graphControl.Selecteds.Elements);
			this.UI_CurrentFact_Properties_Refresh();
			this.UI_FactsList_Redraw();
			this.UI_Graph_Redraw(false, false);
		}

		private void tsbLocateCurrentFact_Click(object sender, EventArgs e)
		{
			// Text is stored before moving the view, as in the other tool handlers.
			this.UI_CurrentFact_StoreText();
			this.UI_Graph_Locate(this.Engine.CurrentFact);
		}
	}
}
