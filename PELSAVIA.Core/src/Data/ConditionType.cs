namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// How the conditions of an action combine.
    /// </summary>
    public enum ConditionType
    {
        /// <summary>Every condition must hold (and).</summary>
        Test,
        /// <summary>One condition is enough (or).</summary>
        Or
    }
}
