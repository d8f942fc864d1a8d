namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// A condition of an action, as handed to a generator mod.
    /// </summary>
    public struct GenerationConditionStruct
    {
        /// <summary>Id of the conditioning fact, or -1.</summary>
        public long ConditionFactId;
        /// <summary>True if the conditioning fact must have been visited, false if it must not.</summary>
        public bool ShallBeVisited;
        /// <summary>Chapter number of the conditioning fact.</summary>
        public int ConditionFactNumber;
    }
}
