/*
 * Renders a graph of facts, actions, conditions and activators onto a 2D graph control, choosing
 * shapes, colours, line styles and labels from model checks on each element and from the engine's
 * current fact and action. A drawing pass runs StartDraw, then the per-node and per-edge draw
 * calls, then EndDraw. StartDraw clears the m_statistics counters, DrawNodeShape adds to them as
 * it draws, and EndDraw turns them into a summary that is published and optionally drawn, so the
 * counts only hold in that order. Numbered filters decide which labels, links, warnings and errors
 * appear, and hit tests, tooltips and label text use the same node-kind check as drawing, so nodes
 * of any other kind are ignored throughout.
 */
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.Presentation;
using Gnerx.Tools.Presentation.Display;
using Gnerx.Tools.Presentation.Display.Abstract;
using Gnerx.Tools.Text;
using System;
using System.Linq;
using System.Text;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Resources;
using Activator = PELSAVIA.Core.Data.Activator;

namespace PELSAVIA.Editor.Viewer
{
    /// <summary>
    /// Draws each of the four node kinds with its own shape and colour rules; nodes of any other
    /// kind are neither drawn, counted, labelled nor hit.
    /// </summary>
    public class GraphViewNative2016 : GraphView
    {
        public override string Name => "PELSAVIA Native 2016";
        public override string Id => "pelsavia.native.2016";
        public GraphViewNative2016(Engine engine) : base(engine) { }

        /// <summary>
        /// Numeric ids of the view's filters, used as keys by AddFilter, IsFilterActivated and
        /// GetFilterName, so each value must stay unique; the numbers do not follow the menu order
        /// set in BuildFiltersInternal.
        /// </summary>
        public static class GraphFilterId
        {
            public const int ConditionLinks = 0;
            public const int ConditionTexts = 1;
            public const int Statistics = 2;
            public const int WarningEmptyElements = 3;
            public const int Errors = 4;
            public const int Inheritances = 5;
            public const int ConditionPrefixes = 6;
        }

        /// <summary>
        /// Registers every filter id with its starting state: Statistics and Inheritances start
        /// off, the other five start on.
        /// </summary>
        protected override void BuildFiltersInternal()
        {
            // these filters are presented in the View Menu, in the same order
            this.AddFilter(GraphFilterId.ConditionLinks, activated: true);
            this.AddFilter(GraphFilterId.ConditionTexts, activated: true);
            this.AddFilter(GraphFilterId.ConditionPrefixes, activated: true);
            this.AddFilter(GraphFilterId.Statistics, activated: false);
            this.AddFilter(GraphFilterId.WarningEmptyElements, activated: true);
            this.AddFilter(GraphFilterId.Errors, activated: true);
            this.AddFilter(GraphFilterId.Inheritances, activated: false);
        }

        /// <summary>
        /// Width of the band drawn inside a group fact, before zoom; DrawNodeShape insets the inner
        /// ellipse by the full value and the initial-visit icon by half, and the point hit test
        /// uses the same inset to tell the band from the interior.
        /// </summary>
        public override int GroupBorderSize => 14;

        /// <summary>
        /// Resets the counters at the start of each pass, so the totals EndDraw reports cover only
        /// the nodes drawn since; without this they would keep growing on every redraw.
        /// </summary>
        public override void StartDraw(G2DGraphControl surface)
        {
            this.m_statistics.Clear();
        }

        /// <summary>
        /// Maps a filter id to its translated menu label; an id outside GraphFilterId yields an
        /// empty string.
        /// </summary>
        public override String GetFilterName(int id)
        {
            if (id == GraphFilterId.ConditionLinks) return Translations.GraphFilterConditionLinks;
            if (id == GraphFilterId.ConditionTexts) return Translations.GraphFilterConditionTexts;
            if (id == GraphFilterId.ConditionPrefixes) return Translations.GraphFilterConditionPrefixes;
            if (id == GraphFilterId.Statistics) return Translations.GraphFilterStatistics;
            if (id == GraphFilterId.WarningEmptyElements) return Translations.GraphFilterWarningEmptyElements;
            if (id == GraphFilterId.Errors) return Translations.GraphFilterErrors;
            if (id == GraphFilterId.Inheritances) return Translations.GraphFilterInheritances;
            return string.Empty;
        }

        /// <summary>
        /// Draws one node's shape by kind and, as a side effect, adds it to m_statistics, so a node
        /// drawn twice in one pass is counted twice. Fill colours come from the node's own state
        /// and from whether the engine marks it as the current fact or part of the current action;
        /// a separate highlight frame shows warnings and errors.
        /// </summary>
        public override void DrawNodeShape(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect)
        {
            // Nodes of other kinds are skipped here and so never reach the statistics either.
            if (!IsValidNode(node)) return;
            
            bool selected = surface.IsSelected(node);
            bool partOfCurrentAction = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);

