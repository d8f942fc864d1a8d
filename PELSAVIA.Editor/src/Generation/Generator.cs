/*
 * Loads generator mods from plugin assemblies plus a built-in XML mod, then drives game
 * generation, import, launching and cleanup for them against the game model held by the engine.
 * RefreshPlugginList fills GeneratorModInfos and wires each plugin mod's callbacks to the import,
 * progress and template methods here, so a mod can call back into the model while it runs.
 * Generate gives each used fact an identifier and a number, walks the numbers in order and feeds
 * the mod nested start and end calls for game, fact, action and condition. Template text comes
 * from the engine database first and from the mod assembly's resources otherwise. Many operations
 * refuse to run unless a game is open, and they report through the engine's status and progress.
 */
using Gnerx.AppFramework;
using Gnerx.Tools.Assembly;
using Gnerx.Tools.Collection;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Control.WinForm;
using Gnerx.Tools.Files;
using Gnerx.Tools.Log;
using Gnerx.Tools.Presentation.Display.Abstract;
using Gnerx.Tools.Text;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PELSAVIA.Core.Data;
using PELSAVIA.Editor.Control;
using PELSAVIA.Editor.Pluggin.Interface.Generation;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Generation
{
    /// <summary>
    /// Class handling the game generation.
    /// </summary>
    public class Generator
    {
        /// <summary>
        /// Paths of plugin files that could not be loaded or instantiated during the last refresh;
        /// it is cleared at the start of each RefreshPlugginList.
        /// </summary>
        private List<string> m_loadFailedPluggins = new List<string>();
        /// <summary>
        /// Get the pluggins that failed during their load.
        /// </summary>
        public string[] LoadFailedPluggins
        {
            // Returns a new array, so callers cannot change the internal list through it.
            get { return m_loadFailedPluggins.ToArray(); }
        }
        /// <summary>
        /// Get if some pluggins failed during their load.
        /// </summary>
        public bool HasLoadFailedPluggins
        {
            get { return m_loadFailedPluggins.Count > 0; }
        }
        /// <summary>
        /// Get the generator modification info list.
        /// </summary>
        public GeneratorModInfos GeneratorModInfos { get; } = new GeneratorModInfos();
        /// <summary>
        /// The engine system.
        /// </summary>
        private Engine m_engine;
        /// <summary>
        /// Instanciate the generation conductor.
        /// </summary>
        /// <param name="engine">The engine system.</param>
        public Generator(Engine engine)
        {
            // Only stores the engine; the mod list stays empty until Initialize or
            // RefreshPlugginList runs.
            m_engine = engine;
        }
        /// <summary>
        /// Initialize generation conductor.
        /// </summary>
        public void Initialize()
        {
            RefreshPlugginList();
        }
        /// <summary>
        /// Refresh pluggins list.
        /// </summary>
        public void RefreshPlugginList()
        {
            GLog.Log("Generator.RefreshPlugginList", "Function entrance", GLogLevel.Debug);
            // Both lists are cleared first so a repeated refresh rebuilds them from scratch
            // instead of adding duplicate entries.
            GeneratorModInfos.Clear();
            m_loadFailedPluggins.Clear();
            // Import pluggins.
            string l_plugginsGeneration = m_engine.Application.Config.ApplicationDirectory + "Pluggins" + Path.DirectorySeparatorChar + "Generation";
            GLog.Log("Generator.RefreshPlugginList", "l_plugginsGeneration", l_plugginsGeneration, GLogLevel.Debug);
            // With no plugin directory, the scan is skipped and only the XML mod below is
            // registered.
            if (Directory.Exists(l_plugginsGeneration))
            {
                // Only files whose names match the generation plugin pattern are tried; other DLLs
                // in the folder are ignored.
                foreach (string l_plugginFile in Directory.GetFiles(l_plugginsGeneration, "PELSAVIA.Editor.Pluggin.Generation.*.dll"))
                {
                    try
                    {
                        GLog.Log("Generator.RefreshPlugginList", "l_plugginFile", l_plugginFile, GLogLevel.Debug);
                        Assembly l_assembly = GAssemblyHelper.Load(l_plugginFile);
                        // A null assembly from the loader counts as a failed plugin and moves on
                        // to the next file.
                        if (l_assembly == null)
                        {
                            GLog.Log("Generator.RefreshPlugginList", "Can not load pluggin : " + l_plugginFile, GLogLevel.Error);
                            m_loadFailedPluggins.Add(l_plugginFile);
                            continue;
                        }
                        foreach (Type l_type in l_assembly.GetTypes())
                        {
                            // The interface is matched by its simple name, so any type
                            // implementing an interface called IGeneratorMod qualifies, whatever
                            // its namespace.
                            if (l_type.GetInterface(typeof(IGeneratorMod).Name) != null)
                            {
                                // Activator.CreateInstance needs a public parameterless
                                // constructor; a type without one throws, which the catch below
                                // records as a failed file. The as cast yields null for an object
                                // that does not implement this IGeneratorMod, and that type is
                                // skipped.
                                IGeneratorMod l_mod = System.Activator.CreateInstance(l_type) as IGeneratorMod;
                                if (l_mod != null)
                                {
                                    // The assembly is kept with the mod so its Templates resources
                                    // can be listed and read later.
                                    GeneratorModInfo l_modInfo = new GeneratorModInfo(m_engine, l_mod, l_assembly);
                                    GeneratorModInfos.Add(l_modInfo);
                                    // Each callback is routed to a private adapter below that
                                    // forwards to the public method of the same purpose. Only mods
                                    // loaded from plugin assemblies get these subscriptions; the
                                    // XML mod added later is not wired here.
                                    l_modInfo.GeneratorMod.OnListCustomFiles += GeneratorMod_OnListCustomFiles;
                                    l_modInfo.GeneratorMod.OnProgress += GeneratorMod_OnProgress;
                                    l_modInfo.GeneratorMod.OnGetCustomFileText += GeneratorMod_OnGetCustomFileText;
                                    l_modInfo.GeneratorMod.OnDefineStartFactByLabel += GeneratorMod_OnDefineStartFactByName;
                                    l_modInfo.GeneratorMod.OnDefineStartFactByNum += GeneratorMod_OnDefineStartFactByNum;
                                    l_modInfo.GeneratorMod.OnImportFactByLabel += GeneratorMod_OnImportFactByName;
                                    l_modInfo.GeneratorMod.OnImportFactByNamePosXPosY += GeneratorMod_OnImportFactByNamePosXPosY;
                                    l_modInfo.GeneratorMod.OnImportFactByNum += GeneratorMod_OnImportFactByNum;
                                    l_modInfo.GeneratorMod.OnImportFactMedia += GeneratorMod_OnImportFactMedia;
                                    l_modInfo.GeneratorMod.OnImportRelationByLabel += GeneratorMod_OnImportRelationByName;
                                    l_modInfo.GeneratorMod.OnImportRelationByNameNum += GeneratorMod_OnImportRelationByNameNum;
                                    l_modInfo.GeneratorMod.OnImportRelationByNum += GeneratorMod_OnImportRelationByNum;
                                    l_modInfo.GeneratorMod.OnImportRelationByNumLabel += GeneratorMod_OnImportRelationByNumName;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from GetTypes, a constructor or a subscription marks the
                        // whole file as failed, but mods already added from earlier types in the
                        // same file stay registered.
                        GLog.Log("Generator.RefreshPlugginList", "Error", e.Message, GLogLevel.Error);
                        m_loadFailedPluggins.Add(l_plugginFile);
                    }
                }
            }
            // Add xml mod.
            GeneratorModXML l_xml = new GeneratorModXML(m_engine);
            // The editor executable assembly stands in as the XML mod's resource source for its
            // Templates files.
            GeneratorModInfo l_xmlInfo = new GeneratorModInfo(m_engine, l_xml, m_engine.Application.Config.ExeAssembly);
            GeneratorModInfos.Add(l_xmlInfo);
            GLog.Log("Generator.RefreshPlugginList", "Function exit", GLogLevel.Debug);
        }
        /// <summary>
        /// Adapters for the plugin callbacks subscribed in RefreshPlugginList; each forwards its
        /// arguments unchanged to the matching public method, so the public overloads hold the real
        /// behaviour.
        /// </summary>
        private bool GeneratorMod_OnImportRelationByNumName(int numSrc, string nameDst, string text, string condition)
        {
            return ImportRelation(numSrc, nameDst, text, condition);
        }
        private bool GeneratorMod_OnImportRelationByNum(int numSrc, int numDst, string text, string condition)
        {
            return ImportRelation(numSrc, numDst, text, condition);
        }
        private bool GeneratorMod_OnImportRelationByNameNum(string nameSrc, int numDst, string text, string condition)
        {
            return ImportRelation(nameSrc, numDst, text, condition);
        }
        private bool GeneratorMod_OnImportRelationByName(string nameSrc, string nameDst, string text, string condition)
        {
            return ImportRelation(nameSrc, nameDst, text, condition);
        }
        private bool GeneratorMod_OnImportFactMedia(string name, string path, string kind)
        {
            return ImportFactMedia(name, path, kind);
        }
        private bool GeneratorMod_OnImportFactByNum(int number, string description)
        {
            return ImportFact(number, description);
        }
        private bool GeneratorMod_OnImportFactByNamePosXPosY(string name, string description, double posX, double posY)
        {
            return ImportFact(name, description, posX, posY);
        }
        private bool GeneratorMod_OnImportFactByName(string name, string description)
        {
            return ImportFact(name, description);
        }
        private bool GeneratorMod_OnDefineStartFactByNum(int number)
        {
            return DefineStartFact(number);
        }
        private bool GeneratorMod_OnDefineStartFactByName(string label)
        {
            return DefineStartFact(label);
        }
        /// <summary>
        /// Forwards to GetCustomFileText, which prefers database copies over the mod's built-in
        /// resources.
        /// </summary>
        private string GeneratorMod_OnGetCustomFileText(IGeneratorMod mod, string fileName)
        {
            return GetCustomFileText(mod, fileName);
        }
        private void GeneratorMod_OnProgress(int current, int start, int end, string text)
        {
            // Updates both the progress bar and the status text in one step.
            NotifyProgress(current, start, end, text);
        }
        /// <summary>
        /// Lists the template files a mod can use: database files come first, then resources from
        /// the mod assembly's Templates folder whose names are not already listed, so a database
        /// copy hides a resource of the same name. Both sources are filtered by the same pattern.
        /// </summary>
        private string[] GeneratorMod_OnListCustomFiles(IGeneratorMod mod, string filter)
        {
            if (mod == null)
                return new string[0];
            // The mod must be registered in GeneratorModInfos, because its assembly comes from the
            // registered info; an unknown id yields an empty list.
            GeneratorModInfo l_modInfo = Find(mod.Id);
            if (l_modInfo == null)
                return new string[0];
            // List files in the database.
            string l_dbDirectory = GetCustomFilesDBDirectory(mod);
            List<string> l_files = new List<string>();
            foreach (string l_file in m_engine.DB.List(l_dbDirectory))
            {
                if (GStringHelper.Match(l_file, filter))
                    l_files.Add(l_file);
            }
            // List resources.
            foreach (string l_file in GAssemblyHelper.ListResourcesFromDirectory(l_modInfo.Assembly, "Templates"))
            {
                // Contains is a case-sensitive match on the exact name string, so names that
                // differ only by case appear twice.
                if (GStringHelper.Match(l_file, filter) && !l_files.Contains(l_file))
                    l_files.Add(l_file);
            }
            return l_files.ToArray();
        }
        /// <summary>
        /// Generate a game from a mod info.
        /// </summary>
        /// <param name="modInfo">The modification infos to use.</param>
        /// <returns>True, if success.</returns>
        public bool Generate(GeneratorModInfo modInfo)
        {
            // A null mod info fails at once without touching the generation directory.
            if (modInfo == null)
                return false;
            return Generate(new IGeneratorMod[] { modInfo.GeneratorMod }, m_engine.GameGenerationDirectory);
        }
        /// <summary>
        /// Generate a game.
        /// </summary>
        /// <param name="mods">The modifications to use.</param>
        /// <param name="directory">The directory where to write game files.</param>
        /// <returns>True, if success.</returns>
        private bool Generate(IGeneratorMod[] mods, string directory)
        {
            // Test if a game is open.
            if (!m_engine.IsOpen)
                return false;
            // An open engine with no game loaded also fails here, before any directory is created.
            if (m_engine.Model.Game == null)
                return false;
            bool l_success = true;
            // Ensure directory exists
            if (!GFileHelper.CreateDirectory(directory))
                return false;
            string l_status = string.Empty;
            // Setup generic game infos.
            m_engine.SetProgress(0, 0, 1);
            GenerationGameStruct l_gameInfo = new GenerationGameStruct();
            l_gameInfo.DefaultFont = GRtfConverter.GetFont(m_engine.Model.Game.DefaultStyleText);
            l_gameInfo.HtmlDefaultFontText = GHtmlHelper.GetFontText(l_gameInfo.DefaultFont);
            l_gameInfo.HtmlTitleFontText = GHtmlHelper.GetFontText(l_gameInfo.TitleFont);
            l_gameInfo.GoToText = m_engine.Model.Game.GoToChapterText;
            // Trailing spaces are trimmed so exactly one space can be added back when the prefix
            // is joined to an action description.
            l_gameInfo.BookDefaultConditionPrefix = m_engine.Model.Game.DefaultActionPrintedPrefix.TrimEnd(' ');
            l_gameInfo.SceneRatio = m_engine.Model.Game.SceneRatio;
            // Clone gives the game info its own Version object, so a mod changing it cannot alter
            // the model's version.
            l_gameInfo.Version = m_engine.Model.Game.Version.Clone() as Version;
            // Stays -1 unless the start fact is given number 0 in the loop below.
            l_gameInfo.StartFactId = -1;
            l_gameInfo.ProjectUrl = m_engine.Application.Config.ProjectUrl;
            l_gameInfo.EditorVersion = m_engine.Application.Config.EditorVersion;
            l_gameInfo.Title = m_engine.Model.Game.Title;
            l_gameInfo.Author = m_engine.Model.Game.Author;
            l_gameInfo.LanguageName = m_engine.Model.GetLanguageName();
            // Raised as numbers are assigned; it bounds the fact loop later, which runs from 0 to
            // this value inclusive.
            l_gameInfo.MaxFactNumer = 0;
            // Empty arrays rather than null, so mods that do not need media still get an iterable
            // list.
            l_gameInfo.ImageFiles = new string[0];
            l_gameInfo.SoundFiles = new string[0];
            // Pick up facts and remind them identifier and integer.
            GDictionary<Fact, long> l_idDictionary = new GDictionary<Fact, long>();
            Dictionary<int, Fact> l_factDictionary = new Dictionary<int, Fact>();
            Dictionary<Fact, int> l_reversedFactDictionary = new Dictionary<Fact, int>();
            List<Fact> l_unnumeredFacts = new List<Fact>();
            long l_identifier = 0;
            foreach (Fact l_fact in m_engine.Model.Facts)
            {
                if (m_engine.Model.IsUnusedGroup(l_fact))
                    continue;
                // The post-increment stores the current value and advances the counter, which is
                // why the start fact branch below reads l_identifier - 1 to get its own
                // identifier.
                l_idDictionary[l_fact] = l_identifier++;
                int l_number = 0;
                // A fact keeps the number read from the start of its label only if that number is
                // non-zero and not already taken; the first fact in model order wins a number, and
                // later facts with the same number fall through to the branches below.
                if (GStringHelper.GetStartNum(l_fact.Label, ref l_number, '_') && l_number != 0 && !l_factDictionary.ContainsKey(l_number))
                {
                    l_factDictionary[l_number] = l_fact;
                    l_reversedFactDictionary[l_fact] = l_number;
                    l_gameInfo.MaxFactNumer = Math.Max(l_gameInfo.MaxFactNumer, l_number);
                }
                else if (l_fact == m_engine.Model.GetStartFact())
                {
                    l_number = 0;
                    l_factDictionary[l_number] = l_fact;
                    l_reversedFactDictionary[l_fact] = l_number;
                    l_gameInfo.MaxFactNumer = Math.Max(l_gameInfo.MaxFactNumer, l_number);
                    l_gameInfo.StartFactId = l_identifier - 1;
                }
                else
                    l_unnumeredFacts.Add(l_fact);
            }
            // Shuffle not numbered.
            GListHelper.Shuffle(l_unnumeredFacts);
            // Free numbers are filled from 0 upward, skipping taken ones. Example: facts numbered
            // 1 and 3, the start fact at 0 and two unnumbered facts; the loop skips 0 and 1, gives
            // 2 to the first shuffled fact, skips 3 and gives 4 to the second, so MaxFactNumer
            // ends at 4.
            int l_currentNum = 0;
            while (l_unnumeredFacts.Count > 0)
            {
                if (!l_factDictionary.ContainsKey(l_currentNum))
                {
                    l_factDictionary[l_currentNum] = l_unnumeredFacts[0];
                    l_reversedFactDictionary[l_unnumeredFacts[0]] = l_currentNum;
                    l_unnumeredFacts.RemoveAt(0);
                    l_gameInfo.MaxFactNumer = Math.Max(l_gameInfo.MaxFactNumer, l_currentNum);
                }
                l_currentNum++;
            }
            // Get graph area.
            l_gameInfo.GraphAreaX = 0;
            l_gameInfo.GraphAreaY = 0;
            l_gameInfo.GraphAreaWidth = 0;
            l_gameInfo.GraphAreaHeight = 0;
            foreach (KeyValuePair<int, Fact> l_pair in l_factDictionary)
            {
                l_gameInfo.GraphAreaX = Math.Min(l_gameInfo.GraphAreaX, l_pair.Value.X);
                l_gameInfo.GraphAreaY = Math.Min(l_gameInfo.GraphAreaY, l_pair.Value.Y);
                l_gameInfo.GraphAreaWidth = Math.Max(l_gameInfo.GraphAreaWidth, l_pair.Value.X);
                l_gameInfo.GraphAreaHeight = Math.Max(l_gameInfo.GraphAreaHeight, l_pair.Value.Y);
            }
            // Iterate over mods.
            List<string> l_mergedImageFiles = new List<string>();
            foreach (IGeneratorMod l_mod in mods)
            {
                l_status = Translations.GenerationOf + " " + l_mod.Name;
                m_engine.SetStatus(l_status);
                // Get file paths.
                l_gameInfo.FinalDirectory = GetFinalDirectory(directory, l_mod);
                l_gameInfo.MainFilePath = GetMainFilePath(directory, l_mod);
                try
                {
                    // Initialize mod directory.
                    l_success &= GFileHelper.RemoveDirectoryContent(l_gameInfo.FinalDirectory);
                    l_success &= GFileHelper.CreateDirectory(l_gameInfo.FinalDirectory);
                    // Start generation.
                    l_success &= l_mod.GenerateStart(l_gameInfo);
                    // Generate media.
                    if (l_mod.NeedsSounds)
                        l_success &= m_engine.ExportMediasToDirectory(l_gameInfo.FinalDirectory, "Sound");
                    if (l_mod.NeedsImages)
                        l_success &= m_engine.ExportMediasToDirectory(l_gameInfo.FinalDirectory, "Image");
                    // List media.
                    if (l_mod.NeedsSounds)
                        l_gameInfo.SoundFiles = m_engine.ListMedia("Sound");
                    if (l_mod.NeedsImages)
                        l_gameInfo.ImageFiles = m_engine.ListMedia("Image");
                    // The loop visits every number up to MaxFactNumer, including gaps, and
                    // advances progress for each; a number with no fact is skipped.
                    for (int i = 0; i <= l_gameInfo.MaxFactNumer; i++)
                    {
                        m_engine.SetProgress(i, 0, l_gameInfo.MaxFactNumer);
                        Fact l_absoluteFact = null;
                        if (l_factDictionary.TryGetValue(i, out l_absoluteFact))
                        {
                            // Merge media.
                            List<Fact_Media> l_factSoundMedias = new List<Fact_Media>();
                            List<Fact_Media> l_factImageMedias = new List<Fact_Media>();
                            // Inherited media are collected only for the kinds this mod asks for;
                            // otherwise the lists stay empty and the fact gets no sound or image
                            // entries.
                            if (l_mod.NeedsImages)
                                m_engine.Model.GetInheritedFactMediasOfFact(l_factImageMedias, l_absoluteFact, "Image");
                            if (l_mod.NeedsSounds)
                                m_engine.Model.GetInheritedFactMediasOfFact(l_factSoundMedias, l_absoluteFact, "Sound");
                            GImage l_mergedImage = null;
                            // The name is built from the fact identifier and the configured
                            // format's name in lower case; identifier 7 with a PNG format gives
                            // "m7.png". It is computed for every fact but only used when a merged
                            // image is produced.
                            string l_mergedImagePath = "m" + l_idDictionary[l_absoluteFact] + "." + (new ImageFormatConverter().ConvertToInvariantString(m_engine.ConfigMergedImageGenerationFormat)).ToLowerInvariant();
                            // A merged image needs both the mod's request and the fact's own flag;
                            // a null result from the engine means no file is written and no name
                            // is recorded.
                            if (l_mod.NeedsMergedImages && l_absoluteFact.MediaGenerateMerged)
                            {
                                l_mergedImage = m_engine.GetMergedImage(l_absoluteFact);
                                if (l_mergedImage != null)
                                {
                                    l_mergedImageFiles.Add(l_mergedImagePath);
                                    l_success &= GFileHelper.CreateDirectory(l_gameInfo.FinalDirectory);
                                    l_mergedImage.SaveToFile(l_gameInfo.FinalDirectory + l_mergedImagePath, m_engine.ConfigMergedImageGenerationFormat);
                                }
                            }
                            // Get fact infos.
                            GenerationFactStruct l_factInfo = new GenerationFactStruct();
                            // Id is the stable identifier from the first pass, while Number is the
                            // loop index i; mods use the two for different lookups.
                            l_factInfo.Id = l_idDictionary[l_absoluteFact];
                            l_factInfo.Label = l_absoluteFact.Label;
                            l_factInfo.FullLabel = m_engine.Model.GetFullLabel(l_absoluteFact, "/");
                            l_factInfo.Number = i;
                            l_factInfo.RtfText = m_engine.Model.GetInheritedFactRtfText(l_absoluteFact);
                            l_factInfo.PlainText = GRtfConverter.GetText(l_factInfo.RtfText, !l_mod.NeedsCustomHtml, false);
                            List<string> l_factSoundFilenames = new List<string>();
                            foreach (Fact_Media l_media in l_factSoundMedias)
                                l_factSoundFilenames.Add(l_media.Media.Filename);
                            l_factInfo.SoundFiles = l_factSoundFilenames.ToArray();
                            List<GenerationImageStruct> l_images = new List<GenerationImageStruct>();
                            foreach (Fact_Media l_media in l_factImageMedias)
                            {
                                GenerationImageStruct l_image = new GenerationImageStruct();
                                // The media area values are scaled by 100 before mods receive
                                // them; an area with X 0.25 becomes 25.
                                l_image.X = l_media.AreaRect.X * 100;
                                l_image.Y = l_media.AreaRect.Y * 100;
                                l_image.Width = l_media.AreaRect.Width * 100;
                                l_image.Height = l_media.AreaRect.Height * 100;
                                l_image.FileName = l_media.Media.Filename;
                                l_images.Add(l_image);
                            }
                            l_factInfo.Images = l_images.ToArray();
                            l_factInfo.MergedImage = (l_mergedImage != null) ? l_mergedImage.ToImage() : null;
                            l_factInfo.InitialyVisited = l_absoluteFact.InitialyVisited;
                            l_factInfo.PosX = l_absoluteFact.X;
                            l_factInfo.PosY = l_absoluteFact.Y;
                            l_factInfo.MergedImagePath = (l_mergedImage != null) ? l_mergedImagePath : string.Empty;
                            // Created empty and filled after GenerateFactStart, so the mod sees no
                            // actions at fact start and the full list at fact end.
                            l_factInfo.ActionStructs = new List<GenerationActionStruct>();
                            l_factInfo.MergedImagePath = l_gameInfo.FinalDirectory + l_factInfo.MergedImageFile;
                            // Start fact generation.
                            l_success &= l_mod.GenerateFactStart(l_gameInfo, l_factInfo);
                            // Iterate over actions.
                            foreach (PELSAVIA.Core.Data.Action l_action in l_absoluteFact.InheritedDestinationActions)
                            {
                                // Actions without a destination fact are skipped entirely and
                                // reach neither the mod nor ActionStructs.
                                if (l_action.DestinationFact == null)
                                    continue;
                                // The book text joins a prefix and the description, using the
                                // action's own prefix first and the game default second. Example:
                                // prefix "If you have the key," with description "Open the door."
                                // gives "If you have the key, open the door." and the trims below
                                // drop the final period.
                                GenerationActionStruct l_actionInfo = new GenerationActionStruct();
                                l_actionInfo.Description = l_action.Description;
                                l_actionInfo.BookConditionPrefix = l_action.PrintedPrefix.TrimEnd(' ');
                                l_actionInfo.BookDescription = string.Empty;
                                l_actionInfo.BookDescriptionWithGoto = string.Empty;
                                l_actionInfo.DestinationFactNumber = -1;
                                if (!string.IsNullOrEmpty(l_actionInfo.BookConditionPrefix))
                                    l_actionInfo.BookDescription += l_actionInfo.BookConditionPrefix + " " + GStringHelper.LowercaseFirstChar(l_action.Description);
                                else if (!string.IsNullOrEmpty(l_gameInfo.BookDefaultConditionPrefix))
                                    l_actionInfo.BookDescription += l_gameInfo.BookDefaultConditionPrefix + " " + GStringHelper.LowercaseFirstChar(l_action.Description);
                                else
                                    l_actionInfo.BookDescription += l_action.Description;
                                // Trailing punctuation and leading commas or spaces are stripped
                                // so the go-to text can follow directly; the first letter is
                                // raised only when something is left.
                                l_actionInfo.BookDescription = l_actionInfo.BookDescription.TrimEnd(',', ' ', '.', '!', ';', ':').TrimStart(',', ' ');
                                if (!string.IsNullOrEmpty(l_actionInfo.BookDescription))
                                    l_actionInfo.BookDescription = GStringHelper.UppercaseFirstChar(l_actionInfo.BookDescription);
                                // The with-goto form appends the game's go-to text straight after
                                // the trimmed description.
                                l_actionInfo.BookDescriptionWithGoto = l_actionInfo.BookDescription + m_engine.Model.Game.GoToChapterText;
                                l_reversedFactDictionary.TryGetValue(l_action.DestinationFact, out l_actionInfo.DestinationFactNumber);
                                bool l_hasConditions = m_engine.Model.HasConditions(l_action);
                                bool l_hasDestination = m_engine.Model.HasDestination(l_action);
                                l_actionInfo.HasConditions = l_hasConditions;
                                l_actionInfo.ShallBeVisited = (l_action.LegacyCondition != null) ? l_action.LegacyCondition.RequiredFactVisited : false;
                                // Conditioning and destination facts missing from the identifier
                                // map get -1, such as a fact in an unused group.
                                l_actionInfo.ConditionFactId = l_hasConditions ? l_idDictionary.Get(l_action.LegacyCondition.ConditioningFact, -1) : -1;
                                l_actionInfo.DestinationFactId = l_idDictionary.Get(l_action.DestinationFact, -1);
                                l_actionInfo.DestinationFactLabel = l_hasDestination ? l_action.DestinationFact.Label : string.Empty;
                                l_actionInfo.DestinationFactFullLabel = m_engine.Model.GetFullLabel(l_action.DestinationFact, "/");
                                l_actionInfo.ConditionType = l_action.ConditionType;
                                // Filled after GenerateActionStart, so the mod sees the condition
                                // list only at GenerateActionEnd.
                                l_actionInfo.ConditionStructs = new List<GenerationConditionStruct>();
                                l_success &= l_mod.GenerateActionStart(l_gameInfo, l_actionInfo);
                                // Iterate over conditions.
                                foreach (Condition l_condition in l_action.Conditions)
                                {
                                    GenerationConditionStruct l_conditionInfo = new GenerationConditionStruct();
                                    l_conditionInfo.ConditionFactId = l_idDictionary.Get(l_condition.ConditioningFact, -1);
                                    l_conditionInfo.ShallBeVisited = l_condition.RequiredFactVisited;
                                    l_reversedFactDictionary.TryGetValue(l_condition.ConditioningFact, out l_conditionInfo.ConditionFactNumber);
                                    // Each condition gets its start and end calls back to back,
                                    // since conditions have no nested content.
                                    l_success &= l_mod.GenerateConditionStart(l_gameInfo, l_conditionInfo);
                                    l_success &= l_mod.GenerateConditionEnd(l_gameInfo, l_conditionInfo);
                                    l_actionInfo.ConditionStructs.Add(l_conditionInfo);
                                }
                                l_success &= l_mod.GenerateActionEnd(l_gameInfo, l_actionInfo);
                                l_factInfo.ActionStructs.Add(l_actionInfo);
                            }
                            // End fact generation.
                            l_factInfo.MergedImagePath = l_gameInfo.FinalDirectory + l_factInfo.MergedImageFile;
                            l_success &= l_mod.GenerateFactEnd(l_gameInfo, l_factInfo);
                        }
                    }
                    // GenerateEnd runs only if nothing above threw; an exception skips it and goes
                    // straight to the catch.
                    l_success &= l_mod.GenerateEnd(l_gameInfo);
                }
                catch (Exception e)
                {
                    // An exception stops only the current mod: the message is added to this mod's
                    // status, and the loop goes on with the next mod.
                    l_success = false;
                    l_status += " : " + e.Message;
                }
                finally
                {
                    // Cleanup runs whether the mod finished or threw, removing exported media and
                    // merged images from the mod folder when the mod asks for it.
                    if (l_mod.RemoveMediaAfterGeneration)
                    {
                        GFileHelper.RemoveFiles(l_gameInfo.FinalDirectory, l_gameInfo.ImageFiles);
                        GFileHelper.RemoveFiles(l_gameInfo.FinalDirectory, l_gameInfo.SoundFiles);
                        GFileHelper.RemoveFiles(l_gameInfo.FinalDirectory, l_mergedImageFiles);
                    }
                }
                // Progress is completed and the status shown per mod; l_success is shared, so
                // after one mod fails every later mod's status also shows a failure.
                m_engine.SetProgress(1, 0, 1);
                m_engine.SetStatus(l_success, l_status);
            }
            return l_success;
        }
        /// <summary>
        /// Opens a URL through the shell; any exception is swallowed and yields false, with the
        /// outcome shown in the status.
        /// </summary>
        private bool OpenUrl(string url)
        {
            string l_task = Translations.ExecutionOf + " " + url;
            bool l_success = false;
            m_engine.SetStatus(l_task);
            try
            {
                Process.Start(url, string.Empty);
                l_success = true;
            }
            catch
            {
            }
            m_engine.SetStatus(l_success, l_task);
            return l_success;
        }
        /// <summary>
        /// The result reflects only whether the file exists; an error while starting it is shown in
        /// a message box without changing the returned value.
        /// </summary>
        private bool OpenFile(string fileName)
        {
            string l_task = Translations.ExecutionOf + " " + Path.GetFileName(fileName);
            m_engine.SetStatus(l_task);
            bool l_success = File.Exists(fileName);
            if (l_success)
            {
                try
                {
                    Process.Start(fileName, string.Empty);
                }
                catch (Exception e)
                {
                    FMMessageBox.Show(e.Message);
                }
            }
            m_engine.SetStatus(l_success, l_task);
            return l_success;
        }
        /// <summary>
        /// Hands the folder to the shell to open; it needs an open game and an existing directory.
        /// </summary>
        private bool OpenDirectory(string directory)
        {
            if (!m_engine.IsOpen)
                return false;
            if (!Directory.Exists(directory))
                return false;
            Process.Start(directory);
            return true;
        }
        /// <summary>
        /// Open local directory.
        /// </summary>
        /// <param name="modInfo">The modification informations to use.</param>
        /// <returns>True, if success.</returns>
        public bool OpenLocalDirectory(GeneratorModInfo modInfo)
        {
            if (modInfo == null)
                return false;
            // Opens the given mod's own subfolder of the generation directory, which exists only
            // after that mod has generated.
            return OpenDirectory(GetFinalDirectory(m_engine.GameGenerationDirectory, modInfo.GeneratorMod));
        }
        /// <summary>
        /// Open local directory.
        /// </summary>
        /// <returns>True, if success.</returns>
        public bool OpenLocalDirectory()
        {
            return OpenDirectory(m_engine.GameGenerationDirectory);
        }
        /// <summary>
        /// Generate foreach selected mods.
        /// </summary>
        /// <returns>True, if success.</returns>
        public bool GenerateSelected()
        {
            // Generates every selected mod in one call, into the same base directory used by
            // single-mod generation.
            return Generate(GeneratorModInfos.SelectedMods, m_engine.GameGenerationDirectory);
        }
        /// <summary>
        /// Clear the local generation directory for selected mods.
        /// </summary>
        /// <returns>True, if success.</returns>
        public bool ClearLocalDirectorySelected()
        {
            // Nothing selected counts as success without asking.
            if (GeneratorModInfos.SelectedModInfos.Length == 0)
                return true;
            // The question defaults to No, so confirming by Enter alone does not remove anything.
            if (FMMessageBox.Show(Translations.QuestionClearSelectedGenerations + Translations.QuestionEnd, Translations.LabelRemoveDirectoryConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return false;
            bool l_success = true;
            foreach (GeneratorModInfo l_modInfo in GeneratorModInfos.SelectedModInfos)
                l_success &= ClearLocalDirectory(l_modInfo, false);
            // The base generation directory is removed too once no mod subfolders are left in it.
            if (Directory.Exists(m_engine.GameGenerationDirectory) && Directory.GetDirectories(m_engine.GameGenerationDirectory).Length == 0)
                l_success &= GFileHelper.RemoveDirectory(m_engine.GameGenerationDirectory, true);
            return l_success;
        }
        /// <summary>
        /// Launch the game of a mod.
        /// </summary>
        /// <param name="modInfo">The modification infos to use.</param>
        /// <returns>True, if success.</returns>
        public bool LaunchLocaly(GeneratorModInfo modInfo)
        {
            if (modInfo == null)
                return false;
            if (!m_engine.IsOpen)
                return false;
            // Opens the mod's main file with its associated program; the file must already have
            // been generated.
            return OpenFile(GetMainFilePath(m_engine.GameGenerationDirectory, modInfo.GeneratorMod));
        }
        /// <summary>
        /// Launch the game of a mod.
        /// </summary>
        /// <param name="modInfo">The modification infos to use.</param>
        /// <returns>True, if success.</returns>
        public bool LaunchOnline(GeneratorModInfo modInfo)
        {
            if (modInfo == null)
                return false;
            if (!m_engine.IsOpen)
                return false;
            // The URL is the engine's online base, then the mod id, then the main file name; id
            // "html" with main file "index.html" appends "/html/index.html".
            return OpenUrl(m_engine.GameOnlineConsultationURL + "/" + modInfo.GeneratorMod.Id + "/" + modInfo.GeneratorMod.MainFileName);
        }
        /// <summary>
        /// Clear generated content of a mod.
        /// </summary>
        /// <param name="modInfo">The modification infos to use.</param>
        /// <param name="askForRemoval">Ask for removal.</param>
        /// <returns>True, if success.</returns>
        public bool ClearLocalDirectory(GeneratorModInfo modInfo, bool askForRemoval)
        {
            if (modInfo == null)
                return false;
            string l_directory = GetFinalDirectory(m_engine.GameGenerationDirectory, modInfo.GeneratorMod);
            // A missing folder is reported as failure, before any question is asked.
            if (!Directory.Exists(l_directory))
                return false;
            if (askForRemoval && FMMessageBox.Show(Translations.QuestionRemoveDirectory + " \"" + l_directory + "\"" + Translations.QuestionEnd, Translations.LabelRemoveDirectoryConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return false;
            return ClearDirectory(l_directory);
        }
        /// <summary>
        /// Removes the folder after checking that a game is open, showing the task in the status
        /// before and its result after.
        /// </summary>
        private bool ClearDirectory(string directory)
        {
            if (!m_engine.IsOpen)
                return false;
            string l_task = Translations.QuestionRemovalOf + " " + directory;
            m_engine.SetStatus(l_task);
            bool l_success = GFileHelper.RemoveDirectory(directory, true);
            m_engine.SetStatus(l_success, l_task);
            return l_success;
        }
        /// <summary>
        /// Get all selected files.
        /// </summary>
        /// <returns>An array containing wat was asked for.</returns>
        public string[] GetAllSelectedFiles()
        {
            // The whole list is passed, but the helper below reads only its selected mods.
            return GetFiles(GeneratorModInfos, m_engine.GameGenerationDirectory);
        }
        /// <summary>
        /// Concatenates the generated files of each selected mod, in the order SelectedModInfos
        /// gives them.
        /// </summary>
        private string[] GetFiles(GeneratorModInfos modInfos, string directory)
        {
            List<string> l_files = new List<string>();
            foreach (GeneratorModInfo l_modInfo in modInfos.SelectedModInfos)
                l_files.AddRange(GetFiles(l_modInfo, directory));
            return l_files.ToArray();
        }
        /// <summary>
        /// Get all generated files.
        /// </summary>
        /// <param name="modInfo">The modification infos to use.</param>
        /// <param name="directory">The game directory.</param>
        /// <returns>An array containing wat was asked for.</returns>
        public string[] GetFiles(GeneratorModInfo modInfo, string directory)
        {
            string l_directory = GetFinalDirectory(directory, modInfo.GeneratorMod);
            if (!Directory.Exists(l_directory))
                return new string[0];
            // Lists files recursively, so files in nested folders of the mod output are included
            // with full paths.
            return Directory.GetFiles(l_directory, "*.*", SearchOption.AllDirectories);
        }
        /// <summary>
        /// Expose the generation files in the database. This function is useful for users that wants see how templates are made.
        /// </summary>
        /// <param name="modInfo">The modification to use.</param>
        /// <returns>True if success.</returns>
        public bool ExposeFiles(GeneratorModInfo modInfo)
        {
            if (!m_engine.IsOpen)
                return false;
            if (modInfo == null)
                return false;
            // Yes writes resource text over existing database files, No creates only missing files
            // with their resource text and leaves existing text, Cancel does nothing.
            DialogResult l_result = FMMessageBox.Show(Translations.OverrideExistingFiles, Translations.OverrideExistingFiles, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
            if (l_result == DialogResult.Cancel)
                return false;
            // Get dabase directory.
            string l_dbDirectory = GetCustomFilesDBDirectory(modInfo.GeneratorMod);
            // Iterate over resources into module.
            bool l_success = true;
            // Each resource in the mod's Templates folder is written to the same file name under
            // the mod's database folder.
            foreach (string l_fileName in GAssemblyHelper.ListResourcesFromDirectory(modInfo.Assembly, "Templates"))
            {
                string l_text = GAssemblyHelper.GetTextResource(modInfo.Assembly, "Templates", l_fileName);
                bool l_missing = !m_engine.DB.IsFile(l_dbDirectory + "/" + l_fileName);
                if (l_missing)
                    l_success &= m_engine.DB.CreateFile(l_dbDirectory + "/" + l_fileName);
                if (l_result == DialogResult.Yes || l_missing)
                    l_success &= m_engine.DB.SetFileText(l_dbDirectory + "/" + l_fileName, l_text);
            }
            // The mod's custom file list is rebuilt so the files just created show up in it.
            RefreshCustomFiles(modInfo);
            return l_success;
        }
        /// <summary>
        /// Refresh custom files.
        /// </summary>
        /// <param name="modInfo">The modification to use.</param>
        public void RefreshCustomFiles(GeneratorModInfo modInfo)
        {
            // Get dabase directory.
            string l_dbDirectory = GetCustomFilesDBDirectory(modInfo.GeneratorMod);
            // List change events are turned off while the list is rebuilt, then one ResetBindings
            // tells bound controls to reload once instead of once per added item.
            modInfo.CustomFileInfos.RaiseListChangedEvents = false;
            modInfo.CustomFileInfos.Clear();
            // Without a database the list is left empty after the clear.
            if (m_engine.DB != null)
            {
                foreach (string l_fileName in m_engine.DB.List(l_dbDirectory))
                {
                    CustomFileInfo l_fileInfo = new CustomFileInfo(l_dbDirectory, l_fileName);
                    modInfo.CustomFileInfos.Add(l_fileInfo);
                }
            }
            modInfo.CustomFileInfos.RaiseListChangedEvents = true;
            modInfo.CustomFileInfos.ResetBindings();
        }
        /// <summary>
        /// Import mod data.
        /// </summary>
        /// <param name="modInfo">The modification to use.</param>
        /// <returns>True if success.</returns>
        public bool Import(GeneratorModInfo modInfo)
        {
            if (!m_engine.IsOpen)
                return false;
            // Get extension and exit if none.
            string l_extension = modInfo.GeneratorMod.ImportFileExtension;
            // A mod with no import extension cannot import, and no dialog is shown.
            if (string.IsNullOrEmpty(l_extension))
                return false;
            // Text import mods open the text scanner instead of a file picker.
            if (modInfo.GeneratorMod.UseTextImport)
                return TextImport(modInfo.GeneratorMod);
            // Not text mode : ask for a file.
            string l_fileName = string.Empty;
            // The XML mod imports from a folder rather than a single file, so it gets a folder
            // picker starting at the application directory.
            if (modInfo.Id == GeneratorModXML.Identifier)
            {
                using (FolderBrowserDialog l_openFileDialog = new FolderBrowserDialog())
                {
                    l_openFileDialog.SelectedPath = m_engine.Application.Config.ApplicationDirectory;
                    if (l_openFileDialog.ShowDialog() != DialogResult.OK)
                        return false;
                    l_fileName = l_openFileDialog.SelectedPath;
                }
                if (!Directory.Exists(l_fileName))
                    return false;
            }
            else
            {
                using (OpenFileDialog l_openFileDialog = new OpenFileDialog())
                {
                    l_openFileDialog.DefaultExt = "." + l_extension;
                    // Extension "txt" gives the filter "*.txt|*.txt", which shows only files of
                    // that type.
                    l_openFileDialog.Filter = "*." + l_extension + "|*." + l_extension;
                    if (l_openFileDialog.ShowDialog() != DialogResult.OK)
                        return false;
                    Thread.Sleep(100);
                    l_fileName = l_openFileDialog.FileName;
                }
                if (!File.Exists(l_fileName))
                    return false;
            }
            string l_status = Translations.ImportOf + " " + modInfo.Name;
            bool l_success = true;
            // Launch import.
            m_engine.SetStatus(l_status);
            m_engine.SetProgress(0, 0, 1);
            // The chosen path goes to the mod unchanged; the mod calls back through the handlers
            // wired at load to create facts and relations.
            l_success = modInfo.GeneratorMod.Import(l_fileName);
            m_engine.SetProgress(1, 0, 1);
            m_engine.SetStatus(l_success, l_status);
            return l_success;
        }
        /// <summary>
        /// Linear search by mod id returning the first match, or null when none matches.
        /// </summary>
        private GeneratorModInfo Find(string id)
        {
            foreach (GeneratorModInfo l_modInfo in GeneratorModInfos)
            {
                if (l_modInfo.GeneratorMod.Id == id)
                    return l_modInfo;
            }
            return null;
        }
        /// <summary>
        /// Generate a mod.
        /// </summary>
        /// <param name="id">The modification identifier.</param>
        /// <returns>True if success.</returns>
        public bool Generate(string id)
        {
            // An unknown id passes null on, which makes Generate return false.
            return Generate(Find(id));
        }
        /// <summary>
        /// Launch a mod.
        /// </summary>
        /// <param name="id">The modification identifier.</param>
        /// <returns>True if success.</returns>
        public bool LaunchLocaly(string id)
        {
            // An unknown id passes null on, which makes LaunchLocaly return false.
            return LaunchLocaly(Find(id));
        }
        /// <summary>
        /// Tell if a mod has import capacity.
        /// </summary>
        /// <param name="modInfo">The modification to use.</param>
        /// <returns>True if has import.</returns>
        public bool HasImport(GeneratorModInfo modInfo)
        {
            if (modInfo == null)
                return false;
            // Matches the test that Import uses before doing anything.
            return !string.IsNullOrEmpty(modInfo.GeneratorMod.ImportFileExtension);
        }
        /// <summary>
        /// Get a module text resource.
        /// </summary>
        /// <param name="id">The module identifier.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>The resource text.</returns>
        public string GetTextResource(string id, string fileName)
        {
            GeneratorModInfo l_modInfo = Find(id);
            if (l_modInfo == null)
                return string.Empty;
            // Reads the file from the mod assembly's Templates resources; an unknown id yields an
            // empty string instead of a lookup.
            return GAssemblyHelper.GetTextResource(l_modInfo.Assembly, "Templates", fileName);
        }
        /// <summary>
        /// Import a media causing a fact.
        /// </summary>
        /// <param name="name">The fact name.</param>
        /// <param name="path">The media path.</param>
        /// <param name="kind">The media kind, "Image" type or "Sound".</param>
        /// <returns>True if success.</returns>
        public bool ImportFactMedia(string name, string path, string kind)
        {
            // Succeeds when the engine returns an object for the fact media; a null return counts
            // as failure.
            return m_engine.SetFactMedia(name, path, kind) != null;
        }
        /// <summary>
        /// Import a fact.
        /// </summary>
        /// <param name="name">The fact name.</param>
        /// <param name="description">The fact description.</param>
        /// <returns>True if success.</returns>
        public bool ImportFact(string name, string description)
        {
            // All the fact import overloads report success as a non-null result from the model.
            return m_engine.Model.SetFact(name, description) != null;
        }
        /// <summary>
        /// Import a fact.
        /// </summary>
        /// <param name="name">The fact name.</param>
        /// <param name="description">The fact description.</param>
        /// <param name="posX">The X position.</param>
        /// <param name="posY">The Y position.</param>
        /// <returns>True if success.</returns>
        public bool ImportFact(string name, string description, double posX, double posY)
        {
            return m_engine.Model.SetFact(name, description, true, posX, posY) != null;
        }
        /// <summary>
        /// Import a fact with an integer placeholder identification.
        /// </summary>
        /// <param name="number">The fact identifier and position.</param>
        /// <param name="description">The fact description.</param>
        /// <returns>True if success.</returns>
        public bool ImportFact(int number, string description)
        {
            return m_engine.Model.SetFact(number, description) != null;
        }
        /// <summary>
        /// Import a fact destination.
        /// </summary>
        /// <param name="nameSrc">The origin fact name.</param>
        /// <param name="nameDst">The destination fact name.</param>
        /// <param name="text">The text to associate to destination fact.</param>
        /// <param name="condition">The conditions separated by ',' and '=' ex: "helmet=True,key=False".</param>
        /// <returns>True if success.</returns>
        public bool ImportRelation(string nameSrc, string nameDst, string text, string condition)
        {
            // The relation overloads differ only in whether each end is named by label or by
            // number; the model resolves both ends.
            return m_engine.Model.SetAction(nameSrc, nameDst, text, condition) != null;
        }
        /// <summary>
        /// Import a fact destination.
        /// </summary>
        /// <param name="numSrc">The origin fact num.</param>
        /// <param name="numDst">The destination fact num.</param>
        /// <param name="text">The text to associate to destination fact.</param>
        /// <param name="condition">The conditions separated by ',' and '=' ex: "helmet=True,key=False".</param>
        /// <returns>True if success.</returns>
        public bool ImportRelation(int numSrc, int numDst, string text, string condition)
        {
            return m_engine.Model.SetAction(numSrc, numDst, text, condition) != null;
        }
        /// <summary>
        /// Import a fact destination.
        /// </summary>
        /// <param name="numSrc">The origin fact num.</param>
        /// <param name="nameDst">The destination fact name.</param>
        /// <param name="text">The text to associate to destination fact.</param>
        /// <param name="condition">The conditions separated by ',' and '=' ex: "helmet=True,key=False".</param>
        /// <returns>True if success.</returns>
        public bool ImportRelation(int numSrc, string nameDst, string text, string condition)
        {
            return m_engine.Model.SetAction(numSrc, nameDst, text, condition) != null;
        }
        /// <summary>
        /// Import a fact destination.
        /// </summary>
        /// <param name="nameSrc">The origin fact name.</param>
        /// <param name="numDst">The destination fact num.</param>
        /// <param name="text">The text to associate to destination fact.</param>
        /// <param name="condition">The conditions separated by ',' and '=' ex: "helmet=True,key=False".</param>
        /// <returns>True if success.</returns>
        public bool ImportRelation(string nameSrc, int numDst, string text, string condition)
        {
            return m_engine.Model.SetAction(nameSrc, numDst, text, condition) != null;
        }
        /// <summary>
        /// Define the fact to use as game start.
        /// </summary>
        /// <param name="label">The fact name.</param>
        /// <returns>True if success.</returns>
        public bool DefineStartFact(string label)
        {
            // Returns the model's answer directly, so a label the model does not accept yields
            // false.
            return m_engine.Model.SetStartFact(label);
        }
        /// <summary>
        /// Define the fact to use as game start.
        /// </summary>
        /// <param name="number">The fact number.</param>
        /// <returns>True if success.</returns>
        public bool DefineStartFact(int number)
        {
            return m_engine.Model.SetStartFact(number);
        }
        /// <summary>
        /// Notify the application of a progress.
        /// </summary>
        /// <param name="current">Current progress value.</param>
        /// <param name="start">Start progress value.</param>
        /// <param name="end">End progress value.</param>
        /// <param name="text">The message to print.</param>
        public void NotifyProgress(int current, int start, int end, string text)
        {
            // Progress is set before the status text so both describe the same step.
            m_engine.SetProgress(current, start, end);
            m_engine.SetStatus(text);
        }
        /// <summary>
        /// Load a generation file.
        /// </summary>
        /// <param name="mod">The mod info.</param>
        /// <param name="fileName">The file name.</param>
        /// <returns>The file text.</returns>
        public string GetCustomFileText(IGeneratorMod mod, string fileName)
        {
            string l_dbDirectory = GetCustomFilesDBDirectory(mod);
            string l_file = l_dbDirectory + "/" + Path.GetFileNameWithoutExtension(fileName) + "_" + m_engine.Application.Config.Language + Path.GetExtension(fileName);
            if (m_engine.DB.IsFile(l_file))
                return m_engine.DB.GetFileText(l_file);
            string l_text = m_engine.DB.GetFileText(l_dbDirectory + "/" + fileName);
            // An empty database file counts as missing here, so the resource text is used instead.
            if (!string.IsNullOrEmpty(l_text))
                return l_text;
            return GetTextResource(mod.Id, fileName);
        }
        /// <summary>
        /// Open a text scanner to import from simple text document.
        /// </summary>
        /// <param name="mod">The mod infos.</param>
        /// <returns>True if success.</returns>
        public bool TextImport(IGeneratorMod mod)
        {
            FMTextScanner l_form = new FMTextScanner();
            // Line endings are normalized by removing carriage returns and turning each newline
            // into CR LF; "a\r\nb\nc" becomes "a\r\nb\r\nc".
            string l_expressionGoTos = GetCustomFileText(mod, "import_rules_goto_text.txt").Replace("\r", string.Empty).Replace("\n", "\r\n");
            string l_expressionConditionPrefixes = GetCustomFileText(mod, "import_rules_condition_text.txt").Replace("\r", string.Empty).Replace("\n", "\r\n");
            // The parameters file is read as lines of key=value pairs, and two of its keys feed
            // the scanner's expressions.
            GParamValues l_values = GParamValues.FromText(GetCustomFileText(mod, "import_rules_parameters.txt"), '\n', '=');
            l_form.ExpressionChapterHeaders = l_values.Get("expression_chapter_header");
            l_form.ExpressionActions = l_values.Get("expression_action");
            l_form.ExpressionGoTos = l_expressionGoTos;
            l_form.ExpressionConditionPrefixes = l_expressionConditionPrefixes;
            if (l_form.ShowDialog() != DialogResult.OK)
                return false;
            bool l_startFound = false;
            // Progress runs over twice the fact count: the first half for creating facts, the
            // second for their relations.
            NotifyProgress(0, 0, l_form.FactStructs.Count * 2, l_form.FactStructs.Count + " facts");
            int l_numFact = 0;
            foreach (GenerationFactStruct l_factInfo in l_form.FactStructs)
            {
                // A non-negative number selects the number-based overloads; otherwise the label
                // identifies the fact.
                if (l_factInfo.Number >= 0)
                {
                    ImportFact(l_factInfo.Number, l_factInfo.RtfText);
                    // The start fact is the first fact in scan order that has at least one action;
                    // a fact without actions is never chosen.
                    if (!l_startFound && l_factInfo.ActionStructs.Count > 0)
                    {
                        DefineStartFact(l_factInfo.Number);
                        l_startFound = true;
                    }
                }
                else
                {
                    ImportFact(l_factInfo.Label, l_factInfo.RtfText);
                    if (!l_startFound && l_factInfo.ActionStructs.Count > 0)
                    {
                        DefineStartFact(l_factInfo.Label);
                        l_startFound = true;
                    }
                }
                NotifyProgress(l_numFact, 0, l_form.FactStructs.Count * 2, "Fact " + l_numFact + "/" + l_form.FactStructs.Count);
                l_numFact++;
            }
            l_numFact = 0;
            foreach (GenerationFactStruct l_factInfo in l_form.FactStructs)
            {
                foreach (GenerationActionStruct l_actionInfo in l_factInfo.ActionStructs)
                {
                    if (l_factInfo.Number >= 0)
                    {
                        // Each end picks its overload the same way: a non-negative destination
                        // number is used as is, otherwise the destination label. The action's
                        // condition prefix is passed as the condition text.
                        if (l_actionInfo.DestinationFactNumber >= 0)
                            ImportRelation(l_factInfo.Number, l_actionInfo.DestinationFactNumber, l_actionInfo.Description, l_actionInfo.BookConditionPrefix);
                        else
                            ImportRelation(l_factInfo.Number, l_actionInfo.DestinationFactLabel, l_actionInfo.Description, l_actionInfo.BookConditionPrefix);
                    }
                    else
                    {
                        if (l_actionInfo.DestinationFactNumber >= 0)
                            ImportRelation(l_factInfo.Label, l_actionInfo.DestinationFactNumber, l_actionInfo.Description, l_actionInfo.BookConditionPrefix);
                        else
                            ImportRelation(l_factInfo.Label, l_actionInfo.DestinationFactLabel, l_actionInfo.Description, l_actionInfo.BookConditionPrefix);
                    }
                    // Progress is reported once per action, so a fact with several actions repeats
                    // the same value.
                    NotifyProgress(l_form.FactStructs.Count + l_numFact, 0, l_form.FactStructs.Count * 2, "Relations of fact " + l_numFact + "/" + l_form.FactStructs.Count);
                }
                l_numFact++;
            }
            NotifyProgress(l_form.FactStructs.Count * 2, 0, l_form.FactStructs.Count * 2, string.Empty);
            // Returns true whenever the dialog was confirmed; the results of the single imports
            // are not checked.
            return true;
        }
        /// <summary>
        /// Get the directory of custom files in database.
        /// </summary>
        /// <param name="mod">The mod infos.</param>
        /// <returns>The directory.</returns>
        public string GetCustomFilesDBDirectory(IGeneratorMod mod)
        {
            // Database paths use '/' whatever the platform; mod id "html" gives
            // "/pelsavia/generators/html/files".
            if (mod != null)
                return "/pelsavia/generators/" + mod.Id + "/files";
            return string.Empty;
        }
        /// <summary>
        /// Get the final directory of a mod.
        /// </summary>
        /// <param name="gameGenerationDirectory">The game generation directory.</param>
        /// <param name="mod">The mod infos.</param>
        /// <returns>The directory.</returns>
        public string GetFinalDirectory(string gameGenerationDirectory, IGeneratorMod mod)
        {
            if (mod == null)
                return string.Empty;
            // A missing trailing separator is added, so "gen" and "gen/" both give "gen/html/" for
            // mod id "html".
            if (!gameGenerationDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                gameGenerationDirectory += Path.DirectorySeparatorChar;
            return gameGenerationDirectory + mod.Id + Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// Get the main file path of a mod.
        /// </summary>
        /// <param name="gameGenerationDirectory">The game generation directory.</param>
        /// <param name="mod">The mod infos.</param>
        /// <returns>The file path.</returns>
        public string GetMainFilePath(string gameGenerationDirectory, IGeneratorMod mod)
        {
            if (mod == null)
                return string.Empty;
            // The main file sits directly in the mod's final folder, such as
            // "gen/html/index.html".
            return GetFinalDirectory(gameGenerationDirectory, mod) + mod.MainFileName;
        }
    }
}
