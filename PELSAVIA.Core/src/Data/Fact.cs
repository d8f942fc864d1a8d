using System.Collections.Generic;
using System.Linq;
using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// A page of the game: its text, its scene areas and the actions leaving it. A fact may sit
    /// inside a parent fact and inherit its text, areas and actions.
    /// </summary>
    public class Fact : G2DGraphNode
    {
        internal readonly List<Action> ActionList = new List<Action>();
        internal readonly List<Fact_Media> FactMediaList = new List<Fact_Media>();

        public int Id { get; internal set; }
        public string Label { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;

        /// <summary>The fact's own text, RTF (plain text is accepted).</summary>
        public string DirectRtfText { get; set; } = string.Empty;
        public bool Visited { get; set; }
        public bool InitialyVisited { get; set; }
        public Fact ParentFact { get; internal set; }
        public List<Fact> Children { get; } = new List<Fact>();
        public bool IsContainer => Children.Count > 0;
        public bool ParentInheritanceText { get; set; }
        public bool ParentInheritanceMedia { get; set; }
        public bool ParentInheritanceActions { get; set; }
        public bool MediaGenerateMerged { get; set; }
        public bool StateManagement { get; set; }

        public override G2DGraphNode ParentNode => ParentFact;
        public override double ShapeSize => 24;

        /// <summary>The fact's own actions.</summary>
        public Action[] DestinationActions => ActionList.ToArray();

        /// <summary>The fact's own actions, then those inherited from its parents.</summary>
        public Action[] InheritedDestinationActions
        {
            get
            {
                IEnumerable<Action> actions = ActionList;
                if (ParentInheritanceActions && ParentFact != null)
                    actions = actions.Concat(ParentFact.InheritedDestinationActions);
                return actions.ToArray();
            }
        }

        /// <summary>The fact's own areas, in display order.</summary>
        public Fact_Media[] DirectFact_Medias => FactMediaList.ToArray();

        /// <summary>Moves an own area to another place; a bad index or area is ignored.</summary>
        public void MoveFactMedia(Fact_Media factMedia, int newIndex)
        {
            if (factMedia == null || newIndex < 0 || newIndex >= FactMediaList.Count || !FactMediaList.Remove(factMedia))
                return;
            FactMediaList.Insert(newIndex, factMedia);
        }
    }
}
