/*
 * Draws a graph whose nodes are facts, actions and conditions, and hides every other node type.
 * Each node is colored from the model's visited, authorization and error checks. A drawing pass
 * starts with StartDraw, which clears the shared statistics counters. DrawNodeShape then adds to
 * those counters as it paints each node, and EndDraw reads them to print a summary at the
 * top-left, after painting the tooltip for the node under the mouse. DrawNodeText and GetText
 * build the labels, DrawEdge colors or skips links by their end types and name, and the two
 * Contains overloads answer hit tests and rubber-band selection.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation.Winform;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Viewer
{
    /// <summary>
    /// Keeps no per-node state of its own: every status it shows comes from queries on
    /// m_engine.Model, and these are evaluated again on each draw call, so edits to the model
    /// appear on the next redraw.
    /// </summary>
    public class GraphViewNative2014 : GraphView
    {
        // Variables
        private Color m_tooltipColor = Color.FromArgb(180, 255, 250, 157);

        // Constructors
        public GraphViewNative2014(Engine engine)
            : base(engine)
        {
        }

        // Public properties
        public override string Name { get { return "PELSAVIA Native 2014"; } }
        public override string Id { get { return "pelsavia.native.2014"; } }
        /// <summary>
        /// Groups get no separate border here; DrawNodeShape draws a group fact as an inner filled
        /// rectangle instead.
        /// </summary>
        public override int GroupBorderSize { get { return 0; } }

        // Public methods
        public override void StartDraw(G2DGraphSurface surface)
        {
            // The counters must be reset every pass because DrawNodeShape only ever increments
            // them; without this the totals would grow with each redraw.
            m_statistics.Clear();
        }

        protected override void BuildFiltersInternal()
        {
            // Registers the filter for the dashed fact-to-condition links, passing true as its
            // initial value; DrawEdge hides those links only when IsFilterActivated reports it
            // off.
            AddFilter(GraphFilterId.ConditionLinks, true);
        }

        /// <summary>
        /// Maps a filter id to its translated display name; any unknown id gives an empty string.
        /// </summary>
        public override string GetFilterName(int id)
        {
            switch (id)
            {
                case GraphFilterId.ConditionLinks:
                    return Translations.GraphFilterConditionLinks;
                default:
                    return string.Empty;
            }
        }

        public override bool IsDisplayed(G2DGraphNode node)
        {
            return IsValidNode(node);
        }

        /// <summary>
        /// The node-drawing, text and hit-test methods all start with this check, so a node of any
        /// other type produces no shape, no label and no hit.
        /// </summary>
        private bool IsValidNode(G2DGraphNode node)
        {
            if ((node is PELSAVIA.Core.Data.Action) || (node is PELSAVIA.Core.Data.Condition) || (node is PELSAVIA.Core.Data.Fact))
            {
                return true;
            }

            return false;
        }

        public override void DrawNodeShape(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
        {
            if (!IsValidNode(node))
            {
                return;
            }

            bool isSelected = surface.IsSelected(node);
            // A node is in the selection flow when it is the engine's current fact or belongs to
            // its current action; such nodes get a 3-unit border and a bold font or darker colors.
            bool isPartOfSelectionFlow = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);
            int borderSize = (isPartOfSelectionFlow ? 3 : 1);
            // A border color left Transparent means no warning, so the outer ring drawn later is
            // invisible for that node.
            Color fillColor = Color.Transparent, fillColorLabel = Color.Transparent, borderColor = Color.Transparent;
            GLineStyle lineStyle = GLineStyle.Solid;

            if (node is PELSAVIA.Core.Data.Fact)
            {
                m_statistics.Facts++;
                PELSAVIA.Core.Data.Fact fact = node as PELSAVIA.Core.Data.Fact;
                // An empty text or an empty label gives the same dotted dark-goldenrod ring, so
                // one or both empties look the same.
                if (m_engine.Model.IsTextEmpty(fact))
                {
                    borderColor = Color.DarkGoldenrod;
                    lineStyle = GLineStyle.Dot;
                }

                if (m_engine.Model.IsLabelEmpty(fact))
                {
                    borderColor = Color.DarkGoldenrod;
                    lineStyle = GLineStyle.Dot;
                }

                // Comment, unreachable and impasse are checked in that order and only the first
                // match is counted and colored; for example, a commented unreachable fact adds to
                // Comments but not to UnreachableFacts. A violet, red or orange color replaces
                // goldenrod but keeps any dotted style set above.
                if (m_engine.Model.HasComment(fact))
                {
                    m_statistics.Comments++;
                    borderColor = Color.Violet;
                }
                else if (m_engine.Model.IsUnreachable(fact))
                {
                    m_statistics.UnreachableFacts++;
                    borderColor = Color.Red;
                }
                else if (m_engine.Model.IsImpasse(fact))
                {
                    m_statistics.PossibleEndFacts++;
                    borderColor = Color.Orange;
                }

                // The fill shows whether the fact was visited (blue) or not (gray); nodes in the
                // selection flow get a darker label color.
                fillColor = fact.Visited ? Color.LightSkyBlue : Color.LightGray;
                fillColorLabel = fact.Visited ? Color.DodgerBlue : Color.Gray;
                if (isPartOfSelectionFlow) fillColorLabel = fact.Visited ? Color.DarkBlue : Color.Black;

                // The start fact shows "S" inside its shape; every other fact gets an empty label,
                // so only its fill and border are visible.
                surface.Surface.DrawLabel((m_engine.Model.GetStartFact() == fact) ? "S" : string.Empty, isPartOfSelectionFlow ? surface.BoldFont : surface.Font, nodeRect, true, true, false, false, true, fillColor, fillColorLabel, fillColorLabel, borderSize);

                // Group facts get a second rectangle inset by 16 zoomed units on each side and no
                // outer ring. The point Contains overload uses the same inset, so hit areas match
                // what is drawn.
                if (m_engine.Model.IsGroup(fact))
                {
                    m_statistics.GroupFacts++;
                    GRectangle subRect = nodeRect.GetInflate(surface.ApplyZoom(-16));
                    Color groupColor = fact.Visited ? Color.FromArgb(0xFF, 0xDE, 0xEB, 0xF7) : Color.FromArgb(0xFF, 0xF0, 0xF0, 0xF0);
                    fillColor = groupColor;
                    surface.Surface.DrawRectangle(groupColor, subRect, true);
                }
                else
                {
                    m_statistics.SingleFacts++;
                    // The warning ring is centered on the node with a size of twice the node
                    // width, drawn 2 units thick in the chosen border color and style.
                    surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, borderColor, 2, lineStyle);
                }
            }
            else if (node is PELSAVIA.Core.Data.Action)
            {
                m_statistics.Actions++;
                PELSAVIA.Core.Data.Action action = node as PELSAVIA.Core.Data.Action;
                // Action colors follow whether the action's condition is authorized; DrawNodeText
                // and DrawEdge repeat the same test, so the shape, label and links agree.
                bool authorized = m_engine.Model.IsAuthorized(action.Condition);

                // A missing destination takes priority over empty text: such an action gets a
                // solid red ring and is counted only under NoDestination.
                if (!m_engine.Model.HasDestination(action))
                {
                    m_statistics.NoDestination++;
                    borderColor = Color.Red;
                }
                else if (m_engine.Model.IsTextEmpty(action))
                {
                    m_statistics.EmptyActions++;
                    borderColor = Color.DarkGoldenrod;
                    lineStyle = GLineStyle.Dot;
                }

                fillColor = authorized ? Color.LightGreen : Color.LightSalmon;
                fillColorLabel = authorized ? Color.LimeGreen : Color.Salmon;
                if (isPartOfSelectionFlow) fillColorLabel = authorized ? Color.DarkGreen : Color.Red;

                surface.Surface.DrawRound(nodeRect, fillColor, fillColorLabel, borderSize);
                surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, borderColor, 2, lineStyle);
            }
            else if (node is PELSAVIA.Core.Data.Condition)
            {
                m_statistics.Conditions++;
                PELSAVIA.Core.Data.Condition condition = node as PELSAVIA.Core.Data.Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);

                // The two checks are independent, so one condition can add to both
                // NoConditioningFacts and NeverSatisfiedConditions; the ring is red in either
                // case.
                if (!m_engine.Model.HasConditioningFact(condition))
                {
                    m_statistics.NoConditioningFacts++;
                    borderColor = Color.Red;
                }
                if (m_engine.Model.IsNeverSatisfiedCondition(condition))
                {
                    m_statistics.NeverSatisfiedConditions++;
                    borderColor = Color.Red;
                }

                // The fill and the label show different things: the fill shows whether the
                // required fact was visited, and the label color shows whether the condition is
                // authorized.
                fillColor = condition.RequiredFactVisited ? Color.LightSkyBlue : Color.LightGray;
                fillColorLabel = authorized ? Color.LimeGreen : Color.Salmon;
                if (isPartOfSelectionFlow) fillColorLabel = authorized ? Color.DarkGreen : Color.Red;

                surface.Surface.DrawRound(nodeRect, fillColor, fillColorLabel, borderSize);
                // A "?" is drawn in the middle of the condition shape, in the bold font when the
                // condition is in the selection flow.
                surface.Surface.DrawText("?", Color.Black, isPartOfSelectionFlow ? surface.BoldFont : surface.Font, nodeRect, true, true, false, true);
                surface.Surface.DrawRound(nodeRect.Middle, nodeRect.Width * 2, Color.Transparent, borderColor, 2, lineStyle);
            }

            // The selection frame sits 16 zoomed units outside the node rectangle, is drawn as a
            // gray outline with no fill, and appears only for selected nodes.
            GRectangle selectedRect = nodeRect.GetInflate(surface.ApplyZoom(16));
            if (isSelected) surface.Surface.DrawRectangle(Color.Gray, selectedRect, false);
        }

        public override void DrawNodeText(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect)
        {
            if (!IsValidNode(node))
            {
                return;
            }

            bool isSelected = surface.IsSelected(node);
            bool isPartOfSelectionFlow = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);
            Color color = Color.Transparent;
            string text = GetText(node);
            // A limit of zero or less turns shortening off. Otherwise, each line longer than the
            // limit is cut by Truncate and gets "..." appended. Newlines at either end are then
            // trimmed, so a label ending in a newline leaves no empty last line.
            int breakLineSize = m_engine.ConfigGraphLabelTextLineBreak;
            if (breakLineSize > 0)
            {
                string[] lines = text.Split(new char[] { '\n' });
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Length > breakLineSize)
                        lines[i] = Gnerx.Tools.Text.GStringHelper.Truncate(lines[i], breakLineSize) + "...";
                }

                text = string.Join("\n", lines).Trim(new char[] { '\n' });
            }

            // The text colors match the label colors DrawNodeShape picks for the same node, so the
            // outline and the text agree.
            if (node is PELSAVIA.Core.Data.Fact)
            {
                PELSAVIA.Core.Data.Fact fact = node as PELSAVIA.Core.Data.Fact;
                color = fact.Visited ? Color.DodgerBlue : Color.Gray;
                if (isPartOfSelectionFlow) color = fact.Visited ? Color.DarkBlue : Color.Black;

                surface.Surface.DrawShapeLabel(text, isPartOfSelectionFlow ? surface.BoldFont : surface.Font, color, nodeRect);
            }
            else if (node is PELSAVIA.Core.Data.Action)
            {
                PELSAVIA.Core.Data.Action action = node as PELSAVIA.Core.Data.Action;
                bool authorized = m_engine.Model.IsAuthorized(action.Condition);

                color = authorized ? Color.LimeGreen : Color.Salmon;
                if (isPartOfSelectionFlow) color = authorized ? Color.DarkGreen : Color.Red;

                surface.Surface.DrawShapeLabel(text, isPartOfSelectionFlow ? surface.BoldFont : surface.Font, color, nodeRect);
            }
            else if (node is PELSAVIA.Core.Data.Condition)
            {
                PELSAVIA.Core.Data.Condition condition = node as PELSAVIA.Core.Data.Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);

                color = authorized ? Color.LimeGreen : Color.Salmon;
                if (isPartOfSelectionFlow) color = authorized ? Color.DarkGreen : Color.Red;

                surface.Surface.DrawShapeLabel(text, isPartOfSelectionFlow ? surface.BoldFont : surface.Font, color, nodeRect);
            }
        }

        public override void DrawEdge(G2DGraphSurface surface, G2DGraphEdge edge, GPoint sourcePoint, GPoint destinationPoint, bool selected)
        {
            // Edges that belong to the engine's current action are drawn 3 units wide; all others
            // are 1 unit wide.
            int borderSize = (m_engine.IsPartOfCurrentAction(edge) ? 3 : 1);
            DashStyle lineStyle = DashStyle.Solid;
            // Color.Empty means the edge is not drawn. Only the four source and destination type
            // pairs below set a color, and a fact-to-condition edge must also carry one of the two
            // names checked.
            Color color = Color.Empty;

            if ((edge.Source is PELSAVIA.Core.Data.Fact) && (edge.Destination is PELSAVIA.Core.Data.Condition))
            {
                // Conditioning links are dashed and follow the source fact's visited color; links
                // to a fact's conditions are solid and follow the condition's authorization.
                if (edge.Name == "Fact_Condition_Conditioning")
                {
                    PELSAVIA.Core.Data.Fact fact = edge.Source as PELSAVIA.Core.Data.Fact;
                    lineStyle = DashStyle.Dash;
                    color = fact.Visited ? Color.DodgerBlue : Color.Gray;
                }
                else if (edge.Name == "Fact_Condition_FactConditions")
                {
                    PELSAVIA.Core.Data.Condition condition = edge.Destination as PELSAVIA.Core.Data.Condition;
                    color = m_engine.Model.IsAuthorized(condition) ? Color.LightGreen : Color.LightSalmon;
                }
            }
            else if ((edge.Source is PELSAVIA.Core.Data.Fact) && (edge.Destination is PELSAVIA.Core.Data.Action))
            {
                PELSAVIA.Core.Data.Action action = edge.Destination as PELSAVIA.Core.Data.Action;
                color = m_engine.Model.IsAuthorized(action.Condition) ? Color.LightGreen : Color.LightSalmon;
            }
            else if ((edge.Source is PELSAVIA.Core.Data.Action) && (edge.Destination is PELSAVIA.Core.Data.Fact))
            {
                PELSAVIA.Core.Data.Action action = edge.Source as PELSAVIA.Core.Data.Action;
                color = m_engine.Model.IsAuthorized(action.Condition) ? Color.LightGreen : Color.LightSalmon;
            }
            else if ((edge.Source is PELSAVIA.Core.Data.Condition) && (edge.Destination is PELSAVIA.Core.Data.Action))
            {
                PELSAVIA.Core.Data.Condition condition = edge.Source as PELSAVIA.Core.Data.Condition;
                color = m_engine.Model.IsAuthorized(condition) ? Color.LightGreen : Color.LightSalmon;
            }

            if (!color.IsEmpty)
            {
                // Conditioning links are left out only when the ConditionLinks filter is off;
                // every other colored edge is always drawn.
                if (!IsFilterActivated(GraphFilterId.ConditionLinks) && (edge.Source is PELSAVIA.Core.Data.Fact) && (edge.Destination is PELSAVIA.Core.Data.Condition) && (edge.Name == "Fact_Condition_Conditioning"))
                {
                    // Do not draw the link
                }
                else
                {
                    surface.Surface.DrawLine(color, sourcePoint, destinationPoint, lineStyle, borderSize, false, true);
                }
            }
        }

        /// <summary>
        /// For rubber-band selection, a node is picked only when its whole rectangle lies inside
        /// the selection rectangle.
        /// </summary>
        public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GRectangle containingRect, bool bordersOnly)
        {
            if (!IsValidNode(node)) return false;

            return containingRect.Contains(nodeRect);
        }

        public override bool Contains(G2DGraphSurface surface, G2DGraphNode node, GRectangle nodeRect, GPoint point, bool bordersOnly)
        {
            if (!IsValidNode(node)) return false;

            if (!nodeRect.Contains(point)) return false;

            // Exclude the inside if group nodes, because the user can drag other nodes inside otherwise.
            if ((node is PELSAVIA.Core.Data.Fact) && bordersOnly != false && m_engine.Model.IsGroup(node as PELSAVIA.Core.Data.Fact))
            {
                // When bordersOnly is true, a point more than 16 zoomed units inside a group
                // fact's edge misses the group, which matches the inner rectangle DrawNodeShape
                // draws.
                GRectangle subRect = nodeRect.GetInflate(surface.ApplyZoom(-16));
                if (subRect.Contains(point)) return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the label text shared by DrawNodeText and the tooltip's ancestor lines; any node
        /// that is not a fact, action or condition gives an empty string.
        /// </summary>
        public string GetText(G2DGraphNode node)
        {
            if (!IsValidNode(node)) return string.Empty;

            if (node is PELSAVIA.Core.Data.Fact)
            {
                return (node as PELSAVIA.Core.Data.Fact).Label;
            }
            else if (node is PELSAVIA.Core.Data.Action)
            {
                PELSAVIA.Core.Data.Action action = node as PELSAVIA.Core.Data.Action;
                // Trailing commas and spaces are cut from the printed prefix. For example, "A, B,
                // " becomes "(A, B)" on its own line above the description, and an empty prefix
                // adds nothing.
                string prefix = action.PrintedPrefix.TrimEnd(',', ' ');
                return (string.IsNullOrEmpty(prefix) ? string.Empty : "(" + prefix + ")\n") + action.Description;
            }
            else if (node is PELSAVIA.Core.Data.Condition)
            {
                PELSAVIA.Core.Data.Condition condition = node as PELSAVIA.Core.Data.Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);

                // Produces text of the form "<label visited? yes>" from translated words; a
                // condition without a conditioning fact falls through to an empty string.
                if (condition.ConditioningFact != null)
                {
                    return "<" + condition.ConditioningFact.Label + " " + (condition.RequiredFactVisited ? Translations.Visited : Translations.NotVisited) + Translations.QuestionEnd + " " + (authorized ? Translations.Yes : Translations.No) + ">";
                }
            }

            return string.Empty;
        }

        public string GetTooltipText(G2DGraphNode node)
        {
            // A null node means nothing is under the mouse; the empty result makes EndDraw skip
            // the tooltip.
            if (node == null) return string.Empty;

            StringBuilder builder = new StringBuilder();
            bool first = true;

            // Writes one line per ancestor, in the order GetAncestors returns them, with the
            // translated "Inside" word before every line after the first. Newlines from GetText
            // become spaces so each ancestor stays on one line. A blank line follows even when
            // there are no ancestors.
            G2DGraphNode[] ancestors = m_engine.Model.GetAncestors(node);
            foreach (G2DGraphNode ancestor in ancestors)
            {
                builder.AppendLine(((first ? string.Empty : Translations.Inside + " ")) + "\"" + GetText(ancestor).Replace("\n", " ") + "\"");
                first = false;
            }
            builder.AppendLine();

            // A group fact reuses the group statistics label as its type name. An unsupported node
            // type gets an empty type name, but its coordinates are still printed.
            string nodeType = string.Empty;
            if (node is PELSAVIA.Core.Data.Fact)
            {
                if (m_engine.Model.IsGroup(node as PELSAVIA.Core.Data.Fact))
                    nodeType = Translations.StatisticGroupFacts;
                else
                    nodeType = Translations.Fact;
            }
            else if (node is PELSAVIA.Core.Data.Action)
                nodeType = Translations.Action;
            else if (node is PELSAVIA.Core.Data.Condition)
                nodeType = Translations.Condition;

            builder.Append(nodeType);
            builder.Append(" (");
            // Coordinates are cast to long, which drops the fractional part; for example, 12.7
            // prints as 12.
            builder.Append("x:" + (long)node.X);
            builder.Append(", ");
            builder.Append("y:" + (long)node.Y);
            builder.AppendLine(")");
            builder.AppendLine();

            if (node is PELSAVIA.Core.Data.Fact)
            {
                PELSAVIA.Core.Data.Fact fact = node as PELSAVIA.Core.Data.Fact;

                // Unlike the priority used in DrawNodeShape, these checks are listed
                // independently, so a commented unreachable fact shows both the comment line and
                // the unreachable line here.
                bool unreachableError = m_engine.Model.IsUnreachable(fact);
                bool impasseError = m_engine.Model.IsImpasse(fact);
                bool emptyWarning = m_engine.Model.IsTextEmpty(fact) || m_engine.Model.IsLabelEmpty(fact);
                bool commentsWarning = m_engine.Model.HasComment(fact);

                if (commentsWarning)
                {
                    builder.AppendLine(Translations.StatisticComments + " : " + fact.Comment);
                }

                if (unreachableError)
                {
                    builder.AppendLine(Translations.StatisticUnreachableFacts);
                }

                if (impasseError)
                {
                    builder.AppendLine(Translations.StatisticPossibleEnds);
                }

                if (emptyWarning)
                {
                    builder.AppendLine(Translations.StatisticWarningsForEmptyFacts);

                }

                // The two media flags are reported only when they are false, and the media count
                // only when it is above zero.
                if (!fact.ParentInheritanceMedia)
                {
                    builder.AppendLine(Translations.MediaNoParentInheritance);
                }

                if (!fact.MediaGenerateMerged)
                {
                    builder.AppendLine(Translations.MediaNoGenerateMerged);
                }

                if (fact.DirectFact_Medias.Length > 0)
                {
                    builder.AppendLine(fact.DirectFact_Medias.Length + " media");
                }
            }
            else if (node is PELSAVIA.Core.Data.Action)
            {
                PELSAVIA.Core.Data.Action action = node as PELSAVIA.Core.Data.Action;

                bool emptyWarning = m_engine.Model.IsTextEmpty(action);
                // nodestError is true when a destination exists, so the message is added when it
                // is false.
                bool nodestError = m_engine.Model.HasDestination(action);

                if (!nodestError)
                {
                    builder.AppendLine(Translations.StatisticNoDestination);
                }

                if (emptyWarning)
                {
                    builder.AppendLine(Translations.StatisticWarningsForEmptyActions);
                }
            }
            else if (node is PELSAVIA.Core.Data.Condition)
            {
                PELSAVIA.Core.Data.Condition condition = node as PELSAVIA.Core.Data.Condition;

                bool noCondFactError = !m_engine.Model.HasConditioningFact(condition);
                bool neverSatisfiedError = m_engine.Model.IsNeverSatisfiedCondition(condition);

                if (noCondFactError) builder.AppendLine(Translations.StatisticNoConditioningFacts);
                if (neverSatisfiedError) builder.AppendLine(Translations.StatisticNeverSatisfiedConditions);
            }

            // Trailing newlines from the last AppendLine calls are removed so the tooltip does not
            // end in blank lines, for example after the coordinate line of a node with no
            // warnings.
            return builder.ToString().TrimEnd('\r', '\n');
        }

        public override void EndDraw(G2DGraphSurface surface)
        {
            // This is a model-wide check, so it is made once per pass here rather than in each
            // DrawNodeShape call.
            m_statistics.NoStartFactDefined = m_engine.Model.GetStartFact() == null;

            string tooltipText = GetTooltipText(surface.UnderMouse);
            if (!string.IsNullOrEmpty(tooltipText))
            {
                // The tooltip is anchored at the cursor with zero size and shifted 20 units right
                // so the pointer does not cover it; the last argument passes the configured
                // maximum width.
                GRectangle tooltipRect = GRectangle.FromLocationSize(surface.Surface.CursorPosition, GSize.Empty);
                tooltipRect.Offset(20, 0);
                surface.Surface.DrawLabel(tooltipText, surface.InvariantFont, tooltipRect, false, false, false, true, false, m_tooltipColor, Color.Black, Color.Black, 1, m_engine.ConfigGraphTooltipMaxWidth);
            }

            // Add statistics
            StringBuilder statistics = new StringBuilder();
            // Lines indented by two spaces are sub-items of the unindented line above them. The
            // possible-end line always appears: it shows the count, or the no-end text when the
            // count is zero.
            statistics.AppendLine(m_statistics.Facts + " " + Translations.StatisticFacts);

            if (m_statistics.GroupFacts > 0)
                statistics.AppendLine("  " + m_statistics.GroupFacts + " " + Translations.StatisticGroupFacts);

            statistics.AppendLine("  " + (m_statistics.PossibleEndFacts > 0 ? m_statistics.PossibleEndFacts + " " + Translations.StatisticPossibleEnds : Translations.StatisticNoEnd));
            statistics.AppendLine(m_statistics.Actions + " " + Translations.StatisticActions);

            if (m_statistics.Conditions > 0)
                statistics.AppendLine("  " + m_statistics.Conditions + " " + Translations.StatisticConditions);

            if (m_statistics.Comments > 0) statistics.AppendLine(m_statistics.Comments + " " + Translations.StatisticComments);
            if (m_statistics.Errors > 0) statistics.AppendLine(m_statistics.Errors + " " + Translations.StatisticErrors);
            if (m_statistics.NoStartFactDefined) statistics.AppendLine("  " + Translations.StatisticNoStartDefined);
            if (m_statistics.UnreachableFacts > 0) statistics.AppendLine("  " + m_statistics.UnreachableFacts + " " + Translations.StatisticUnreachableFacts);
            if (m_statistics.NoDestination > 0) statistics.AppendLine("  " + m_statistics.NoDestination + " " + Translations.StatisticNoDestination);
            if (m_statistics.NeverSatisfiedConditions > 0) statistics.AppendLine("  " + m_statistics.NeverSatisfiedConditions + " " + Translations.StatisticNeverSatisfiedConditions);
            if (m_statistics.NoConditioningFacts > 0) statistics.AppendLine("  " + m_statistics.NoConditioningFacts + " " + Translations.StatisticNoConditioningFacts);
            if (m_statistics.Warnings > 0) statistics.AppendLine(m_statistics.Warnings + " " + Translations.StatisticWarnings);
            if (m_statistics.EmptyFacts > 0) statistics.AppendLine("  " + m_statistics.EmptyFacts + " " + Translations.StatisticWarningsForEmptyFacts);
            if (m_statistics.EmptyActions > 0) statistics.AppendLine("  " + m_statistics.EmptyActions + " " + Translations.StatisticWarningsForEmptyActions);
            if (m_statistics.EmptyConditions > 0) statistics.AppendLine("  " + m_statistics.EmptyConditions + " " + Translations.StatisticWarningsForEmptyConditions);

            // The summary is drawn last, at the origin, in the invariant font.
            surface.Surface.DrawText(statistics.ToString(), Color.Black, surface.InvariantFont, 0, 0);
        }

        public override void DrawSelection(G2DGraphSurface surface, GRectangle rect)
        {
            // The rubber-band rectangle is drawn as a 1-unit gray outline with no fill.
            surface.Surface.DrawRectangle(Color.Gray, rect, false, 1);
        }

        /// <summary>
        /// Filter id 0 stands for the condition links; BuildFiltersInternal, GetFilterName and
        /// DrawEdge all refer to it through this constant.
        /// </summary>
        private static class GraphFilterId
        {
            public const int ConditionLinks = 0;
        }
    }
}
