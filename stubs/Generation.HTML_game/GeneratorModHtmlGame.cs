// Stand-in for the maker's "HTML_game" generator mod, written from how the editor calls it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Pluggin.Interface.Generation;

namespace PELSAVIA.Editor.Pluggin.Generation.HTML_game
{
    /// <summary>
    /// Writes a playable HTML version of the game: a page per fact (chapterN.html) with its scene,
    /// text, sounds and one link per action to its destination's page; game.js keeps the visited
    /// chapters of the session and hides the links whose conditions do not hold. index.html
    /// starts the game.
    /// </summary>
    public class GeneratorModHtmlGame : IGeneratorMod
    {
        private const string Script =
            "var initiallyVisited = [{0}];\n" +
            "function visitedChapters() {{ var v = sessionStorage.getItem(\"visited\"); return v ? JSON.parse(v) : initiallyVisited.slice(); }}\n" +
            "function restart() {{ sessionStorage.removeItem(\"visited\"); }}\n" +
            "function enter(chapter) {{\n" +
            "    var visited = visitedChapters();\n" +
            "    if (visited.indexOf(chapter) < 0) visited.push(chapter);\n" +
            "    sessionStorage.setItem(\"visited\", JSON.stringify(visited));\n" +
            "    var links = document.getElementsByTagName(\"a\");\n" +
            "    for (var i = 0; i < links.length; i++) {{\n" +
            "        var conditions = links[i].getAttribute(\"data-if\");\n" +
            "        if (!conditions) continue;\n" +
            "        var any = links[i].hasAttribute(\"data-any\"), holds = !any;\n" +
            "        conditions.split(\" \").forEach(function (c) {{\n" +
            "            var h = (visited.indexOf(parseInt(c.substring(1), 10)) >= 0) == (c.charAt(0) == \"+\");\n" +
            "            holds = any ? holds || h : holds && h;\n" +
            "        }});\n" +
            "        if (!holds) links[i].parentNode.style.display = \"none\";\n" +
            "    }}\n" +
            "}}\n";

        private readonly List<int> m_initiallyVisited = new List<int>();
        private int m_startNumber;

        public string Name => "HTML game";
        public string Id => "HTML_game";
        public string MainFileName => "index.html";
        public bool NeedsPrintedTexts => false;
        public bool NeedsSounds => true;
        public bool NeedsImages => true;
        public bool NeedsMergedImages => true;
        public bool NeedsCustomHtml => true;
        public bool RemoveMediaAfterGeneration => false;
        public string ImportFileExtension => string.Empty;
        public bool UseTextImport => false;

        /// <summary>The name of a chapter's page.</summary>
        private static string PageName(int number)
        {
            return "chapter" + number.ToString(CultureInfo.InvariantCulture) + ".html";
        }

        public bool Import(string fileName)
        {
            return false;
        }

        public bool GenerateStart(GenerationGameStruct gameStruct)
        {
            m_initiallyVisited.Clear();
            m_startNumber = -1;
            return true;
        }

        public bool GenerateFactStart(GenerationGameStruct gameStruct, GenerationFactStruct factStruct)
        {
            return true;
        }

        public bool GenerateActionStart(GenerationGameStruct gameStruct, GenerationActionStruct actionStruct)
        {
            return true;
        }

        public bool GenerateActionEnd(GenerationGameStruct gameStruct, GenerationActionStruct actionStruct)
        {
            return true;
        }

        public bool GenerateConditionStart(GenerationGameStruct gameStruct, GenerationConditionStruct conditionStruct)
        {
            return true;
        }

        public bool GenerateConditionEnd(GenerationGameStruct gameStruct, GenerationConditionStruct conditionStruct)
        {
            return true;
        }