            // Defaults for every kind: a one-unit transparent outline, transparent fill and
            // highlight colour, and a solid frame style, which the branches below override.
            int shapeBorderSize = 1;
            GColor borderColor = GColor.Transparent;
            GColor shapeColor = GColor.Transparent;
            GColor iconColor = GColor.Transparent;
            GLineStyle emptyElementBorderStyle = GLineStyle.Solid;

            // Selection changes only the outline of the main shape; the fill still follows the
            // node's own state.
            if (selected) borderColor = MainGraphStyle.SelectedBorderColor;

            if (node is Fact)
            {
                // Every fact is counted here, before the group check further down, so Facts always
                // equals GroupFacts plus SingleFacts.
                m_statistics.Facts++;
                Fact fact = node as Fact;

                bool emptyText = m_engine.Model.IsTextEmpty(fact);
                bool emptyLabel = m_engine.Model.IsLabelEmpty(fact);
                bool hasComment = m_engine.Model.HasComment(fact);
                bool unreachable = m_engine.Model.IsUnreachable(fact);
                bool impasse = m_engine.Model.IsImpasse(fact);
                bool groupFact = m_engine.Model.IsGroup(fact);
                bool stateManager = m_engine.Model.IsStateManager(fact);

                // The checks that follow each overwrite iconColor, so the last true one sets the
                // highlight colour. The precedence from lowest to highest is empty text, empty
                // label, impasse, unreachable, comment. The dotted style comes only from the
                // emptiness checks, and a fact counts once as empty.
                if (emptyText || emptyLabel) m_statistics.EmptyFacts++;

                if (emptyText)
                {
                    iconColor = MainGraphStyle.TextEmptyColor;
                    emptyElementBorderStyle = GLineStyle.Dot;
                }

                if (emptyLabel)
                {
                    iconColor = MainGraphStyle.LabelEmptyColor;
                    emptyElementBorderStyle = GLineStyle.Dot;
                }

                // Impasse is ignored for unreachable facts, so an unreachable dead end is counted
                // only as unreachable, never as a possible end.
                if (!unreachable && impasse)
                {
                    m_statistics.PossibleEndFacts++;
                    iconColor = MainGraphStyle.ImpasseColor;
                }

                if (unreachable)
                {
                    m_statistics.UnreachableFacts++;
                    iconColor = MainGraphStyle.UnreachableColor;
                }

                if (hasComment)
                {
                    m_statistics.Comments++;
                    iconColor = MainGraphStyle.CommentColor;
                }

                // fact color
                shapeColor = partOfCurrentAction
                    ? fact.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor
                    : fact.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor;

                // The icon colour tracks only the Visited flag, not whether the fact belongs to
                // the current action.
                GColor iconBorderColor = fact.Visited ? MainGraphStyle.IconVisitedColor : MainGraphStyle.IconUnvisitedColor;

                // shape
                surface.Surface.DrawShape(GShapeStyle.Ellipse, nodeRect, shapeColor, borderColor, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);

                // icon
                if (m_engine.Model.GetStartFact() == fact)
                {
                    // The start fact gets a diamond icon; it takes precedence over the
                    // initial-visit ring, so a start fact never shows both. The rectangle is
                    // inflated by minus a fifth of the node width, e.g. -20 for a 100-wide node.
                    surface.Surface.DrawShape(GShapeStyle.Diamond, nodeRect.GetInflate(-nodeRect.Width / 5d), iconBorderColor, GColor.Transparent, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);
                }
                else if (fact.InitialyVisited)
                {
                    // Non-group facts use the same fifth-of-width inset as the start icon.
                    GRectangle rect = nodeRect;
                    // For a group fact the inset is half the group border and goes through
                    // ApplyZoom, so it scales with zoom and lands between the outer edge and the
                    // inner ellipse drawn below.
                    if (groupFact) rect.Inflate(surface.ApplyZoom(-GroupBorderSize / 2d)); // group facts need a reduced icon
                    else rect.Inflate(-nodeRect.Width / 5d);
                    surface.Surface.DrawShape(GShapeStyle.Ellipse, rect, iconBorderColor, GColor.Transparent, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);
                }

                // group fact
                if (groupFact)
                {
                    m_statistics.GroupFacts++;
                    // The inner ellipse is inset by the full zoomed border, leaving a band of the
                    // outer shape visible; the point hit test uses this same rectangle.
                    GRectangle rectInner = nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize));

