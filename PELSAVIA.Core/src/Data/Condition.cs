using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// A requirement of an action on whether a fact has been visited.
    /// </summary>
    public class Condition : G2DGraphNode
    {
        public int Id { get; internal set; }

        /// <summary>The action this condition belongs to.</summary>
        public Action Action { get; internal set; }
        public Fact SourceFact => Action?.SourceFact;

        /// <summary>The fact whose visited state is tested, or null.</summary>
        public Fact ConditioningFact { get; internal set; }

        /// <summary>True: the fact must have been visited; false: it must not.</summary>
        public bool RequiredFactVisited { get; set; } = true;

        /// <summary>True when the conditioning fact's Visited is the required one; a condition without fact holds.</summary>
        internal bool Holds => ConditioningFact == null || ConditioningFact.Visited == RequiredFactVisited;
    }
}
