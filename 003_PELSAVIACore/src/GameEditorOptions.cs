using System.ComponentModel;
using System.Drawing;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The open game's preferences as the editor shows them; the passwords hold "&lt;Hidden&gt;"
    /// while set, and the editor writes everything back to the game.
    /// </summary>
    public class GameEditorOptions
    {
        [Category("Game"), DisplayName("Title")]
        public string Title { get; set; }

        [Category("Game"), DisplayName("Author")]
        public string Author { get; set; }

        [Category("Game"), DisplayName("Version")]
        public string Version { get; set; }

        /// <summary>Culture name of the game's text, e.g. "en" or "fr".</summary>
        [Category("Game"), DisplayName("Language")]
        public string Language { get; set; }

        /// <summary>Width divided by height of the scene image.</summary>
        [Category("Scene"), DisplayName("Scene ratio")]
        public double SceneRatio { get; set; }

        [Category("Book"), DisplayName("Go to chapter text")]
        public string GoToChapter { get; set; }

        [Category("Book"), DisplayName("Default action prefix")]
        public string DefaultActionPrefix { get; set; }

        [Category("Book"), DisplayName("Default font")]
        public Font DefaultFont { get; set; }

        [Category("Passwords"), DisplayName("Edition password"), PasswordPropertyText(true)]
        public string PasswordEdition { get; set; }

        [Category("Passwords"), DisplayName("Read password"), PasswordPropertyText(true)]
        public string PasswordRead { get; set; }
    }
}
