using System.Collections.Generic;
using System.Linq;
using Gnerx.Tools.Collection.Graph;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// A choice leading from a fact to another, allowed when its conditions hold.
    /// </summary>
    public class Action : G2DGraphNode
    {
        private string m_printedPrefix = string.Empty;
        internal readonly List<Condition> ConditionList = new List<Condition>();

        public int Id { get; internal set; }

        /// <summary>The link text.</summary>
        public string Description { get; set; } = string.Empty;
        public Fact SourceFact { get; internal set; }
        public Fact DestinationFact { get; set; }

        /// <summary>Condition prefix of printed books; never null.</summary>
        public string PrintedPrefix
        {
            get { return m_printedPrefix; }
            set { m_printedPrefix = value ?? string.Empty; }
        }

        /// <summary>The scene area the action is attached to, or null.</summary>
        public Fact_Media FactMedia { get; internal set; }
        public Condition[] Conditions => ConditionList.ToArray();

        /// <summary>The first condition, or null.</summary>
        public Condition LegacyCondition => ConditionList.FirstOrDefault();
        public Condition Condition => LegacyCondition;
        public ConditionType ConditionType { get; set; }
        public bool IsConditionOr => ConditionType != ConditionType.Test;
        public bool ConditionRequiredFactVisited => LegacyCondition?.RequiredFactVisited ?? false;

        /// <summary>Seconds after which the action runs by itself once its fact is current; 0 for never.</summary>
        public int AutoExecutionDelay { get; set; }

        /// <summary>No condition, all of them (Test) or any of them (Or) hold.</summary>
        internal bool IsAuthorized
        {
            get
            {
                if (ConditionList.Count == 0)
                    return true;
                return ConditionType == ConditionType.Test ? ConditionList.All(c => c.Holds) : ConditionList.Any(c => c.Holds);
            }
        }
    }
}
