using System;
using System.Globalization;

namespace PELSAVIA.Core.Data
{
    /// <summary>
    /// The description of a game: its identity and the settings shared by all its facts.
    /// </summary>
    public class Game
    {
        /// <summary>Persistent identity of the game, so a savegame of another game can be refused.</summary>
        public Guid Id { get; internal set; } = Guid.NewGuid();
        public string Title { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public Version Version { get; set; } = new Version(1, 0);

        /// <summary>Culture name of the game's text, e.g. "en" or "fr".</summary>
        public string Language { get; set; } = CultureInfo.CurrentUICulture.Name.Length == 0 ? "en" : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        /// <summary>Width divided by height of the scene image.</summary>
        public double SceneRatio { get; set; } = 4.0 / 3.0;
        public string GoToChapterText { get; set; } = string.Empty;
        public string DefaultActionPrintedPrefix { get; set; } = string.Empty;

        /// <summary>RTF whose first font and size are the game's default font (see Model.DefaultFont).</summary>
        public string DefaultStyleText { get; set; } = string.Empty;
    }
}
