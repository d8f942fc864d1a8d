using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// Visiting the activating fact marks the activated fact visited.
    /// </summary>
    public class Activator : G2DGraphNode
    {
        public int Id { get; internal set; }
        public Fact ActivatingFact { get; internal set; }
        public Fact ActivatedFact { get; internal set; }

        /// <summary>True once the activating fact has been visited in this play.</summary>
        public bool Visited { get; set; }
    }
}