        /// <summary>
        /// Writes the fact's page. The start is the fact given by StartFactId; with -1 (the start
        /// fact carries its own number), the lowest-numbered fact whose label begins with its own
        /// number and '_'.
        /// </summary>
        public bool GenerateFactEnd(GenerationGameStruct gameStruct, GenerationFactStruct factStruct)
        {
            if (factStruct.Id == gameStruct.StartFactId || gameStruct.StartFactId == -1 && (factStruct.Label ?? string.Empty).StartsWith(factStruct.Number + "_") && (m_startNumber < 0 || factStruct.Number < m_startNumber))
                m_startNumber = factStruct.Number;
            if (factStruct.InitialyVisited)
                m_initiallyVisited.Add(factStruct.Number);
            StringBuilder page = Head(gameStruct, "enter(" + factStruct.Number + ")");
            string scene = string.Empty;
            if (factStruct.MergedImage != null)
                scene = Image(factStruct.MergedImageFile, 0, 0, 100, 100);
            else if (factStruct.Images != null)
                scene = string.Concat(factStruct.Images.Select(i => Image(i.FileName, i.X, i.Y, i.Width, i.Height)));
            if (scene.Length > 0)
                page.AppendFormat(CultureInfo.InvariantCulture, "<div style=\"max-width: 640px\"><div style=\"position: relative; padding-top: {0:0.##}%\">{1}</div></div>\n", 100 / (gameStruct.SceneRatio > 0 ? gameStruct.SceneRatio : 1), scene);
            foreach (string sound in factStruct.SoundFiles ?? new string[0])
                page.Append("<audio autoplay src=\"" + Encode(sound) + "\"></audio>\n");
            page.Append("<p>" + (factStruct.PlainText ?? string.Empty).Replace("\r", string.Empty).Trim().Replace("\n", "<br>\n") + "</p>\n<ul>\n");
            foreach (GenerationActionStruct action in factStruct.ActionStructs)
            {
                page.Append("<li><a href=\"" + PageName(action.DestinationFactNumber) + "\"");
                if (action.ConditionStructs != null && action.ConditionStructs.Count > 0)
                {
                    page.Append(" data-if=\"" + string.Join(" ", action.ConditionStructs.Select(c => (c.ShallBeVisited ? "+" : "-") + c.ConditionFactNumber)) + "\"");
                    if (action.ConditionType == ConditionType.Or)
                        page.Append(" data-any");
                }
                page.Append(">" + Encode(action.Description) + "</a></li>\n");
            }
            page.Append("</ul>\n<p><a href=\"index.html\">Back to the start page</a></p>\n</body>\n</html>\n");
            File.WriteAllText(Path.Combine(gameStruct.FinalDirectory, PageName(factStruct.Number)), page.ToString());
            return true;
        }

        /// <summary>Writes game.js and the index, whose link starts the game afresh.</summary>
        public bool GenerateEnd(GenerationGameStruct gameStruct)
        {
            File.WriteAllText(Path.Combine(gameStruct.FinalDirectory, "game.js"), string.Format(Script, string.Join(", ", m_initiallyVisited)));
            StringBuilder index = Head(gameStruct, string.Empty);
            index.Append("<h1>" + Encode(gameStruct.Title) + "</h1>\n<p>" + Encode(gameStruct.Author) + "</p>\n");
            if (m_startNumber >= 0)
                index.Append("<p><a href=\"" + PageName(m_startNumber) + "\" onclick=\"restart()\">Start</a></p>\n");
            index.Append("</body>\n</html>\n");
            File.WriteAllText(gameStruct.MainFilePath, index.ToString());
            return true;
        }

        private static StringBuilder Head(GenerationGameStruct gameStruct, string onLoad)
        {
            StringBuilder page = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n");
            page.Append("<title>" + Encode(gameStruct.Title) + "</title>\n<script src=\"game.js\"></script>\n");
            page.Append("<style>body { " + gameStruct.HtmlDefaultFontText + " }</style>\n</head>\n");
            page.Append(onLoad.Length > 0 ? "<body onload=\"" + onLoad + "\">\n" : "<body>\n");
            return page;
        }

        /// <summary>An image placed on the scene, in percent of it.</summary>
        private static string Image(string fileName, double x, double y, double width, double height)
        {
            return string.Format(CultureInfo.InvariantCulture, "<img src=\"{0}\" alt=\"\" style=\"position: absolute; left: {1:0.##}%; top: {2:0.##}%; width: {3:0.##}%; height: {4:0.##}%\">", Encode(fileName), x, y, width, height);
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        public event ListCustomFilesHandler OnListCustomFiles;
        public event HandlerImportProgress OnProgress;
        public event HandlerFactMedia OnImportFactMedia;
        public event HandlerFactLabel OnImportFactByLabel;
        public event HandlerFactLabel OnImportFactByFullLabel;
        public event HandlerFactNamePosXPosY OnImportFactByNamePosXPosY;
        public event HandlerFactNum OnImportFactByNum;
        public event HandlerRelationLabel OnImportRelationByLabel;
        public event HandlerRelationNum OnImportRelationByNum;
        public event HandlerRelationNumLabel OnImportRelationByNumLabel;
        public event HandlerRelationNameNum OnImportRelationByNameNum;
        public event HandlerFactDesignationLabel OnDefineStartFactByLabel;
        public event HandlerFactDesignationNum OnDefineStartFactByNum;
        public event HandlerGetFileText OnGetCustomFileText;
    }
}
