using System.ComponentModel;
using System.Drawing;
using Gnerx.Tools.Globalization;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The open game's preferences as the editor shows them; the passwords hold "&lt;Hidden&gt;"
    /// while set, and the editor writes everything back to the game. Labels with a key in the
    /// editor's translations are shown translated.
    /// </summary>
    public class GameEditorOptions
    {
        private const string Table = "PELSAVIA.Editor.Resources.Translations";

        [GGlobalizedProperty(DisplayName = "OptionsTitleLabel", Description = "OptionsTitleDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table)]
        public string Title { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsAuthorLabel", Description = "OptionsAuthorDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table)]
        public string Author { get; set; }

        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table), DisplayName("Version")]
        public string Version { get; set; }

        /// <summary>Culture name of the game's text, e.g. "en" or "fr".</summary>
        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table), DisplayName("Language")]
        public string Language { get; set; }

        /// <summary>Width divided by height of the scene image.</summary>
        [Category("Scene"), DisplayName("Scene ratio")]
        public double SceneRatio { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsGoToChapterLabel", Description = "OptionsGoToChapterDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table)]
        public string GoToChapter { get; set; }

        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table), DisplayName("Default action prefix")]
        public string DefaultActionPrefix { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsDefaultFontLabel", Description = "OptionsDefaultFontDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralProject", Table = Table)]
        public Font DefaultFont { get; set; }

        [Category("Passwords"), DisplayName("Edition password"), PasswordPropertyText(true)]
        public string PasswordEdition { get; set; }

        [Category("Passwords"), DisplayName("Read password"), PasswordPropertyText(true)]
        public string PasswordRead { get; set; }
    }
}
