// Stand-in for the maker's "Printer" generator mod, written from how the editor calls it.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using PELSAVIA.Editor.Pluggin.Interface.Generation;

namespace PELSAVIA.Editor.Pluggin.Generation.Printer
{
    /// <summary>
    /// Lays the game out as a numbered book: each chapter is a line holding its number, its text,
    /// then one line a choice (printed prefix, wording, go-to text, number). The book is written
    /// as text (the main file, which the text scanner reads back) and printed; with no printer
    /// installed, its pages are printed to PNG files in the output folder.
    /// </summary>
    public class GeneratorModPrinter : IGeneratorMod
    {
        /// <summary>Go-to text used when the game has none.</summary>
        public const string DefaultGoToText = ", go to ";

        /// <summary>Paragraphs of the book; true marks a heading.</summary>
        private readonly List<KeyValuePair<string, bool>> m_paragraphs = new List<KeyValuePair<string, bool>>();

        public string Name => "Printed book";
        public string Id => "Printer";
        public string MainFileName => "book.txt";
        public bool NeedsPrintedTexts => true;
        public bool NeedsSounds => false;
        public bool NeedsImages => false;
        public bool NeedsMergedImages => false;
        public bool NeedsCustomHtml => false;
        public bool RemoveMediaAfterGeneration => false;
        public string ImportFileExtension => "txt";
        public bool UseTextImport => true;

        /// <summary>Books are read back through the editor's text scanner (<see cref="UseTextImport"/>).</summary>
        public bool Import(string fileName)
        {
            return false;
        }

        public bool GenerateStart(GenerationGameStruct gameStruct)
        {
            m_paragraphs.Clear();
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

        /// <summary>Adds the chapter: its number, its text and its choices.</summary>
        public bool GenerateFactEnd(GenerationGameStruct gameStruct, GenerationFactStruct factStruct)
        {
            if (m_paragraphs.Count > 0)
                m_paragraphs.Add(new KeyValuePair<string, bool>(string.Empty, false));
            m_paragraphs.Add(new KeyValuePair<string, bool>(factStruct.Number.ToString(), true));
            string text = (factStruct.PlainText ?? string.Empty).Replace("\r", string.Empty).Trim();
            if (text.Length > 0)
                m_paragraphs.Add(new KeyValuePair<string, bool>(text, false));
            if (factStruct.ActionStructs.Count > 0)
                m_paragraphs.Add(new KeyValuePair<string, bool>(string.Empty, false));
            foreach (GenerationActionStruct action in factStruct.ActionStructs)
            {
                string choice = string.IsNullOrEmpty(gameStruct.GoToText) ? action.BookDescription + DefaultGoToText : action.BookDescriptionWithGoto;
                m_paragraphs.Add(new KeyValuePair<string, bool>(choice + action.DestinationFactNumber + ".", false));
            }
            return true;
        }

        /// <summary>Writes the book's text, then prints it.</summary>
        public bool GenerateEnd(GenerationGameStruct gameStruct)
        {
            File.WriteAllText(gameStruct.MainFilePath, string.Join("\n", m_paragraphs.Select(p => p.Key)));
            var pages = new List<KeyValuePair<string, bool>>();
            pages.Add(new KeyValuePair<string, bool>(gameStruct.Title, true));
            if (!string.IsNullOrEmpty(gameStruct.Author))
                pages.Add(new KeyValuePair<string, bool>(gameStruct.Author, false));
            pages.Add(new KeyValuePair<string, bool>(string.Empty, false));
            pages.AddRange(m_paragraphs);
            Font font = gameStruct.DefaultFont ?? SystemFonts.DefaultFont;
            using (Font heading = new Font(font, FontStyle.Bold))
            using (PrintDocument document = new PrintDocument())
            {
                document.DocumentName = gameStruct.Title;
                if (document.PrinterSettings.IsValid)
                {
                    int next = 0;
                    document.PrintPage += (sender, e) =>
                    {
                        next = PrintPage(e.Graphics, e.MarginBounds, pages, next, font, heading);
                        e.HasMorePages = next < pages.Count;
                    };
                    document.Print();
                    Report(gameStruct.Title + " sent to the printer " + document.PrinterSettings.PrinterName);
                    return true;
                }
                return PrintToFiles(gameStruct.FinalDirectory, pages, font, heading);
            }
        }

        /// <summary>Prints the pages as A4 PNG images at 100 dpi (page1.png, page2.png, ...) in the folder.</summary>
        private bool PrintToFiles(string directory, List<KeyValuePair<string, bool>> pages, Font font, Font heading)
        {
            int page = 0;
            for (int next = 0; next < pages.Count; )
            {
                using (Bitmap bitmap = new Bitmap(827, 1169))
                {
                    bitmap.SetResolution(100, 100);
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.White);
                        next = PrintPage(graphics, new Rectangle(75, 75, 677, 1019), pages, next, font, heading);
                    }
                    bitmap.Save(Path.Combine(directory, "page" + (++page) + ".png"), ImageFormat.Png);
                }
            }
            Report("No printer is installed: the book was printed to " + Path.Combine(directory, "page1.png") + (page > 1 ? " to page" + page + ".png" : string.Empty));
            return true;
        }

        /// <summary>Draws paragraphs from the first given until the page is full; returns the next one.</summary>
        private static int PrintPage(Graphics graphics, Rectangle bounds, List<KeyValuePair<string, bool>> paragraphs, int first, Font font, Font heading)
        {
            float y = bounds.Top;
            int i = first;
            using (StringFormat centered = new StringFormat { Alignment = StringAlignment.Center })
            {
                for (; i < paragraphs.Count; i++)
                {
                    Font paragraphFont = paragraphs[i].Value ? heading : font;
                    string text = paragraphs[i].Key.Length > 0 ? paragraphs[i].Key : " ";
                    float height = graphics.MeasureString(text, paragraphFont, bounds.Width).Height;
                    if (y + height > bounds.Bottom && i > first)
                        break;
                    graphics.DrawString(text, paragraphFont, Brushes.Black, new RectangleF(bounds.Left, y, bounds.Width, height), paragraphs[i].Value ? centered : StringFormat.GenericDefault);
                    y += height;
                }
            }
            return i;
        }

        private void Report(string text)
        {
            OnProgress?.Invoke(1, 0, 1, text);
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
