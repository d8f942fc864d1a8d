using System.ComponentModel;

namespace PELSAVIA.Core
{
    /// <summary>
    /// What the player shows of the open game's preferences, read only.
    /// </summary>
    public class GameRunnerOptions
    {
        /// <summary>Culture name of the game's text.</summary>
        [ReadOnly(true)]
        public string Language { get; set; }

        [ReadOnly(true)]
        public string Version { get; set; }
    }
}
