/*
 * Draws a graph of facts, actions and conditions for the editor's graph viewer. Every fill,
 * border, warning ring and text colour comes from the engine's model state and from whether the
 * node lies on the current path. Each pass clears the shared m_statistics counters in StartDraw,
 * and DrawNodeShape counts nodes and problems as it paints them. EndDraw then prints those counts
 * as an overlay and draws a tooltip for the node under the mouse, so the counts cover one pass
 * only if StartDraw runs before the node calls. GraphFilterId's five integer filters switch
 * optional links, texts and warnings.
 */
#region G# / SWF Reference

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Winform;
using Gnerx.Tools.Text;

#endregion

using PELSAVIA.Core.Data;
using Action = PELSAVIA.Core.Data.Action;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Viewer
{
	/// <summary>
	/// Graph view that handles only Fact, Action and Condition nodes; any other node type is never
	/// displayed, never hit by Contains and has no text.
	/// </summary>
	public class GraphViewNative2015 : GraphView
	{
		#region Public Properties

		/// <summary>
		/// Display name of this view.
		/// </summary>
		public override string Name { get { return "PELSAVIA Native 2015 (old version)"; } }

		/// <summary>
		/// Fixed identifier string for this view.
		/// </summary>
		public override string Id { get { return "pelsavia.native.2015.old"; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Keeps the engine in the inherited m_engine, which every drawing and text method queries
		/// for model state.
		/// </summary>
		public GraphViewNative2015(Engine engine)
			: base(engine)
		{}

		#endregion

		#region GraphView implementation

		/// <summary>
		/// Registers the five GraphFilterId filters, each passing true; later calls read them back
		/// through IsFilterActivated.
		/// </summary>
		protected override void BuildFiltersInternal()
		{
			AddFilter(GraphFilterId.ConditionLinks, true);
			AddFilter(GraphFilterId.ConditionTexts, true);
			AddFilter(GraphFilterId.Statistics, true);
			AddFilter(GraphFilterId.WarningEmptyElements, true);
			AddFilter(GraphFilterId.Errors, true);
		}

		/// <summary>
		/// Width of a group fact's frame, before zoom. DrawNodeShape uses it to place the group
		/// interior and Contains uses it to exclude that interior from clicks, so both stay in step
		/// through this one value.
		/// </summary>
		public override int GroupBorderSize { get { return 14; } }

		/// <summary>
		/// Resets the per-pass counters that DrawNodeShape increments and EndDraw prints.
		/// </summary>
		public override void StartDraw(G2DGraphSurface surface)
		{
			m_statistics.Clear();
		}

		public override bool IsDisplayed(G2DGraphNode node)
		{
			return IsValidNode(node);
		}

		/// <summary>
		/// A null node also fails these type tests, so callers get the same early exit for null as
		/// for unknown types.
		/// </summary>
		private bool IsValidNode(G2DGraphNode node)
		{
			 return node is Action || node is Condition || node is Fact;
		}

        /// <summary>
        /// Maps a GraphFilterId value to its translated label; any id outside the five constants
        /// gets an empty string.
        /// </summary>
        public override string GetFilterName(int id)
		{
			if(id == GraphFilterId.ConditionLinks)
				return Translations.GraphFilterConditionLinks;
			if(id == GraphFilterId.ConditionTexts)
				return Translations.GraphFilterConditionTexts;
			if(id == GraphFilterId.Statistics)
				return Translations.GraphFilterStatistics;
            if(id == GraphFilterId.WarningEmptyElements)
                return Translations.GraphFilterWarningEmptyElements;
            if(id == GraphFilterId.Errors)
                return Translations.GraphFilterErrors;
			return String.Empty;
		}

		/// <summary>
		/// Paints one node's shape and adds it to the statistics. Facts get a label shape, an
		/// optional start triangle, and either a group interior or a warning ring. Actions get a
		/// round shape with a warning ring. Conditions get an outer round showing the required
		/// fact's visited state, plus an inner disc showing whether they are authorized.
		/// </summary>
		public override void DrawNodeShape(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
		{
			if(!IsValidNode(node))
				return;

			// Info
			bool selected = surface.IsSelected(node);
			// A node counts as on the path when it is the current fact or belongs to the current
			// action; this switches every colour pair to its Current variant.
			bool onPath = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);

			// Settings
			int lineWidth = 1;
			// Transparent defaults mean a border only appears when the node is selected, and a
			// ring colour only exists when a warning case sets one.
			Color bgColor = Color.Transparent;
			Color borderColor = Color.Transparent;
			Color warningColor = Color.Transparent;
			GLineStyle warningStyle = GLineStyle.Solid;


			// Setup
			if(selected)
				borderColor = MainGraphStyle.SelectedBorderColor;

            if(node is Fact)
            {
                ++ m_statistics.Facts;

                Fact fact = node as Fact;

                bool isTextEmpty = m_engine.Model.IsTextEmpty(fact);
                bool isLabelEmpty = m_engine.Model.IsLabelEmpty(fact);
                bool hasComment = m_engine.Model.HasComment(fact);
                bool isUnreachable = m_engine.Model.IsUnreachable(fact);
                bool isPossibleEnd = m_engine.Model.IsImpasse(fact);

                // Label-empty is checked after text-empty, so its colour wins when both are empty.
                // A comment, unreachable or impasse colour set below overrides either, but the
                // dashed style stays. A fact counts once as empty.
                if(isTextEmpty || isLabelEmpty)
                    ++ m_statistics.EmptyFacts;

                if(isTextEmpty)
                {
                    warningColor = MainGraphStyle.TextEmptyColor;
                    warningStyle = GLineStyle.Dash;
                }

                if(isLabelEmpty)
                {
                    warningColor = MainGraphStyle.LabelEmptyColor;
                    warningStyle = GLineStyle.Dash;
                }

                // Because of the else chain, a fact is counted in at most one of Comments,
                // UnreachableFacts and PossibleEndFacts. For example, a commented fact that is
                // also unreachable adds to Comments only, although the tooltip lists both.
                if(hasComment)
                {
                    ++ m_statistics.Comments;
                    warningColor = MainGraphStyle.CommentColor;
                }
                else
                if(isUnreachable)
                {
                    ++ m_statistics.UnreachableFacts;
                    warningColor = MainGraphStyle.UnreachableColor;
                }
                else
                if(isPossibleEnd)
                {
                    ++ m_statistics.PossibleEndFacts;
                    warningColor = MainGraphStyle.ImpasseColor;
                }

                // Background color
                bgColor = onPath ? (fact.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor)
                                 : (fact.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor);

                // Draw round and label
                surface.Surface.DrawLabel(String.Empty, surface.Font, nodeRect, true, true, false, false, true, bgColor, borderColor, borderColor, lineWidth);

                // Draw start
                if(m_engine.Model.GetStartFact() == fact)
                {
                    // The triangle rectangle is the node rectangle inflated by minus one fifth of
                    // its width, for example by -10 for a 50-wide node.
                    surface.Surface.DrawTriangle(nodeRect.GetInflate(-nodeRect.Width / 5), onPath ? MainGraphStyle.BackgroundColor : MainGraphStyle.UnvisitedTextColor, Color.Transparent);
                }

                // Draw group
                if(m_engine.Model.IsGroup(fact))
                {
                    // A group fact is counted in GroupFacts and never in SingleFacts, and it gets
                    // a filled inner rectangle instead of a warning ring.
                    ++ m_statistics.GroupFacts;

                    // Draw group inside
                    GRectangle rectInside = nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize));

                    // The group interior colour follows only the visited state, not the current
                    // path.
                    bgColor = fact.Visited ? MainGraphStyle.VisitedGroupColor : MainGraphStyle.UnvisitedGroupColor;
                    surface.Surface.DrawRectangle(bgColor, rectInside, true, 0);
                }
                else
                {
                    ++ m_statistics.SingleFacts;

                    // Empty-text and empty-label warnings depend on the WarningEmptyElements
                    // filter, while comment, unreachable and impasse warnings depend on the Errors
                    // filter. Either one is enough to draw the ring.
                    if(((isTextEmpty || isLabelEmpty) && IsFilterActivated(GraphFilterId.WarningEmptyElements)) ||
                        ((hasComment || isUnreachable || isPossibleEnd) && IsFilterActivated(GraphFilterId.Errors)))
                    {
                        // The ring is centred on the node with size twice the node width, a
                        // transparent fill and a line width of 2.
                        surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, warningColor, 2, warningStyle);
                    }
                }
            }
            else if(node is Action)
            {
                ++ m_statistics.Actions;

                Action action = node as Action;
                bool authorized = m_engine.Model.IsAuthorized(action.Condition);
                bool isTextEmpty = m_engine.Model.IsTextEmpty(action);
                bool hasDestination = m_engine.Model.HasDestination(action);

                // A missing destination outranks empty text. An action with neither is counted in
                // NoDestination only and keeps the solid style, and EmptyActions counts only
                // actions that do have a destination.
                if(!hasDestination)
                {
                    ++ m_statistics.NoDestination;
                    warningColor = MainGraphStyle.NoDestinationColor;
                }
                else
                if(isTextEmpty)
                {
                    ++ m_statistics.EmptyActions;
                    warningColor = MainGraphStyle.EmptyActionColor;
                    warningStyle = GLineStyle.Dash;
                }

                // Background color
                bgColor = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
                                 : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);

                // Draw round
                surface.Surface.DrawRound(nodeRect, bgColor, borderColor, lineWidth);

                // Warnings
                if((isTextEmpty && IsFilterActivated(GraphFilterId.WarningEmptyElements)) ||
                    (!hasDestination && IsFilterActivated(GraphFilterId.Errors)))
                {
                    surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, warningColor, 2, warningStyle);
                }
            }
            else if (node is Condition)
            {
                ++ m_statistics.Conditions;

                Condition condition = node as Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);
                bool hasConditioningFact = m_engine.Model.HasConditioningFact(condition);
                bool isNeverSatisfiedCondition = m_engine.Model.IsNeverSatisfiedCondition(condition);

                // Both condition problems are counted independently; when both hold, the
                // never-satisfied colour set next replaces the no-conditioning-fact colour.
                if(!hasConditioningFact)
                {
                    ++m_statistics.NoConditioningFacts;
                    warningColor = MainGraphStyle.NoConditioningFactColor;
                }

                if(isNeverSatisfiedCondition)
                {
                    ++ m_statistics.NeverSatisfiedConditions;
                    warningColor = MainGraphStyle.NeverStatisfiedConditionsColor;
                }

                // Round center
                bgColor = onPath ? (condition.RequiredFactVisited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor)
                                 : (condition.RequiredFactVisited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor);

                surface.Surface.DrawRound(nodeRect, bgColor, borderColor, lineWidth);

                // Result
                bgColor = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
                                 : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);

                // The inner disc has a quarter of the node width and a background-coloured border.
                surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width / 4, bgColor, MainGraphStyle.BackgroundColor, lineWidth);

                // Warnings
                if((!hasConditioningFact || isNeverSatisfiedCondition) && IsFilterActivated(GraphFilterId.Errors))
                {
                    surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, warningColor, 2, warningStyle);
                }
            }
		}

		/// <summary>
		/// Draws the node's label, bold when on the path. Facts are coloured by their visited
		/// state, and actions and conditions by whether they are authorized.
		/// </summary>
		public override void DrawNodeText(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
		{
			if(!IsValidNode(node))
				return;

			// Info
			bool selected = surface.IsSelected(node);
			bool onPath = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);

			// Settings
			Color textColor = Color.Transparent;

			// NodeText
			string nodeText = GetNodeText(node);

			// LineBreak
			int lineBreak = m_engine.ConfigGraphLabelTextLineBreak;
			// A break length of zero or less leaves the text whole. Otherwise each line longer
			// than the limit is cut by GStringHelper.Truncate and gets "..." appended. For
			// example, with a limit of 10, a 21-character line is cut and a 10-character line is
			// kept as is.
			if(lineBreak > 0)
			{
				string[] lines = nodeText.Split('\n');

				for(int i = 0 ; i < lines.Length ; ++ i)
				{
					if(lines[i].Length > lineBreak)
						lines[i] = GStringHelper.Truncate(lines[i], lineBreak) + "...";
				}

				// Trimming newlines drops an empty edge line, such as the one left after an action
				// prefix when the description is empty; this only happens when the break length is
				// positive.
				nodeText = String.Join("\n", lines).Trim('\n');
			}

			// Setup
			if(node is Fact)
			{
				Fact fact = node as Fact;
				textColor = onPath ? (fact.Visited ? MainGraphStyle.CurrentVisitedTextColor : MainGraphStyle.CurrentUnvisitedTextColor)
								   : (fact.Visited ? MainGraphStyle.VisitedTextColor : MainGraphStyle.UnvisitedTextColor);

				// Text on the fact
				surface.Surface.DrawShapeLabel(nodeText, onPath ? surface.BoldFont : surface.Font, textColor, nodeRect);
			}
			else if(node is Action)
			{
				Action action = node as Action;
				bool authorized = m_engine.Model.IsAuthorized(action.Condition);

				textColor = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedTextColor : MainGraphStyle.CurrentUnauthorizedTextColor)
								   : (authorized ? MainGraphStyle.AuthorizedTextColor : MainGraphStyle.UnauthorizedTextColor);

				// Text on the action
				surface.Surface.DrawShapeLabel(nodeText, onPath ? surface.BoldFont : surface.Font, textColor, nodeRect);
			}
			else if (node is Condition)
			{
				Condition condition = node as Condition;
				bool authorized = m_engine.Model.IsAuthorized(condition);

				textColor = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedTextColor : MainGraphStyle.CurrentUnauthorizedTextColor)
								   : (authorized ? MainGraphStyle.AuthorizedTextColor : MainGraphStyle.UnauthorizedTextColor);

				// Text on the condition
				surface.Surface.DrawShapeLabel(nodeText, onPath ? surface.BoldFont : surface.Font, textColor, nodeRect);
			}
		}

		/// <summary>
		/// Picks a colour and style per source and destination type pair, and makes lines on the
		/// current action three pixels wide.
		/// </summary>
		public override void DrawEdge(G2DGraphSurface surface, G2DGraphEdge edge, GPoint sourcePoint, GPoint destinationPoint, bool selected)
		{
			// Info
			bool onPath = m_engine.IsPartOfCurrentAction(edge);

			// Settings
			int lineWidth = onPath ? 3 : 1;
			DashStyle lineStyle = DashStyle.Solid;
			Color color = Color.Empty;

			if(edge.Source is Fact && edge.Destination is Condition)
			{
				// Edges are told apart by name. A Fact to Condition edge with any other name keeps
				// the empty colour and is not drawn.
				if(edge.Name == "Fact_Condition_Conditioning")
				{
                    lineStyle = DashStyle.Dash;

					Fact sourceFact = edge.Source as Fact;

                    color = onPath ? (sourceFact.Visited ? MainGraphStyle.CurrentVisitedLineColor : MainGraphStyle.CurrentUnvisitedLineColor)
							       : (sourceFact.Visited ? MainGraphStyle.VisitedLineColor : MainGraphStyle.UnvisitedLineColor);
				}
				else if(edge.Name == "Fact_Condition_FactConditions")
				{
					Condition condition = edge.Destination as Condition;
					bool authorized = m_engine.Model.IsAuthorized(condition);

					color = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
								        : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
				}
			}
			else if(edge.Source is Fact && edge.Destination is Action)
			{
				Action action = edge.Destination as Action;
				bool authorized = m_engine.Model.IsAuthorized(action.Condition);

				color = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
					                : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
			}
			else if(edge.Source is Action && edge.Destination is Fact)
			{
				Action action = edge.Source as Action;
				bool authorized = m_engine.Model.IsAuthorized(action.Condition);

				color = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
					                : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
			}
			else if(edge.Source is Condition && edge.Destination is Action)
			{
				Condition condition = edge.Source as Condition;
				bool authorized = m_engine.Model.IsAuthorized(condition);

				color = onPath ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
					                : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
			}

			// An empty colour means the type pair matched no case, so nothing is drawn for that
			// edge.
			if(!color.IsEmpty)
			{
				// When the ConditionLinks filter is off, only conditioning edges are suppressed;
				// FactConditions edges are still drawn.
				if(!IsFilterActivated(GraphFilterId.ConditionLinks) &&
				   edge.Source is Fact && edge.Destination is Condition &&
				   edge.Name == "Fact_Condition_Conditioning")
				{
					// Do not display since the link is self-evident
				}
				else
				{
					surface.Surface.DrawLine(color, sourcePoint, destinationPoint, lineStyle, lineWidth, false, true);
				}
			}
		}

		/// <summary>
		/// Hit test against an area: the whole node rectangle must lie inside the containing
		/// rectangle. bordersOnly is not used here.
		/// </summary>
		public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GRectangle containingRect, bool bordersOnly)
		{
			if(!IsValidNode(node))
				return false;

			return containingRect.Contains(nodeRect);
		}

		// Hide click in group that are not borders
		public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GPoint point, bool bordersOnly)
		{
			// Point hit test. When bordersOnly is set, a group fact is hit only on its frame,
			// because points inside the inner rectangle (inset by the zoomed GroupBorderSize)
			// return false. Other nodes are hit anywhere in their rectangle.
			if(!IsValidNode(node))
				return false;

			if(!nodeRect.Contains(point))
				return false;

			if((node is Fact) && bordersOnly && m_engine.Model.IsGroup(node as Fact))
			{
				GRectangle rectInside = nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize));

				if(rectInside.Contains(point))
					return false;
			}


			return true;
		}

		/// <summary>
		/// Builds the label shown on a node and reused, flattened to one line, for each ancestor in
		/// the tooltip.
		/// </summary>
		public string GetNodeText(G2DGraphNode node)
		{
			if(!IsValidNode(node))
				return string.Empty;

			if(node is Fact)
			{
				return ((Fact)node).Label;
			}
			else if (node is Action)
			{
				Action action = node as Action;
				// Trailing commas and spaces are removed from the prefix; for example "A, B, "
				// becomes "A, B", and the text becomes "(A, B)" on its own line above the
				// description. An empty prefix adds no line.
				string prefix = action.PrintedPrefix.TrimEnd(new char[] { ',', ' ' });

				return (string.IsNullOrEmpty(prefix) ? string.Empty : "(" + prefix + ")\n") + action.Description;
			}
			else if (node is Condition)
			{
				Condition condition = node as Condition;
				string s = string.Empty;

				// Condition
				if(IsFilterActivated(GraphFilterId.ConditionTexts))
				{
					bool authorized = m_engine.Model.IsAuthorized(condition);

					// FACT x <y || FACT x >= y
					if(condition.ConditioningFact != null)
						s = "<" + condition.ConditioningFact.Label + " " + (condition.RequiredFactVisited ? Translations.Visited : Translations.NotVisited) + Translations.QuestionEnd + " " + (authorized ? Translations.Yes : Translations.No) + ">";
				}

				return s;
			}

			return string.Empty;
		}

		/// <summary>
		/// Builds tooltip text in this order: the ancestor chain, a blank line, the element kind
		/// with its coordinates, and then one line per problem or media setting. An invalid or null
		/// node gives an empty string, and EndDraw draws no tooltip for it.
		/// </summary>
		public string GetTooltipText(G2DGraphNode node)
		{
			if(!IsValidNode(node))
				return string.Empty;

			StringBuilder sb = new StringBuilder();

			bool first = true;

			// Parents
			foreach(G2DGraphNode parent in m_engine.Model.GetAncestors(node))
 			{
				// Only the first ancestor is written bare; each later one is prefixed with the
				// translated Inside word, and newlines in ancestor labels become spaces.
				sb.AppendLine((first ? string.Empty : Translations.Inside + " ") + "\"" + GetNodeText(parent).Replace("\n", " ") + "\"");
				first = false;
			}

			sb.AppendLine();

			string elementNature = string.Empty;
			if(node is Fact) 
			{
				if (m_engine.Model.IsGroup(node as Fact))
					elementNature = Translations.StatisticGroupFacts;
				else 
					elementNature = Translations.Fact;
			}
			else if(node is Action) elementNature = Translations.Action;
			else if(node is Condition) elementNature = Translations.Condition;

			// Position
			sb.Append(elementNature);
			sb.Append(" (");
			// The cast to long drops any fractional part of the coordinate before printing.
			sb.Append("x:" + (long)node.X);
			sb.Append(", ");
			sb.Append("y:" + (long)node.Y);
			sb.AppendLine(")");
			sb.AppendLine();


			// Message according to node type
			if(node is Fact)
			{
				Fact fact = node as Fact;

				bool isUnreachable = m_engine.Model.IsUnreachable(fact);
				bool isPossibleEnd = m_engine.Model.IsImpasse(fact);
				bool hasWarnings = m_engine.Model.IsTextEmpty(fact) || m_engine.Model.IsLabelEmpty(fact);
				bool hasComment = m_engine.Model.HasComment(fact);

				// Unlike DrawNodeShape, these checks are independent, so a fact with a comment
				// that is also unreachable shows both lines.
				if(hasComment)
				{
					sb.AppendLine(Translations.StatisticComments + " : " + fact.Comment);
				}

				if(isUnreachable)
				{
					sb.AppendLine(Translations.StatisticUnreachableFacts);
				}

				if(isPossibleEnd)
				{
					sb.AppendLine(Translations.StatisticPossibleEnds);
				}

				if(hasWarnings)
				{
					sb.AppendLine(Translations.StatisticWarningsForEmptyFacts);
				}

                if(!fact.ParentInheritanceMedia)
                {
                    sb.AppendLine(Translations.MediaNoParentInheritance);
                }

                if(!fact.MediaGenerateMerged)
                {
                    sb.AppendLine(Translations.MediaNoGenerateMerged);
                }

                if(fact.DirectFact_Medias.Length > 0)
                {
                    sb.AppendLine(fact.DirectFact_Medias.Length + " media");
                }
			}
			else if(node is Action)
			{
				Action action = node as Action;

				bool isTextEmpty = m_engine.Model.IsTextEmpty(action);
				bool hasDestination = m_engine.Model.HasDestination(action);

				if(!hasDestination)
				{
					sb.AppendLine(Translations.StatisticNoDestination);
				}

				if(isTextEmpty)
				{
					sb.AppendLine(Translations.StatisticWarningsForEmptyActions);
				}
			}
			else if(node is Condition)
			{
				Condition condition = node as Condition;

				bool hasConditioningFact = m_engine.Model.HasConditioningFact(condition);
				bool isNeverSatisfiedCondition = m_engine.Model.IsNeverSatisfiedCondition(condition);

				if(!hasConditioningFact)
					sb.AppendLine(Translations.StatisticNoConditioningFacts);

				if(isNeverSatisfiedCondition)
					sb.AppendLine(Translations.StatisticNeverSatisfiedConditions);
			}


			// Removes trailing line breaks, such as the blank line left after the position when no
			// message follows.
			return sb.ToString().TrimEnd('\r', '\n');
		}

		/// <summary>
		/// Finishes a pass. It records whether a start fact exists, draws the tooltip for the node
		/// under the mouse, and, when the Statistics filter is on, prints the counters gathered
		/// since StartDraw.
		/// </summary>
		public override void EndDraw(G2DGraphSurface surface)
		{
			m_statistics.NoStartFactDefined = (m_engine.Model.GetStartFact() == null);

			// Draw tooltip on mouse
			string textTooltip = GetTooltipText(surface.UnderMouse);

			if(!string.IsNullOrEmpty(textTooltip))
			{
				// Rectangle arround the cursor
				GRectangle rectTooltip = GRectangle.FromLocationSize(surface.Surface.CursorPosition, GSize.Empty);

				// 20 pixels à droite du curseur
				rectTooltip.Offset(20, 0);
				surface.Surface.DrawLabel(textTooltip, surface.InvariantFont, rectTooltip, false, false, false, true, false, MainGraphStyle.TooltipColor, Color.Black, Color.Black, 1, m_engine.ConfigGraphTooltipMaxWidth);
			}

			// Statistics
			if(IsFilterActivated(GraphFilterId.Statistics))
			{
				// Contenu
				StringBuilder sbStats = new StringBuilder();

				// Lines indented with two spaces are sub-entries of the last unindented line above
				// them.
				sbStats.AppendLine(m_statistics.Facts + " " + Translations.StatisticFacts);

				if(m_statistics.GroupFacts > 0)
					sbStats.AppendLine("  " + m_statistics.GroupFacts + " " + Translations.StatisticGroupFacts);

				// This line always appears, showing either the count of possible ends or the
				// translated no-end text when the count is zero.
				sbStats.AppendLine("  " + (m_statistics.PossibleEndFacts > 0 ? m_statistics.PossibleEndFacts + " " + Translations.StatisticPossibleEnds : Translations.StatisticNoEnd));
				sbStats.AppendLine(m_statistics.Actions + " " + Translations.StatisticActions);


				if(m_statistics.Conditions > 0)
					sbStats.AppendLine("  " + m_statistics.Conditions + " " + Translations.StatisticConditions);

				if(m_statistics.Comments > 0)
					sbStats.AppendLine(m_statistics.Comments + " " + Translations.StatisticComments);

				if(m_statistics.Errors > 0)
					sbStats.AppendLine(m_statistics.Errors + " " + Translations.StatisticErrors);

				if(m_statistics.NoStartFactDefined)
					sbStats.AppendLine("  " + Translations.StatisticNoStartDefined);

				if(m_statistics.UnreachableFacts > 0)
					sbStats.AppendLine("  " + m_statistics.UnreachableFacts + " " + Translations.StatisticUnreachableFacts);

				if(m_statistics.NoDestination > 0)
					sbStats.AppendLine("  " + m_statistics.NoDestination + " " + Translations.StatisticNoDestination);

				if(m_statistics.NeverSatisfiedConditions > 0)
					sbStats.AppendLine("  " + m_statistics.NeverSatisfiedConditions + " " + Translations.StatisticNeverSatisfiedConditions);

				if(m_statistics.NoConditioningFacts > 0)
					sbStats.AppendLine("  " + m_statistics.NoConditioningFacts + " " + Translations.StatisticNoConditioningFacts);

				if(m_statistics.Warnings > 0)
					sbStats.AppendLine(m_statistics.Warnings + " " + Translations.StatisticWarnings);

				if(m_statistics.EmptyFacts > 0)
					sbStats.AppendLine("  " + m_statistics.EmptyFacts + " " + Translations.StatisticWarningsForEmptyFacts);

				if(m_statistics.EmptyActions > 0)
					sbStats.AppendLine("  " + m_statistics.EmptyActions + " " + Translations.StatisticWarningsForEmptyActions);

				if(m_statistics.EmptyConditions > 0)
					sbStats.AppendLine("  " + m_statistics.EmptyConditions + " " + Translations.StatisticWarningsForEmptyConditions);

				// The statistics block is drawn in black at the surface origin, using the
				// invariant font.
				surface.Surface.DrawText(sbStats.ToString(), Color.Black, surface.InvariantFont, 0, 0);
			}
		}

		/// <summary>
		/// Draws the selection rectangle in the selection colour, with false and a width of 1 where
		/// the group interior call passes true and 0.
		/// </summary>
		public override void DrawSelection(G2DGraphSurface surface, GRectangle rect)
		{
			surface.Surface.DrawRectangle(MainGraphStyle.SelectionColor, rect, false, 1);
		}

		#endregion

		#region GraphFilterId

		/// <summary>
		/// Integer ids shared by BuildFiltersInternal, GetFilterName and every IsFilterActivated
		/// check in this class.
		/// </summary>
		public static class GraphFilterId
		{
			public const int ConditionLinks = 0;
			public const int ConditionTexts = 1;
			public const int Statistics = 2;
            public const int WarningEmptyElements = 3;
            public const int Errors = 4;
		}

		#endregion
	}
}
