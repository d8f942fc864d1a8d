using System;
using System.Drawing;

namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// The game as handed to a generator mod at every step of a generation.
    /// </summary>
    public struct GenerationGameStruct
    {
        /// <summary>Default font of the game's text.</summary>
        public Font DefaultFont;
        /// <summary>Font of the titles (may be null).</summary>
        public Font TitleFont;
        /// <summary>CSS text of <see cref="DefaultFont"/>.</summary>
        public string HtmlDefaultFontText;
        /// <summary>CSS text of <see cref="TitleFont"/>.</summary>
        public string HtmlTitleFontText;
        /// <summary>Text appended to a choice before the chapter number ("go to").</summary>
        public string GoToText;
        /// <summary>Default prefix of printed choices.</summary>
        public string BookDefaultConditionPrefix;
        /// <summary>Width divided by height of the scene image.</summary>
        public double SceneRatio;
        public Version Version;
        /// <summary>Id of the start fact when it has no number of its own, otherwise -1.</summary>
        public long StartFactId;
        public string ProjectUrl;
        public string EditorVersion;
        public string Title;
        public string Author;
        public string LanguageName;
        /// <summary>Highest chapter number given to a fact.</summary>
        public int MaxFactNumer;
        /// <summary>Image files exported to the output folder.</summary>
        public string[] ImageFiles;
        /// <summary>Sound files exported to the output folder.</summary>
        public string[] SoundFiles;
        /// <summary>Smallest X of the facts on the graph.</summary>
        public double GraphAreaX;
        /// <summary>Smallest Y of the facts on the graph.</summary>
        public double GraphAreaY;
        /// <summary>Largest X of the facts on the graph.</summary>
        public double GraphAreaWidth;
        /// <summary>Largest Y of the facts on the graph.</summary>
        public double GraphAreaHeight;
        /// <summary>Output folder of the mod, ending with a separator.</summary>
        public string FinalDirectory;
        /// <summary>Full path of the mod's main file.</summary>
        public string MainFilePath;
    }
}
