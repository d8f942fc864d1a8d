/*
 * Supplies the shared drawing palette, a statistics record for graph checks, and an abstract graph
 * view base class. The base view keeps the play engine, a Statistics value for derived views to
 * fill, and a map from filter id to on/off state. Derived views register their filters by
 * overriding BuildFiltersInternal, which the base constructor calls. They report statistics text
 * to listeners through NotifyStatistics.
 */
using System;

using System.Collections.Generic;
using System.Resources;

using Gnerx.Tools.Globalization;
using Gnerx.AppFramework;
using Gnerx.Tools.Collection;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Geometry;
using Gnerx.Tools.InterfaceInstanciator;
using Gnerx.Tools.Presentation.Controls;
using Gnerx.Tools.Presentation.Display;
using Gnerx.Tools.Presentation.Draw;

using PELSAVIA.Core;
using PELSAVIA.Core.Data;

namespace PELSAVIA.Editor.Viewer
{
    /// <summary>
    /// All colors are static and writable, so changing one here changes it for every view in the
    /// process.
    /// </summary>
    public class MainGraphStyle
    {
	    public static GColor TextEmptyColor = GColor.DarkGoldenrod;
	    public static GColor LabelEmptyColor = GColor.DarkGoldenrod;
	    public static GColor EmptyActionColor = GColor.DarkGoldenrod;
	    public static GColor CommentColor = GColor.Violet;
	    public static GColor UnreachableColor = GColor.Red;
	    public static GColor NoDestinationColor = GColor.Red;
        public static GColor ImpasseColor = GColor.Orange; // same color as in the output gui
	    public static GColor NoConditioningFactColor = GColor.Red;
	    public static GColor NeverStatisfiedConditionsColor = GColor.Red;

        // Same values as in the output gui
	    public static GColor IconVisitedColor = GColor.FromRgb(0, 112, 192);
	    public static GColor IconUnvisitedColor = GColor.FromRgb(127, 127, 127);

        public static GColor VisitedColor = GColor.LightSkyBlue;
	    public  static GColor UnvisitedColor = GColor.Silver;
	    public static GColor CurrentVisitedColor = GColor.CornflowerBlue;
	    public static GColor CurrentUnvisitedColor = GColor.DarkGray;
	    public static GColor AuthorizedColor = GColor.FromRgb(137, 205, 137); 
	    public static GColor UnauthorizedColor = GColor.LightSalmon;
	    public static GColor CurrentAuthorizedColor = GColor.FromRgb(107, 175, 107);
	    public static GColor CurrentUnauthorizedColor = GColor.Salmon;

	    public static GColor VisitedTextColor = GColor.CornflowerBlue;
	    public static GColor UnvisitedTextColor = GColor.DimGray;
	    public static GColor CurrentVisitedTextColor = GColor.CornflowerBlue;
		public static GColor CurrentUnvisitedTextColor = GColor.DimGray;
	    public static GColor AuthorizedTextColor = GColor.DarkGreen;
	    public static GColor UnauthorizedTextColor = GColor.Red;
	    public static GColor CurrentAuthorizedTextColor = GColor.DarkGreen;
	    public static GColor CurrentUnauthorizedTextColor = GColor.Red;
	    
	    public static GColor TooltipColor = GColor.FromArgb(180, 255, 250, 157);
	    public static GColor SelectedBorderColor = GColor.Black;
        public static GColor SelectionColor = GColor.Gray;

        public static GColor VisitedGroupColor = GColor.FromRgb(222, 235, 247);   // light blue
        public static GColor UnvisitedGroupColor = GColor.FromRgb(240, 240, 240); // light gray

        public static GColor CurrentVisitedLineColor = GColor.CornflowerBlue;
        public static GColor CurrentUnvisitedLineColor = GColor.Gray;
        public static GColor VisitedLineColor = GColor.CornflowerBlue;
        public static GColor UnvisitedLineColor = GColor.Gray;
		public static GColor BackgroundColor = GColor.White;

    }

