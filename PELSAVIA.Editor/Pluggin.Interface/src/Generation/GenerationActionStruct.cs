using System.Collections.Generic;
using PELSAVIA.Core.Data;

namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// An action (choice) of a fact, as handed to a generator mod or read by the text scanner.
    /// </summary>
    public struct GenerationActionStruct
    {
        public string Description;
        /// <summary>Printed prefix of the choice, e.g. a condition text.</summary>
        public string BookConditionPrefix;
        /// <summary>Printed wording of the choice.</summary>
        public string BookDescription;
        /// <summary><see cref="BookDescription"/> followed by the game's "go to" text.</summary>
        public string BookDescriptionWithGoto;
        /// <summary>Chapter number of the destination; negative when known by label only.</summary>
        public int DestinationFactNumber;
        public bool HasConditions;
        /// <summary>True if the legacy condition requires its fact visited.</summary>
        public bool ShallBeVisited;
        /// <summary>Id of the legacy condition's fact, or -1.</summary>
        public long ConditionFactId;
        /// <summary>Id of the destination fact, or -1.</summary>
        public long DestinationFactId;
        public string DestinationFactLabel;
        public string DestinationFactFullLabel;
        /// <summary>How the conditions combine (and / or).</summary>
        public ConditionType ConditionType;
        /// <summary>The action's conditions.</summary>
        public List<GenerationConditionStruct> ConditionStructs;
    }
}