                    // State-manager groups get a dotted black inner outline; other groups get a
                    // transparent one.
                    GLineStyle gfBorderStyle = stateManager ? GLineStyle.Dot : GLineStyle.Solid;
                    GColor gfBorderColor = stateManager ? GColor.Black : GColor.Transparent;

                    surface.Surface.DrawShape(GShapeStyle.Ellipse, rectInner, fact.Visited ? MainGraphStyle.VisitedGroupColor : MainGraphStyle.UnvisitedGroupColor, gfBorderColor, shapeBorderSize, gfBorderStyle, GHatchStyle.Solid);
                    // Returning here means group facts never get the empty or error frame below,
                    // although their flags were already counted.
                    return;
                }
                else
                {
                    m_statistics.SingleFacts++;
                }

                // empty and error highlight
                if ((emptyText || emptyLabel) && IsFilterActivated(GraphFilterId.WarningEmptyElements) || (hasComment || unreachable || impasse) && IsFilterActivated(GraphFilterId.Errors))
                {
                    surface.Surface.DrawShape(GShapeStyle.Rectangle, nodeRect.GetScale(2), GColor.Transparent, iconColor, 2, emptyElementBorderStyle, GHatchStyle.Solid);
                }
            }
            else if (node is Core.Data.Action)
            {
                // Actions are counted before their checks, and each check below adds to its own
                // counter independently.
                m_statistics.Actions++;
                Core.Data.Action action = node as Core.Data.Action;

                bool authorized = m_engine.Model.IsAuthorized(action);
                bool emptyText = m_engine.Model.IsTextEmpty(action);
                bool hasDestination = m_engine.Model.HasDestination(action);
                // An action's reachability is that of its source fact.
                bool unreachable = m_engine.Model.IsUnreachable(action.SourceFact);
                bool hasConditions = m_engine.Model.HasConditions(action);
                bool hasOneCondition = m_engine.Model.HasOneCondition(action);

                // Marker drawn inside the action: nothing without conditions, "?" for exactly one,
                // "||" when IsConditionOr is set, "&" otherwise.
                string conditionTypeText = String.Empty;
                if (!hasConditions) conditionTypeText = String.Empty;
                else if (hasOneCondition) conditionTypeText = "?";
                else if (action.IsConditionOr) conditionTypeText = "||";
                else conditionTypeText = "&";

                // As with facts, later checks overwrite iconColor: no destination beats
                // unreachable, which beats empty text, and only empty text sets the dotted style.
                if (emptyText)
                {
                    m_statistics.EmptyActions++;
                    iconColor = MainGraphStyle.EmptyActionColor;
                    emptyElementBorderStyle = GLineStyle.Dot;
                }

                if (unreachable)
                {
                    m_statistics.UnreachableActions++;
                    iconColor = MainGraphStyle.UnreachableColor;
                }

                if (!hasDestination)
                {
                    m_statistics.NoDestination++;
                    iconColor = MainGraphStyle.NoDestinationColor;
                }

                // action color
                shapeColor = partOfCurrentAction ?
                    (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor)
                    : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);

                //shape
                surface.Surface.DrawShape(GShapeStyle.Rectangle, nodeRect, shapeColor, borderColor, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);

                // icon
                if (hasConditions)
                {
                    // The marker is drawn in the background colour with an outline, laid out over
                    // the whole node rectangle.
                    surface.Surface.DrawText(conditionTypeText, MainGraphStyle.BackgroundColor, surface.Font, nodeRect, withOutline: true);
                }

                // empty and error highlight
                if (emptyText && IsFilterActivated(GraphFilterId.WarningEmptyElements) || (!hasDestination || unreachable) && IsFilterActivated(GraphFilterId.Errors))
                {
                    // Reached when empty text meets the empty-elements filter, or a missing
                    // destination or unreachable source meets the Errors filter.
                    surface.Surface.DrawShape(GShapeStyle.Rectangle, nodeRect.GetScale(2), GColor.Transparent, iconColor, 2, emptyElementBorderStyle, GHatchStyle.Solid);
                }
            }
            else if (node is Activator)
            {
                // light dots
                iconColor = (node as Activator).Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.CurrentUnvisitedColor;
                // Activators are not counted and have no frame; the box and its cross share one
                // colour from Visited, and an unvisited activator uses the current-unvisited
                // colour rather than the plain unvisited one.
                surface.Surface.DrawShape(GShapeStyle.Rectangle, nodeRect, shapeColor, iconColor, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);
                surface.Surface.DrawLine(iconColor, nodeRect.MiddleTop, nodeRect.MiddleBottom, GLineStyle.Solid, 1, drawMiddleDash: false, enableArrowLastPoint: false);
                surface.Surface.DrawLine(iconColor, nodeRect.MiddleLeft, nodeRect.MiddleRight, GLineStyle.Solid, 1, drawMiddleDash: false, enableArrowLastPoint: false);
            }
            else if (node is Condition)
            {
                // Conditions are counted before their checks; each failing check also adds to its
                // own counter.
                m_statistics.Conditions++;

                Condition condition = node as Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);
                bool conditioning = m_engine.Model.HasConditioningFact(condition);
                bool neverSatisfied = m_engine.Model.IsNeverSatisfiedCondition(condition);

                if (!conditioning)
                {
                    m_statistics.NoConditioningFacts++;
                    iconColor = MainGraphStyle.NoConditioningFactColor;
                }

                // Checked last, so a never-satisfied condition frames in its own colour even when
                // it also has no conditioning fact.
                if (neverSatisfied)
                {
                    m_statistics.NeverSatisfiedConditions++;
                    iconColor = MainGraphStyle.NeverStatisfiedConditionsColor;
                }

                // color
                shapeColor = partOfCurrentAction ?
                    (condition.RequiredFactVisited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor)
                    : (condition.RequiredFactVisited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor);

                // shape
                surface.Surface.DrawShape(GShapeStyle.Hexagon, nodeRect, shapeColor, borderColor, shapeBorderSize, GLineStyle.Solid, GHatchStyle.Solid);

                // error
                if ((neverSatisfied || !conditioning) && IsFilterActivated(GraphFilterId.Errors))
                {
                    // Condition frames ignore the empty-elements filter and always use the solid
                    // style, since nothing in this branch changes it.
                    surface.Surface.DrawShape(GShapeStyle.Rectangle, nodeRect.GetScale(2), GColor.Transparent, iconColor, 2, emptyElementBorderStyle, GHatchStyle.Solid);
                }
            }
        }

        /// <summary>
        /// Draws the label below each node using GetNodeText, so the filters that change that text
        /// take effect here; unlike DrawNodeShape it counts nothing, and activators get no label.
        /// </summary>
        public override void DrawNodeText(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect)
        {
            if (!IsValidNode(node)) return;
            
            bool selected = surface.IsSelected(node);
            bool partOfCurrentAction = m_engine.IsCurrentFact(node) || m_engine.IsPartOfCurrentAction(node);
            GColor textColor = GColor.Transparent;
            GFont font = null;

            string text = GetNodeText(node);

            // Turning condition texts off blanks only the label; the hexagon is still drawn.
            if (node is Condition && !IsFilterActivated(GraphFilterId.ConditionTexts))
            {
                text = string.Empty;
            }

            // LINE BREAK with truncation
            int textLineBreak = m_engine.ConfigGraphLabelTextLineBreak;
            // A limit of zero or less turns truncation off. Otherwise each line longer than the
            // limit is passed through Truncate and gets "..." appended; with a limit of 10, a
            // 14-character line is cut, while a 6-character line is kept as it is.
            if (textLineBreak > 0)
            {
                string[] lines = text.Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Length > textLineBreak) lines[i] = lines[i].Truncate(textLineBreak) + "...";
                }
                // Leading and trailing line feeds are dropped, such as the one left after an
                // action's prefix line when its description is empty; this only happens when
                // truncation is on.
                text = string.Join("\n", lines).Trim('\n');
            }

            if (node is Fact)
            {
                Fact fact = node as Fact;

                textColor = partOfCurrentAction
                    ? fact.Visited ? MainGraphStyle.CurrentVisitedTextColor : MainGraphStyle.CurrentUnvisitedTextColor
                    : fact.Visited ? MainGraphStyle.VisitedTextColor : MainGraphStyle.UnvisitedTextColor;
                // Nodes in the current action get the bold font; conditions below use the smaller
                // fonts.
                font = partOfCurrentAction ? surface.BoldFont : surface.Font;

                DrawShapeLabel(surface, text, font, textColor, nodeRect);
                return;
            }

            if (node is Core.Data.Action)
            {
                Core.Data.Action action = node as Core.Data.Action;
                bool authorized = m_engine.Model.IsAuthorized(action);

                textColor = partOfCurrentAction
                    ? authorized ? MainGraphStyle.CurrentAuthorizedTextColor : MainGraphStyle.CurrentUnauthorizedTextColor
                    : authorized ? MainGraphStyle.AuthorizedTextColor : MainGraphStyle.UnauthorizedTextColor;
                font = partOfCurrentAction ? surface.BoldFont : surface.Font;

                DrawShapeLabel(surface, text, font, textColor, nodeRect);
                return;
            }

            if (node is Condition)
            {
                Condition condition = node as Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);

                textColor = partOfCurrentAction
                    ? condition.RequiredFactVisited ? MainGraphStyle.CurrentVisitedTextColor : MainGraphStyle.CurrentUnvisitedTextColor
                    : condition.RequiredFactVisited ? MainGraphStyle.VisitedTextColor : MainGraphStyle.UnvisitedTextColor;
                font = partOfCurrentAction ? surface.SmallBoldFont : surface.SmallFont;

                DrawShapeLabel(surface, text, font, textColor, nodeRect);
                return;
            }
        }

        /// <summary>
        /// Centres the text horizontally on rect and draws it at the rectangle's bottom edge, so it
        /// sits under the shape. E.g. X 100, width 40 and a 30-wide label give x = 100 + 20 - 15 =
        /// 105.
        /// </summary>
        public void DrawShapeLabel(G2DGraphControl surface, String text, GFont font, GColor color, GRectangle rect)
        {
            // Draw label with a center alignment
            GSizeInt sizeLabel = surface.Surface.MeasureString(text, font);
            int x = (int)(rect.X + rect.Width / 2 - sizeLabel.Width / 2);
            surface.Surface.DrawText(text, color, font, x, (int)rect.Bottom);
        }

        /// <summary>
        /// Picks colour, style and arrow from the kinds at both ends; edges between any other pair
        /// of kinds keep an empty colour and are not drawn. Edges in the current action are 3 wide,
        /// all others 1.
        /// </summary>
        public override void DrawEdge(G2DGraphControl surface, G2DGraphEdge edge, GPoint sourcePoint, GPoint destinationPoint, bool selected)
        {
            bool partOfCurrentAction = m_engine.IsPartOfCurrentAction(edge);
            int size = partOfCurrentAction ? 3 : 1;
            GLineStyle style = GLineStyle.Solid;
            GColor color = GColor.Empty;
            bool drawArrow = true;

            if ((edge.Source is Fact) && (edge.Destination is Condition))
            {
                // Among fact-to-condition edges only those with this exact name get a colour; any
                // other name leaves it empty, so the edge is skipped.
                if (edge.Name == "Fact_Condition_Conditioning")
                {
                    Condition condition = edge.Destination as Condition;
                    bool authorized = m_engine.Model.IsAuthorized(condition);
                    // The link is coloured by the condition's authorization and drawn dashed
                    // without an arrow.
                    color = partOfCurrentAction ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor) : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
                    style = GLineStyle.Dash;
                    drawArrow = false;
                }
            }
            else if ((edge.Source is Fact) && (edge.Destination is Core.Data.Action))
            {
                // Both fact-action directions take their colour from the action's authorization
                // and keep the solid style and arrow.
                Core.Data.Action action = edge.Destination as Core.Data.Action;
                bool authorized = m_engine.Model.IsAuthorized(action);
                color = partOfCurrentAction ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor) : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
            }
            else if ((edge.Source is Core.Data.Action) && (edge.Destination is Fact))
            {
                Core.Data.Action action = edge.Source as Core.Data.Action;
                bool authorized = m_engine.Model.IsAuthorized(action);
                color = partOfCurrentAction ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor) : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
            }
            else if ((edge.Destination is Condition) && (edge.Source is Core.Data.Action))
            {
                // Action-to-condition links are dashed without an arrow and coloured by the
                // condition's authorization, like conditioning links.
                Condition condition = edge.Destination as Condition;
                bool authorized = m_engine.Model.IsAuthorized(condition);
                color = partOfCurrentAction ? (authorized ? MainGraphStyle.CurrentAuthorizedColor : MainGraphStyle.CurrentUnauthorizedColor) : (authorized ? MainGraphStyle.AuthorizedColor : MainGraphStyle.UnauthorizedColor);
                style = GLineStyle.Dash;
                drawArrow = false;
            }
            else if ((edge.Source is Fact) && (edge.Destination is Activator))
            {
                // Links with an activator are dotted with an arrow and coloured by the Visited
                // flag of whichever end is the source.
                Fact fact = edge.Source as Fact;
                color = partOfCurrentAction ? (fact.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor) : (fact.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor);
                style = GLineStyle.Dot;
                drawArrow = true;
            }
            else if ((edge.Source is Activator) && (edge.Destination is Fact))
            {
                Activator activator = edge.Source as Activator;
                color = partOfCurrentAction ? (activator.Visited ? MainGraphStyle.CurrentVisitedColor : MainGraphStyle.CurrentUnvisitedColor) : (activator.Visited ? MainGraphStyle.VisitedColor : MainGraphStyle.UnvisitedColor);
                style = GLineStyle.Dot;
                drawArrow = true;
            }

            // An empty colour means no branch above matched.
            if (!color.IsEmpty)
            {
                // Turning condition links off hides only the named conditioning edges;
                // action-to-condition edges still draw.
                if (IsFilterActivated(GraphFilterId.ConditionLinks) || !((edge.Source is Fact) && (edge.Destination is Condition) && edge.Name == "Fact_Condition_Conditioning"))
                {
                    surface.Surface.DrawLine(color, sourcePoint, destinationPoint, style, size, drawMiddleDash: false, enableArrowLastPoint: drawArrow);
                }
            }
        }

        /// <summary>
        /// Uses the same kind check as drawing and hit testing, so they all agree on which nodes
        /// exist.
        /// </summary>
        public override bool IsDisplayed(G2DGraphNode node)
        {
            return IsValidNode(node);
        }
        
        private bool IsValidNode(G2DGraphNode node)
        {
            return (node is Core.Data.Action) || (node is Condition) || (node is Fact) || (node is Activator);
        }

        /// <summary>
        /// Box selection: a node counts only when its whole rectangle lies within containingRect;
        /// bordersOnly has no effect here.
        /// </summary>
        public override bool Contains(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect, GRectangle containingRect, bool bordersOnly)
        {
            if (!IsValidNode(node)) return false;
            
            return containingRect.Contains(nodeRect);
        }

        /// <summary>
        /// Point hit test. With bordersOnly, a point inside a group fact's inner area, inset by the
        /// zoomed border exactly as it is drawn, misses, so only the band hits; other facts and
        /// kinds hit anywhere in nodeRect.
        /// </summary>
        public override bool Contains(G2DGraphControl surface, G2DGraphNode node, GRectangle nodeRect, GPoint point, bool bordersOnly)
        {
            if (!IsValidNode(node)) return false;
            
            if (!nodeRect.Contains(point)) return false;

            if (node is Fact & bordersOnly)
            {
                if (m_engine.Model.IsGroup(node as Fact))
                {
                    if (nodeRect.GetInflate(surface.ApplyZoom(-GroupBorderSize)).Contains(point)) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the label text for each kind; the Inheritances and ConditionPrefixes filters
        /// change it, and other kinds get an empty string.
        /// </summary>
        public string GetNodeText(G2DGraphNode node)
        {
            if (node is Fact)
            {
                Fact fact = node as Fact;

                string text = fact.Label;
                // Adds a four-place mask, a letter for each set flag and "_" otherwise; media and
                // text inheritance on with the other two off gives "Hall [MT__]" for a fact
                // labelled Hall.
                if (IsFilterActivated(GraphFilterId.Inheritances))
                {
                    text += " [";
                    text += fact.ParentInheritanceMedia ? "M" : "_";
                    text += fact.ParentInheritanceText ? "T" : "_";
                    text += fact.ParentInheritanceActions ? "A" : "_";
                    text += fact.MediaGenerateMerged ? "B" : "_";
                    text += "]";
                }

                return text;
            }

            if (node is Core.Data.Action)
            {
                Core.Data.Action action = node as Core.Data.Action;

                string prefix = string.Empty;
                if (IsFilterActivated(GraphFilterId.ConditionPrefixes))
                {
                    // Trailing commas and spaces are stripped, e.g. "a, b, " becomes "a, b" and
                    // the label starts with "(a, b)" on its own line; an empty prefix adds no
                    // line.
                    prefix = action.PrintedPrefix.TrimEnd(',', ' ');
                }

                string text = string.Empty;
                if (!String.IsNullOrEmpty(prefix)) text += "(" + prefix + ")" + "\n";
                text += action.Description;

                return text;
            }

            if (node is Condition)
            {
                Condition condition = node as Condition;

                string text = string.Empty;
                // Without a conditioning fact the label stays empty. Otherwise it reads "<Label>
                // ?", preceded by the translated Not when RequiredFactVisited is false.
                if (condition.ConditioningFact != null && string.IsNullOrEmpty(text))
                {
                    text += (condition.RequiredFactVisited ? "" : Translations.Not + " ") + "<" + condition.ConditioningFact.Label + ">" + " ?";
                }

                if (String.IsNullOrEmpty(text)) return string.Empty;
                return text;
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds the hover text: the full label path, the kind in parentheses, a blank line, then
        /// one line per flag. Null and nodes of other kinds give an empty string, which EndDraw
        /// treats as no tooltip.
        /// </summary>
        public string GetTooltipText(G2DGraphNode node)
        {
            if (!IsValidNode(node)) return string.Empty;
            
            if (node == null) return string.Empty;

            StringBuilder tooltip = new StringBuilder();

            // Label
            tooltip.AppendLine(m_engine.Model.GetFullLabel(node, " / "));

            // Kind of element
            String elementKind = string.Empty;
            if (node is Fact)
            {
                if (m_engine.Model.IsGroup(node as Fact)) elementKind = Translations.StatisticGroupFacts;
                else elementKind = Translations.Fact;
            }
            else if (node is Core.Data.Action)
            {
                elementKind = Translations.Action;
            }
            else if (node is Condition)
            {
                elementKind = Translations.Condition;
            }
            else if (node is Activator)
            {
                elementKind = Translations.Activator;
            }
            // Authorization is shown only for actions and conditions; facts and activators get
            // just their kind.
            if ((node is Core.Data.Action) || (node is Condition))
            {
                bool authorized = m_engine.Model.IsAuthorized(node);
                elementKind += " " + (authorized ? Translations.Authorized : Translations.UnAuthorized);
            }
            tooltip.Append("(" + elementKind + ")");
            tooltip.AppendLine();
            tooltip.AppendLine();

            if (node is Fact)
            {
                Fact fact = node as Fact;

                bool unreachable = m_engine.Model.IsUnreachable(fact);
                bool impasse = m_engine.Model.IsImpasse(fact);
                bool emptyText = m_engine.Model.IsTextEmpty(fact) || m_engine.Model.IsLabelEmpty(fact);

                if (m_engine.Model.HasComment(fact)) tooltip.AppendLine(Translations.StatisticComments + " : " + fact.Comment);
                if (unreachable) tooltip.AppendLine(Translations.StatisticUnreachableFacts);
                // Same rule as in DrawNodeShape: an unreachable fact is never reported as a
                // possible end.
                if (!unreachable && impasse) tooltip.AppendLine(Translations.StatisticPossibleEnds);
                if (emptyText) tooltip.AppendLine(Translations.StatisticWarningsForEmptyFacts);
                // These lines appear when the flag is off, while the label mask in GetNodeText
                // shows a letter when it is on.
                if (!fact.ParentInheritanceMedia) tooltip.AppendLine(Translations.MediaNoParentInheritance);
                if (!fact.MediaGenerateMerged) tooltip.AppendLine(Translations.MediaNoGenerateMerged);
                // Shows the number of direct media, e.g. "3 media"; nothing when there are none.
                if (fact.DirectFact_Medias.Length != 0) tooltip.AppendLine(fact.DirectFact_Medias.Length + " media");
            }
            else if (node is Core.Data.Action)
            {
                Core.Data.Action action = node as Core.Data.Action;

                bool emptyText = m_engine.Model.IsTextEmpty(action);
                bool hasDestination = m_engine.Model.HasDestination(action);
                bool unreachable = m_engine.Model.IsUnreachable(action.SourceFact);

                if (!hasDestination) tooltip.AppendLine(Translations.StatisticNoDestination);
                if (unreachable) tooltip.AppendLine(Translations.StatisticUnreachableActions);
                if (emptyText) tooltip.AppendLine(Translations.StatisticWarningsForEmptyActions);

                // One line per condition, joined by the translated And when ConditionType is Test
                // and Or otherwise, each ending in Yes or No from that condition's authorization;
                // two conditions give "A Yes" then "Or B No".
                for (int i = 0; i < action.Conditions.Length; i++)
                {
                    Condition condition = action.Conditions[i];
                    if (i != 0) tooltip.Append((action.ConditionType == ConditionType.Test ? Translations.And : Translations.Or) + " ");

                    tooltip.Append(m_engine.Model.GetFullLabelOfCondition(condition, "/"));
                    tooltip.Append(" ");
                    tooltip.AppendLine((m_engine.Model.IsAuthorized(condition) ? Translations.Yes : Translations.No));
                }
            }
            else if (node is Condition)
            {
                Condition condition = node as Condition;

                bool noFact = !m_engine.Model.HasConditioningFact(condition);
                bool neverSatisfied = m_engine.Model.IsNeverSatisfiedCondition(condition);

                if (noFact) tooltip.AppendLine(Translations.StatisticNoConditioningFacts);
                if (neverSatisfied) tooltip.AppendLine(Translations.StatisticNeverSatisfiedConditions);
            }

            // Trailing line breaks are removed, so a node with no flag lines does not end in the
            // blank lines written after its kind.
            return tooltip.ToString().TrimEnd('\r', '\n');
        }

        /// <summary>
        /// Runs after the nodes are drawn: draws the tooltip for the node under the mouse and
        /// builds the summary from the counters DrawNodeShape filled. The summary is always passed
        /// to NotifyStatistics; the Statistics filter only decides whether it is also drawn on the
        /// surface.
        /// </summary>
        public override void EndDraw(G2DGraphControl surface)
        {
            // Whether a start fact exists is read from the model here rather than counted per
            // node.
            m_statistics.NoStartFactDefined = m_engine.Model.GetStartFact() == null;

            // Tooltip
            string tooltip = GetTooltipText(surface.UnderMouse as G2DGraphNode);
            if (!String.IsNullOrEmpty(tooltip))
            {
                // The tooltip box starts at the mouse with zero size and is shifted 20 to the
                // right, with its width capped by the configured maximum.
                GRectangle tooltipRect = GRectangle.FromLocationSize(surface.Surface.GetMouseCoord(), GSize.Empty);
                tooltipRect.Offset(20, 0);
                surface.Surface.DrawLabel(tooltip, surface.InvariantFont, tooltipRect, MainGraphStyle.TooltipColor, GColor.Black, GColor.Black, false, false, false, true, false, 1, m_engine.ConfigGraphTooltipMaxWidth);
            }

            // Globals
            StringBuilder statTmp = new StringBuilder();
            // Lines indented by two spaces are details of the line above. Zero counts are left
            // out, except facts and actions, which always print, and possible ends, which print
            // the no-end text when zero.
            statTmp.AppendLine(m_statistics.Facts + " " + Translations.StatisticFacts);
            if (m_statistics.GroupFacts > 0) statTmp.AppendLine("  " + m_statistics.GroupFacts + " " + Translations.StatisticGroupFacts);
            statTmp.AppendLine("  " + (m_statistics.PossibleEndFacts > 0 ? m_statistics.PossibleEndFacts + " " + Translations.StatisticPossibleEnds : Translations.StatisticNoEnd));
            statTmp.AppendLine(m_statistics.Actions + " " + Translations.StatisticActions);
            if (m_statistics.Conditions > 0) statTmp.AppendLine("  " + m_statistics.Conditions + " " + Translations.StatisticConditions);
            if (m_statistics.Comments > 0) statTmp.AppendLine(m_statistics.Comments + " " + Translations.StatisticComments);
            if (m_statistics.Errors > 0) statTmp.AppendLine(m_statistics.Errors + " " + Translations.StatisticErrors);
            if (m_statistics.NoStartFactDefined) statTmp.AppendLine("  " + Translations.StatisticNoStartDefined);
            if (m_statistics.UnreachableFacts > 0) statTmp.AppendLine("  " + m_statistics.UnreachableFacts + " " + Translations.StatisticUnreachableFacts);
            if (m_statistics.UnreachableActions > 0) statTmp.AppendLine("  " + m_statistics.UnreachableActions + " " + Translations.StatisticUnreachableActions);
            if (m_statistics.NoDestination > 0) statTmp.AppendLine("  " + m_statistics.NoDestination + " " + Translations.StatisticNoDestination);
            if (m_statistics.NeverSatisfiedConditions > 0) statTmp.AppendLine("  " + m_statistics.NeverSatisfiedConditions + " " + Translations.StatisticNeverSatisfiedConditions);
            if (m_statistics.NoConditioningFacts > 0) statTmp.AppendLine("  " + m_statistics.NoConditioningFacts + " " + Translations.StatisticNoConditioningFacts);
            if (m_statistics.Warnings > 0) statTmp.AppendLine(m_statistics.Warnings + " " + Translations.StatisticWarnings);
            if (m_statistics.EmptyFacts > 0) statTmp.AppendLine("  " + m_statistics.EmptyFacts + " " + Translations.StatisticWarningsForEmptyFacts);
            if (m_statistics.EmptyActions > 0) statTmp.AppendLine("  " + m_statistics.EmptyActions + " " + Translations.StatisticWarningsForEmptyActions);
            if (m_statistics.EmptyConditions > 0) statTmp.AppendLine("  " + m_statistics.EmptyConditions + " " + Translations.StatisticWarningsForEmptyConditions);

            NotifyStatistics(statTmp.ToString());

            if (IsFilterActivated(GraphFilterId.Statistics))
            {
                // The summary is drawn in black at the surface's top-left corner.
                surface.Surface.DrawText(statTmp.ToString(), GColor.Black, surface.InvariantFont, 0, 0);
            }
        }

        public override void DrawSelection(G2DGraphControl surface, GRectangle rect)
        {
            // The selection marker is a one-unit ellipse outline in the selection colour with a
            // transparent fill.
            surface.Surface.DrawShape(GShapeStyle.Ellipse, rect, GColor.Transparent, MainGraphStyle.SelectionColor, 1, GLineStyle.Solid, GHatchStyle.Solid);
        }
    }
}
