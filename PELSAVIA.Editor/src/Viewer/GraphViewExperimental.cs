/*
 * Renders a graph of facts, actions and conditions from the engine's model onto a G2DGraphSurface.
 * Each node and edge is coloured by its visited, authorized and current state, and diagnostics
 * such as unreachable facts or missing destinations are marked with a surrounding spot. A draw
 * pass runs StartDraw, then the shape, text and edge callbacks, then EndDraw. StartDraw resets the
 * shared m_statistics counters, DrawNodeShape increments them per node, and EndDraw prints them
 * along with the tooltip for the node under the mouse. Six toggleable filters, read through
 * IsFilterActivated, decide which warnings, condition links, condition texts, inheritance flags
 * and statistics appear.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Winform;
using Gnerx.Tools.Text;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Viewer
{
	public class GraphViewExperimental : GraphView
	{
		/// <summary>
		/// Each id here is registered in BuildFiltersInternal, named in GetFilterName and queried
		/// through IsFilterActivated by the drawing and text methods.
		/// </summary>
		public static class GraphFilterId
		{
			public const int ConditionLinks = 0;
			public const int ConditionTexts = 1;
			public const int Statistics = 2;
			public const int WarningEmptyElements = 3;
			public const int Errors = 4;
			public const int Inheritances = 5;
		}

		#region Properties

		/// <summary>
		/// Display name and identifier of this view, both returned as constants on every call.
		/// </summary>
		public override string Name { get { return "PELSAVIA Native 2015"; } }
		public override string Id { get { return "pelsavia.native.2015"; } }

		#endregion

		#region Constructors

		public GraphViewExperimental(Engine engine)
			: base(engine)
		{
		}

		#endregion

		#region viewer override

		/// <summary>
		/// Registers the six filters with their default state: all are on except Inheritances, so
		/// fact labels carry no inheritance flags until that filter is enabled.
		/// </summary>
		protected override void BuildFiltersInternal()
		{
			AddFilter(GraphFilterId.ConditionLinks, true);
			AddFilter(GraphFilterId.ConditionTexts, true);
			AddFilter(GraphFilterId.Statistics, true);
			AddFilter(GraphFilterId.WarningEmptyElements, true);
			AddFilter(GraphFilterId.Errors, true);
			AddFilter(GraphFilterId.Inheritances, false);
		}

		/// <summary>
		/// Thickness, before zoom, of the frame of a group fact. DrawNodeShape insets the group
		/// rectangle by this value, and the point Contains test uses the same inset, so the
		/// clickable frame matches the drawn one; changing it moves both.
		/// </summary>
		public override int GroupBorderSize
		{
			get
			{
				return 14;
			}
		}

		#endregion

		#region Graph override

		/// <summary>
		/// Resets the counters at the start of each pass; without this the tallies made in
		/// DrawNodeShape would accumulate across redraws.
		/// </summary>
		public override void StartDraw(G2DGraphSurface surface)
		{
			// clear stats
			m_statistics.Clear();
		}

		/// <summary>
		/// Returns the translated label for a filter id, or an empty string for an id that is not
		/// in GraphFilterId.
		/// </summary>
		public override string GetFilterName(int id)
		{
			if (id == GraphFilterId.ConditionLinks) return Translations.GraphFilterConditionLinks;
			if (id == GraphFilterId.ConditionTexts) return Translations.GraphFilterConditionTexts;
			if (id == GraphFilterId.Statistics) return Translations.GraphFilterStatistics;
			if (id == GraphFilterId.WarningEmptyElements) return Translations.GraphFilterWarningEmptyElements;
			if (id == GraphFilterId.Errors) return Translations.GraphFilterErrors;
			if (id == GraphFilterId.Inheritances) return Translations.GraphFilterInheritances;
			return string.Empty;
		}



		/// <summary>
		/// Draws a node's body according to its type and, in the same call, tallies it into
		/// m_statistics, so the numbers shown by EndDraw cover only nodes whose shape was drawn.
		/// For each type several checks may set spotColor; a later check overwrites an earlier one,
		/// so the last matching check decides the spot colour.
		/// </summary>
		public override void DrawNodeShape(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
		{
			// Other node types are neither drawn nor counted.
			if (!IsValidNode(node)) return;

			// process selection
			bool isSelected = surface.IsSelected(node);

			// process current
			bool isCurrent = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);

			// other
			// process styles
			int borderWidth = 1;
			// Transparent defaults: an unselected node keeps an invisible border, and a spot
			// colour left at Transparent shows nothing.
			Color fillColor = Color.Transparent;
			Color borderColor = Color.Transparent;
			Color spotColor = Color.Transparent;
			// The alternate line style is set only by the empty-text checks and is never reset by
			// later checks, so an empty, unreachable fact gets an alternate-styled spot in
			// UnreachableColor.
			GLineStyle spotLineStyle = GLineStyle.Norm;

			// selected ?
			if (isSelected)
				borderColor = MainGraphStyle.SelectedBorderColor;

			if (node is Fact)
			{
				m_statistics.Facts++;

				Fact fact = node as Fact;
				// modify style
				// empty text and label warning
				bool isFactTextEmpty = m_engine.Model.IsTextEmpty(fact);
				bool isFactLabelEmpty = m_engine.Model.IsLabelEmpty(fact);
				bool isFactComment = m_engine.Model.HasComment(fact);
				bool isUnreachable = m_engine.Model.IsUnreachable(fact);
				bool isImpasse = m_engine.Model.IsImpasse(fact);
				bool isGroup = m_engine.Model.IsGroup(fact);

				// A fact whose text and label are both empty is counted once.
				if (isFactTextEmpty || isFactLabelEmpty) m_statistics.EmptyFacts++;

				if (isFactTextEmpty)
				{
					spotColor = MainGraphStyle.TextEmptyColor;
					spotLineStyle = GLineStyle.Alternate;
				}

				// An empty label overrides the empty-text colour, and the impasse, unreachable and
				// comment checks below override in turn. Example: an unreachable fact that has a
				// comment shows CommentColor.
				if (isFactLabelEmpty)
				{
					spotColor = MainGraphStyle.LabelEmptyColor;
					spotLineStyle = GLineStyle.Alternate;
				}

				// An impasse counts as a possible end only when the fact is reachable;
				// GetTooltipText applies the same rule.
				if (!isUnreachable && isImpasse)
				{
					m_statistics.PossibleEndFacts++;
					spotColor = MainGraphStyle.ImpasseColor;
				}

				if (isUnreachable)
				{
					m_statistics.UnreachableFacts++;
					spotColor = MainGraphStyle.UnreachableColor;
				}

				if (isFactComment)
				{
					m_statistics.Comments++;
					spotColor = MainGraphStyle.CommentColor;
				}

				{
					// visuals
					fillColor = isCurrent 
						? fact.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor
						: fact.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor;

					// The fill follows the current Visited flag, while this colour follows
					// InitialyVisited; both draw from the same palette.
					Color currentBorderColor = isCurrent
						? fact.InitialyVisited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor
						: fact.InitialyVisited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor;

					// rectangle
					surface.Surface.DrawBorderedRectangle(fillColor, borderColor, borderWidth, nodeRect);

					// rectangle for initial state
					if (fact.Visited != fact.InitialyVisited)
					{
						// Shrunk with a negative Inflate. For a group the inset is half the zoomed
						// border (14 / 2 = 7 before zoom, integer division); otherwise it is a
						// fifth of the width, for example 10 for a node 50 wide.
						GRectangle newRect = nodeRect;
						if (isGroup)
							newRect.Inflate(surface.ApplyZoom(-GroupBorderSize / 2));
						else
							newRect.Inflate(-nodeRect.Width / 5);
						// Drawn only when Visited differs from InitialyVisited. It is filled with
						// the initial-state colour and bordered in the background colour, so a
						// change of state shows inside the node.
						surface.Surface.DrawBorderedRectangle(currentBorderColor, MainGraphStyle.BackgroundColor, borderWidth, newRect);
					}

					// start mark
					if (m_engine.Model.GetStartFact() == fact)
					{
						// The triangle is inset by a fifth of the width and uses the background
						// colour when the node is current, so it stands out on the current fill.
						surface.Surface.DrawTriangle(nodeRect.GetInflate(-nodeRect.Width / 5), isCurrent ? MainGraphStyle.BackgroundColor : MainGraphStyle.UnvisitedTextColor, Color.Transparent);
					}

					if (isGroup)
					{
						m_statistics.GroupFacts++;
						// rectangle
						GRectangle groupRect = nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize));
						// Group facts get an inner rectangle inset by the zoomed GroupBorderSize.
						// Group facts never get a diagnostic spot, because the spot is drawn only
						// in the non-group branch.
						surface.Surface.DrawRectangle(
							fact.Visited ? MainGraphStyle.VisitedGroupColor : MainGraphStyle.UnvisitedGroupColor, 
							groupRect, true, 0);
					}
					else
					{
						m_statistics.SingleFacts++;
						// spot
						if (((isFactTextEmpty || isFactLabelEmpty) && IsFilterActivated(GraphFilterId.WarningEmptyElements))
							||
							((isFactComment || isUnreachable || isImpasse) && IsFilterActivated(GraphFilterId.Errors)))
						{
							// A spot appears only when a flag is set and its filter is on. Empty
							// text or label needs WarningEmptyElements; a comment, unreachability
							// or an impasse needs Errors.
							surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, spotColor, 2, spotLineStyle);
						}
					}
				}
			}
			else if (node is Action)
			{
				m_statistics.Actions++;

				Action action = node as Action;
				// modify style
				// authorized
				bool isAuthorized = m_engine.Model.IsAuthorized(action.Condition);
				// empty text and label warning
				bool isActionTextEmpty = m_engine.Model.IsTextEmpty(action);
				bool hasDestination = m_engine.Model.HasDestination(action);
				// An action's reachability is taken from its source fact.
				bool isUnreachable = m_engine.Model.IsUnreachable(action.SourceFact);

				if (isActionTextEmpty)
				{
					m_statistics.EmptyActions++;
					spotColor = MainGraphStyle.EmptyActionColor;
					spotLineStyle = GLineStyle.Alternate;
				}

				// Spot colour priority for actions: no destination beats unreachable, which beats
				// empty text.
				if (isUnreachable)
				{
					m_statistics.UnreachableActions++;
					spotColor = MainGraphStyle.UnreachableColor;
				}

				if (!hasDestination)
				{
					m_statistics.NoDestination++;
					spotColor = MainGraphStyle.NoDestinationColor;
				}

				{
					// visuals
					fillColor = isCurrent
						? isAuthorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor
						: isAuthorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor;

					// rectangle
					surface.Surface.DrawRound(nodeRect, fillColor, borderColor, borderWidth, 0);

					// spot
					if (((isActionTextEmpty) && IsFilterActivated(GraphFilterId.WarningEmptyElements))
						||
						((!hasDestination || isUnreachable) && IsFilterActivated(GraphFilterId.Errors)))
					{
						// Empty text is gated by WarningEmptyElements; a missing destination or
						// unreachability is gated by Errors.
						surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, spotColor, 2, spotLineStyle);
					}
				}
			}
			else if (node is Condition)
			{
				m_statistics.Conditions++;

				Condition condition = node as Condition;
				// modify style
				// authorized
				bool isAuthorized = m_engine.Model.IsAuthorized(condition);
				bool hasConditioningFact = m_engine.Model.HasConditioningFact(condition);
				bool isNeverSatisfied = m_engine.Model.IsNeverSatisfiedCondition(condition);

				if (!hasConditioningFact)
				{
					m_statistics.NoConditioningFacts++;
					spotColor = MainGraphStyle.NoConditioningFactColor;
				}

				if (isNeverSatisfied)
				{
					m_statistics.NeverSatisfiedConditions++;
					spotColor = MainGraphStyle.NeverStatisfiedConditionsColor;
				}

				// The outer circle's fill starts as the spot colour, which is kept only when there
				// is no conditioning fact; otherwise the visited state of the conditioning fact
				// replaces it.
				fillColor = spotColor;
				// outer circle
				if (hasConditioningFact)
				{
					fillColor = isCurrent
						? condition.ConditioningFact.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor
						: condition.ConditioningFact.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor;
				}

				// outer circle
				surface.Surface.DrawRound(nodeRect, fillColor, borderColor, borderWidth, 0);

				// inner circle
				fillColor = isCurrent
					? condition.RequiredFactVisited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor
					: condition.RequiredFactVisited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor;

				// round
				surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width / 3.5, fillColor, MainGraphStyle.BackgroundColor, borderWidth, 0);

				// spot
				if ((isNeverSatisfied || !hasConditioningFact)
					&& IsFilterActivated(GraphFilterId.Errors))
				{
					// Conditions are gated only by the Errors filter, and their spotLineStyle
					// stays Norm.
					surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, spotColor, 2, spotLineStyle);
				}
			}
		}

		/// <summary>
		/// Draws a node's label in the text colour of its state, using the bold font for current
		/// nodes. The text comes from GetNodeText, so it reflects the Inheritances and
		/// ConditionTexts filters.
		/// </summary>
		public override void DrawNodeText(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
		{
			if (!IsValidNode(node)) return;

			// process current
			bool isCurrent = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);

			// other
			Color textColor = Color.Transparent;
			string labelText = GetNodeText(node);
			// process line break
			int lineBreak = m_engine.ConfigGraphLabelTextLineBreak;
			// Zero or less disables truncation. Each LF-separated line longer than the limit is
			// cut by GStringHelper.Truncate to the limit and gets "..." appended; shorter lines
			// stay unchanged. LFs at both ends are then trimmed, so empty first or last lines
			// disappear.
			if (lineBreak > 0)
			{
				string[] lines = labelText.Split('\x000A');
				for (int i = 0; i < lines.Length; i++)
				{
					if (lines[i].Length > lineBreak)
						lines[i] = GStringHelper.Truncate(lines[i], lineBreak) + "...";
				}
				labelText = String.Join("\x000A", lines).Trim('\x000A');
			}


			if (node is Fact)
			{
				Fact fact = node as Fact;

				// textual color
				textColor = isCurrent
					? fact.Visited ? MainGraphStyle.CurrentVisitedTextColor : MainGraphStyle.CurrentUnvisitedTextColor
					: fact.Visited ? MainGraphStyle.VisitedTextColor : MainGraphStyle.UnvisitedTextColor;

				// draw text
				surface.Surface.DrawShapeLabel(labelText,
					isCurrent ? surface.BoldFont : surface.Font,
					textColor, nodeRect);
			}
			else if (node is Action)
			{
				Action action = node as Action;

				// modify style
				// authorized
				bool isAuthorized = m_engine.Model.IsAuthorized(action.Condition);

				// textual color
				textColor = isCurrent
					? isAuthorized ? MainGraphStyle.CurrentAuthorizedTextColor : MainGraphStyle.CurrentUnauthorizedTextColor
					: isAuthorized ? MainGraphStyle.AuthorizedTextColor : MainGraphStyle.UnauthorizedTextColor;

				// draw text
				surface.Surface.DrawShapeLabel(labelText,
					isCurrent ? surface.BoldFont : surface.Font,
					textColor, nodeRect);
			}
			else if (node is Condition)
			{
				// A condition's text colour follows RequiredFactVisited, not its authorization.
				Condition condition = node as Condition;

				// authorized
				bool isAuthorized = m_engine.Model.IsAuthorized(condition);

				// textual color
				textColor = isCurrent
					? condition.RequiredFactVisited ? MainGraphStyle.CurrentVisitedTextColor : MainGraphStyle.CurrentUnvisitedTextColor
					: condition.RequiredFactVisited ? MainGraphStyle.VisitedTextColor : MainGraphStyle.UnvisitedTextColor;

				// draw text
				surface.Surface.DrawShapeLabel(labelText,
					isCurrent ? surface.BoldFont : surface.Font,
					textColor, nodeRect);
			}
		}

		/// <summary>
		/// Colours an edge from the types of its endpoints, and draws current edges 3 wide instead
		/// of 1. An edge whose endpoint pair or name matches none of the branches keeps Color.Empty
		/// and is not drawn.
		/// </summary>
		public override void DrawEdge(G2DGraphSurface surface, G2DGraphEdge edge, GPoint sourcePoint, GPoint destinationPoint, bool selected)
		{
			// process current
			bool isCurrent = m_engine.IsPartOfCurrentAction(edge);

			int borderWidth = isCurrent ? 3 : 1;
			DashStyle borderDashStyle = DashStyle.Solid;
			Color lineColor = Color.Empty;
			bool uniform = true;

			// Fact-to-condition edges are told apart by edge name; any name other than the two
			// below leaves the colour empty.
			if (edge.Source is Fact && edge.Destination is Condition)
			{
				if (edge.Name == "Fact_Condition_Conditioning")
				{
					var fact = edge.Source as Fact;
					borderDashStyle = DashStyle.Dash;
					lineColor = isCurrent
						? fact.Visited ? MainGraphStyle.CurrentVisitedLineColor : MainGraphStyle.CurrentUnvisitedLineColor
						: fact.Visited ? MainGraphStyle.VisitedLineColor : MainGraphStyle.UnvisitedLineColor;
					// Conditioning links are dashed and coloured by the fact's visited state. They
					// are the only edges drawn with uniform set to false.
					uniform = false;
				}
				else if (edge.Name == "Fact_Condition_FactConditions")
				{
					var condition = edge.Destination as Condition;
					bool isAuthorized = m_engine.Model.IsAuthorized(condition);
					lineColor = isCurrent
						? isAuthorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor
						: isAuthorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor;
				}
			}
			else if (edge.Source is Fact && edge.Destination is Action)
			{
				// Edges in both directions between a fact and an action take their colour from the
				// authorization of the action's Condition.
				var action = edge.Destination as Action;
				bool isAuthorized = m_engine.Model.IsAuthorized(action.Condition);
				lineColor = isCurrent
					? isAuthorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor
					: isAuthorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor;
			}
			else if (edge.Source is Action && edge.Destination is Fact)
			{
				var action = edge.Source as Action;
				bool isAuthorized = m_engine.Model.IsAuthorized(action.Condition);
				lineColor = isCurrent
					? isAuthorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor
					: isAuthorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor;
			}
			else if (edge.Source is Condition && edge.Destination is Action)
			{
				var condition = edge.Source as Condition;
				bool isAuthorized = m_engine.Model.IsAuthorized(condition);
				lineColor = isCurrent
					? isAuthorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor
					: isAuthorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor;
			}

			// draw
			if (!lineColor.IsEmpty)
			{
				// do not show conditioning connection if filtered
				if (!IsFilterActivated(GraphFilterId.ConditionLinks) && edge.Source is Fact && edge.Destination is Condition && edge.Name == "Fact_Condition_Conditioning")
				{
					// With ConditionLinks off, conditioning links are skipped even though their
					// colour was computed; other edges are unaffected.
					;
				}
				else
				{
					surface.Surface.DrawLine(lineColor, sourcePoint, destinationPoint, 
						borderDashStyle, borderWidth, false, uniform);
				}
			}
		}

		/// <summary>
		/// Only the three model node types are shown; any other node in the graph is hidden.
		/// </summary>
		public override bool IsDisplayed(G2DGraphNode node)
		{
			return IsValidNode(node);
		}

		/// <summary>
		/// A null node is not an instance of any type, so this also returns false for null.
		/// </summary>
		private bool IsValidNode(G2DGraphNode node)
		{
			return node is Action || node is Condition || node is Fact;
		}

		/// <summary>
		/// Area test: a node matches only when its whole rectangle lies inside containingRect,
		/// whatever the value of bordersOnly.
		/// </summary>
		public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GRectangle containingRect, bool bordersOnly)
		{
			if (!IsValidNode(node)) return false;

			return containingRect.Contains(nodeRect);
		}

		/// <summary>
		/// Point hit test. With bordersOnly, a group fact reacts only on its frame, so a point
		/// inside the rectangle inset by the zoomed GroupBorderSize misses. Example at zoom 1: for
		/// a 100×100 group the inner area is 72×72. A point 20 in from each edge returns false,
		/// while a point 5 in lies on the frame and returns true.
		/// </summary>
		public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GPoint point, bool bordersOnly)
		{
			if (!IsValidNode(node)) return false;
			
			if (!nodeRect.Contains(point)) return false;
			if (node is Fact && bordersOnly &&	m_engine.Model.IsGroup(node as Fact))
			{
				GRectangle innerRect = nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize));
				if (innerRect.Contains(point)) return false;
			}
			return true;
		}

		/// <summary>
		/// Builds the label for a node; GetTooltipText also uses it for the node and for each
		/// ancestor in the path.
		/// </summary>
		public string GetNodeText(G2DGraphNode node)
		{
			// fact
			if (node is Fact)
			{
				Fact fact = node as Fact;
				var label = fact.Label;
				// Appends four flags in a fixed order, a letter when set and an underscore when
				// not. Example: media and text inherited, actions not, merged media on gives
				// "Label [MT_B]".
				if (IsFilterActivated(GraphFilterId.Inheritances))
				{
					label += " [";
					label += fact.ParentInheritanceMedia ? "M" : "_";
					label += fact.ParentInheritanceText ? "T" : "_";
					label += fact.ParentInheritanceActions ? "A" : "_";
					label += fact.MediaGenerateMerged ? "B" : "_";
					label += "]";
				}
				return label;
			}
			// action
			else if (node is Action)
			{
				Action action = node as Action;
				return action.Description;
			}
			// condition
			else if (node is Condition)
			{
				Condition condition = node as Condition;
				string text = string.Empty;
				// With ConditionTexts off, a condition has no label.
				if (IsFilterActivated(GraphFilterId.ConditionTexts))
				{
					// non blank text of conditioning actions
					if (condition.Action != null)
						text = condition.Action.PrintedPrefix.TrimEnd(',', ' ');

					// conditioning fact name
					if (condition.ConditioningFact != null && string.IsNullOrEmpty(text))
					{
						// Example: requiring fact Door to be visited gives "<Door> ?"; requiring
						// it unvisited prefixes Translations.Not and a space.
						text = (condition.RequiredFactVisited ? string.Empty : Translations.Not + " ") + "<" + condition.ConditioningFact.Label + "> ?";
					}
				}

				// Turns a null text into an empty string.
				return !string.IsNullOrEmpty(text) ? text : string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds a multi-line tooltip: the node text, the ancestor path, the node kind with its
		/// coordinates, then one line per diagnostic.
		/// </summary>
		public string GetTooltipText(G2DGraphNode node)
		{
			if (!IsValidNode(node)) return string.Empty;

			if (node == null) return string.Empty;

			StringBuilder tooltipText = new StringBuilder();
			// Newlines in labels become spaces so each part stays on a single tooltip line.
			tooltipText.AppendLine(GetNodeText(node).Replace("\n", " "));

			G2DGraphNode[] ancestors = m_engine.Model.GetAncestors(node);
			// After reversal, the last element is left out of the path. Example: [a, b, c] becomes
			// [c, b, a] and prints "(c / b)". With one or zero ancestors no parentheses appear,
			// and only a line end follows.
			Array.Reverse(ancestors);

			if (ancestors.Length > 1) tooltipText.Append("(");
			for (int i = 0; i < ancestors.Length - 1; i++)
			{
				tooltipText.Append(GetNodeText(ancestors[i]).Replace("\n", " "));
				if (i < ancestors.Length - 2) tooltipText.Append(" / ");
			}
			if (ancestors.Length > 1) tooltipText.Append(")");
			tooltipText.AppendLine();

			tooltipText.AppendLine();
			string nodeText = string.Empty;
			if (node is Fact)
			{
				// Group facts are labelled with the group-facts statistic text instead of the
				// plain fact label.
				if (m_engine.Model.IsGroup(node as Fact))
					nodeText = Translations.StatisticGroupFacts;
				else
					nodeText = Translations.Fact;
			}
			else if (node is Action)
				nodeText = Translations.Action;
			else if (node is Condition)
				nodeText = Translations.Condition;

			tooltipText.Append(nodeText);
			// Coordinates are cast to long, which drops the fractional part.
			tooltipText.Append(" ("); tooltipText.Append("x:" + (long)node.X);
			tooltipText.Append(", "); tooltipText.Append("y:" + (long)node.Y);
			tooltipText.AppendLine(")");
			tooltipText.AppendLine();

			// fact
			if (node is Fact)
			{
				Fact fact = node as Fact;

				bool isUnreachable = m_engine.Model.IsUnreachable(fact);
				bool isImpasse = m_engine.Model.IsImpasse(fact);
				bool isEmptyText = m_engine.Model.IsTextEmpty(fact) || m_engine.Model.IsLabelEmpty(fact);
				bool isComment = m_engine.Model.HasComment(fact);

				if (isComment)
				{
					tooltipText.AppendLine(Translations.StatisticComments + " : " + fact.Comment);
				}

				if (isUnreachable)
				{
					tooltipText.AppendLine(Translations.StatisticUnreachableFacts);
				}

				// Uses the same reachable-impasse rule as DrawNodeShape.
				if (!isUnreachable && isImpasse)
				{
					tooltipText.AppendLine(Translations.StatisticPossibleEnds);
				}

				if (isEmptyText)
				{
					tooltipText.AppendLine(Translations.StatisticWarningsForEmptyFacts);
				}

				// These media lines depend on the fact's own flags rather than on model checks.
				if (!fact.ParentInheritanceMedia)
				{
					tooltipText.AppendLine(Translations.MediaNoParentInheritance);
				}

				if (!fact.MediaGenerateMerged)
				{
					tooltipText.AppendLine(Translations.MediaNoGenerateMerged);
				}

				if (fact.DirectFact_Medias.Length > 0)
				{
					tooltipText.AppendLine(fact.DirectFact_Medias.Length + " media");
				}
			}
			// action
			else if (node is Action)
			{
				Action action = node as Action;

				bool isActionTextEmpty = m_engine.Model.IsTextEmpty(action);
				bool hasDestination = m_engine.Model.HasDestination(action);
				bool isUnreachable = m_engine.Model.IsUnreachable(action.SourceFact);

				if (!hasDestination)
				{
					tooltipText.AppendLine(Translations.StatisticNoDestination);
				}

				if (isUnreachable)
				{
					tooltipText.AppendLine(Translations.StatisticUnreachableActions);
				}

				if (isActionTextEmpty)
				{
					tooltipText.AppendLine(Translations.StatisticWarningsForEmptyActions);
				}
			}
			// condition
			else if (node is Condition)
			{
				Condition condition = node as Condition;

				bool hasConditioningFact = m_engine.Model.HasConditioningFact(condition);
				bool isNeverSatisfied = m_engine.Model.IsNeverSatisfiedCondition(condition);

				if (!hasConditioningFact)
					tooltipText.AppendLine(Translations.StatisticNoConditioningFacts);
				if (isNeverSatisfied)
					tooltipText.AppendLine(Translations.StatisticNeverSatisfiedConditions);
			}

			// Strips trailing CR and LF, so the blank lines appended after the coordinates vanish
			// when no diagnostic follows.
			return tooltipText.ToString().TrimEnd('\x000A', '\x000D');
		}

		/// <summary>
		/// Ends a pass: records whether a start fact exists, draws the tooltip for the node under
		/// the mouse, then draws the statistics block if its filter is on.
		/// </summary>
		public override void EndDraw(G2DGraphSurface surface)
		{
			// Set here rather than per node because it describes the whole model.
			m_statistics.NoStartFactDefined = m_engine.Model.GetStartFact() == null;

			// GetTooltipText returns empty when no valid model node is under the mouse, which
			// suppresses the tooltip.
			string tooltipText = GetTooltipText(surface.UnderMouse);
			if (!string.IsNullOrEmpty(tooltipText))
			{
				GRectangle tooltipRect = GRectangle.FromLocationSize(surface.Surface.CursorPosition, GSize.Empty);
				// A zero-size rectangle at the cursor, shifted 20 to the right; the label is drawn
				// there with the configured maximum width.
				tooltipRect.Offset(20, 0);
				surface.Surface.DrawLabel(tooltipText, surface.InvariantFont, tooltipRect, false, false, false, true, false,
					MainGraphStyle.TooltipColor, Color.Black, Color.Black, 1, m_engine.ConfigGraphTooltipMaxWidth);
			}

			// statistics
			if (IsFilterActivated(GraphFilterId.Statistics))
			{
				// Subcategory lines are indented two spaces under their totals. Most counters
				// print only when above zero, but the facts total, actions total and possible-ends
				// line always print; the possible-ends line falls back to StatisticNoEnd.
				StringBuilder contextText = new StringBuilder();

				contextText.AppendLine(m_statistics.Facts + " " + Translations.StatisticFacts);
				if (m_statistics.GroupFacts > 0) contextText.AppendLine("  " + m_statistics.GroupFacts + " " + Translations.StatisticGroupFacts);
				contextText.AppendLine("  " + (m_statistics.PossibleEndFacts > 0 ? m_statistics.PossibleEndFacts + " " + Translations.StatisticPossibleEnds : Translations.StatisticNoEnd));
				contextText.AppendLine(m_statistics.Actions + " " + Translations.StatisticActions);
				if (m_statistics.Conditions > 0) contextText.AppendLine("  " + m_statistics.Conditions + " " + Translations.StatisticConditions);
				if (m_statistics.Comments > 0) contextText.AppendLine(m_statistics.Comments + " " + Translations.StatisticComments);
				if (m_statistics.Errors > 0) contextText.AppendLine(m_statistics.Errors + " " + Translations.StatisticErrors);
				if (m_statistics.NoStartFactDefined) contextText.AppendLine("  " + Translations.StatisticNoStartDefined);
				if (m_statistics.UnreachableFacts > 0) contextText.AppendLine("  " + m_statistics.UnreachableFacts + " " + Translations.StatisticUnreachableFacts);
				if (m_statistics.UnreachableActions > 0) contextText.AppendLine("  " + m_statistics.UnreachableActions + " " + Translations.StatisticUnreachableActions);
				if (m_statistics.NoDestination > 0) contextText.AppendLine("  " + m_statistics.NoDestination + " " + Translations.StatisticNoDestination);
				if (m_statistics.NeverSatisfiedConditions > 0) contextText.AppendLine("  " + m_statistics.NeverSatisfiedConditions + " " + Translations.StatisticNeverSatisfiedConditions);
				if (m_statistics.NoConditioningFacts > 0) contextText.AppendLine("  " + m_statistics.NoConditioningFacts + " " + Translations.StatisticNoConditioningFacts);
				if (m_statistics.Warnings > 0) contextText.AppendLine(m_statistics.Warnings + " " + Translations.StatisticWarnings);
				if (m_statistics.EmptyFacts > 0) contextText.AppendLine("  " + m_statistics.EmptyFacts + " " + Translations.StatisticWarningsForEmptyFacts);
				if (m_statistics.EmptyActions > 0) contextText.AppendLine("  " + m_statistics.EmptyActions + " " + Translations.StatisticWarningsForEmptyActions);
				if (m_statistics.EmptyConditions > 0) contextText.AppendLine("  " + m_statistics.EmptyConditions + " " + Translations.StatisticWarningsForEmptyConditions);

				// Drawn at the surface origin in black with the invariant font.
				surface.Surface.DrawText(contextText.ToString(), Color.Black, surface.InvariantFont, 0, 0);
			}
		}

		/// <summary>
		/// Draws the selection rectangle as an unfilled outline of width 1.
		/// </summary>
		public override void DrawSelection(G2DGraphSurface surface, GRectangle rect)
		{
			surface.Surface.DrawRectangle(MainGraphStyle.SelectionColor, rect, false, 1);
		}

		
		#endregion
	}
}