    /// <summary>
    /// A value type, so passing or returning it copies the counters; the copies do not share
    /// updates.
    /// </summary>
    public struct Statistics
    {
        public int Facts;
        public int SingleFacts;  // facts connected from both sides
        public int GroupFacts;   // facts connected from at least one side
        public int Actions;
        public int Conditions;
        public int Comments;

        public int PossibleEndFacts;

        // errors	
        public bool NoStartFactDefined;
        public int NoDestination;
        public int UnreachableActions;  // can't be deduced from warnings
        public int UnreachableFacts;    // can't be deduced from warnings
        public int NeverSatisfiedConditions;
        public int NoConditioningFacts; // Not used, everything is an error now

        // warnings
        public int EmptyFacts;
        public int EmptyActions;
        public int EmptyConditions;

        public int Errors
        {
            get
            {
                // Counts the missing start fact as one error and adds the other error counters,
                // but not NoConditioningFacts. For example, no start fact, 2 NoDestination and 1
                // UnreachableFacts gives 1 + 2 + 1 = 4.
                return (NoStartFactDefined ? 1 : 0) + NoDestination + UnreachableFacts + UnreachableActions + NeverSatisfiedConditions;
            }
        }

        public int Warnings
        {
            get
            {
                // Only the three empty-item counters count as warnings. For example, 3 empty facts
                // and 1 empty action give 4.
                return EmptyFacts + EmptyActions + EmptyConditions;
            }
        }

        /// <summary>
        /// Resets every counter and the start-fact flag, so one instance can be reused for a fresh
        /// count.
        /// </summary>
        public void Clear()
        {
            Facts = 0;
            SingleFacts = 0;
            GroupFacts = 0;
            Actions = 0;
            Conditions = 0;

            Comments = 0;

            NoStartFactDefined = false;
            NoDestination = 0;
            UnreachableFacts = 0;
            PossibleEndFacts = 0;
            UnreachableActions = 0;
            NeverSatisfiedConditions = 0;
            NoConditioningFacts = 0;

            EmptyFacts = 0;
            EmptyActions = 0;
            EmptyConditions = 0;
        }
    }

    public abstract class GraphView : G2DGraphView
    {
        protected Engine m_engine;  // needed to query the play state
        public event HandlerStatistics OnStatistics;

        protected Statistics m_statistics;

        /// <summary>
        /// Maps each filter id to whether it is active; ids are fixed once the constructor has run
        /// BuildFiltersInternal.
        /// </summary>
        Dictionary<int, bool>	m_graphFilters	= new Dictionary<int, bool>();


        public GraphView(Engine engine)
        {
            m_engine = engine;    

            // Build available filters for this view (no need for model at this point)
		    BuildFiltersInternal();
        }

        protected void AddFilter(int id, bool activated)
        {
            // Dictionary.Add throws ArgumentException if the id is already registered.
            m_graphFilters.Add(id, activated);
        }

        protected virtual void BuildFiltersInternal()
        {
        }

        /// <summary>
        /// Returns a new array, so callers cannot alter the filter map through it.
        /// </summary>
        public int[] GetFilterIds()
        {
            List<int> filterIds = new List<int>();
            foreach (int id in m_graphFilters.Keys)
            {
                filterIds.Add(id);
            }
            return filterIds.ToArray();
        }

        /// <summary>
        /// Edges are never hit at this level, so pointer tests on edges report no match unless a
        /// derived view overrides this.
        /// </summary>
        public override bool Contains(G2DGraphControl surface, G2DGraphEdge edge, GPoint source, GPoint dest, GPoint point)
        {
            return false;
        }

        public virtual string GetFilterName(int id)
        {
            // Default for views that give no filter names; derived views override it to label
            // their filters.
            return String.Empty;
        }

        public bool IsFilterActivated(int id)
        {
            // Throws KeyNotFoundException for an id that was never registered.
            return m_graphFilters[id];
        }

        public void SetFilterActivation(int id, bool value)
        {
            // Unlike AddFilter, the indexer setter adds an unknown id silently instead of
            // throwing.
            m_graphFilters[id] = value;
        }

        protected void NotifyStatistics(string statistics)
        {
            // With no subscribers the event is null and the statistics text is dropped.
            if (OnStatistics != null)
                OnStatistics(statistics);

        }
    }
}
