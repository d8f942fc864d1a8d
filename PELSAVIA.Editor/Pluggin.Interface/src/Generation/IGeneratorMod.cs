namespace PELSAVIA.Editor.Pluggin.Interface.Generation
{
    /// <summary>
    /// A generator mod: turns a game into another format (generation) and may read one back
    /// (import). Mods are found in the editor's Pluggins/Generation folder, in assemblies named
    /// PELSAVIA.Editor.Pluggin.Generation.*.dll, and need a public parameterless constructor.
    /// </summary>
    public interface IGeneratorMod
    {
        /// <summary>Name shown to the user.</summary>
        string Name { get; }
        /// <summary>Identifier, also the name of the mod's output folder.</summary>
        string Id { get; }
        /// <summary>Path of the main generated file, relative to the mod's output folder.</summary>
        string MainFileName { get; }
        /// <summary>True if the mod uses the printed (book) texts.</summary>
        bool NeedsPrintedTexts { get; }
        /// <summary>True if the game's sounds are exported to the output folder.</summary>
        bool NeedsSounds { get; }
        /// <summary>True if the game's images are exported to the output folder.</summary>
        bool NeedsImages { get; }
        /// <summary>True if each fact's images are merged into one scene image.</summary>
        bool NeedsMergedImages { get; }
        /// <summary>True if the plain text of a fact keeps what custom HTML needs.</summary>
        bool NeedsCustomHtml { get; }
        /// <summary>True if exported medias are removed from the output folder after generation.</summary>
        bool RemoveMediaAfterGeneration { get; }
        /// <summary>Extension, without dot, of the files the mod imports; empty if it imports nothing.</summary>
        string ImportFileExtension { get; }
        /// <summary>True if import goes through the editor's text scanner instead of <see cref="Import"/>.</summary>
        bool UseTextImport { get; }

        /// <summary>
        /// Import a file, filling the game through the import events.
        /// </summary>
        /// <param name="fileName">The file to import.</param>
        /// <returns>True if success.</returns>
        bool Import(string fileName);
        /// <summary>Called once before the facts are generated.</summary>
        bool GenerateStart(GenerationGameStruct gameStruct);
        /// <summary>Called once after all facts are generated.</summary>
        bool GenerateEnd(GenerationGameStruct gameStruct);
        /// <summary>Called before the actions of a fact are generated.</summary>
        bool GenerateFactStart(GenerationGameStruct gameStruct, GenerationFactStruct factStruct);
        /// <summary>Called after the actions of a fact are generated.</summary>
        bool GenerateFactEnd(GenerationGameStruct gameStruct, GenerationFactStruct factStruct);
        /// <summary>Called before the conditions of an action are generated.</summary>
        bool GenerateActionStart(GenerationGameStruct gameStruct, GenerationActionStruct actionStruct);
        /// <summary>Called after the conditions of an action are generated.</summary>
        bool GenerateActionEnd(GenerationGameStruct gameStruct, GenerationActionStruct actionStruct);
        /// <summary>Called when a condition starts.</summary>
        bool GenerateConditionStart(GenerationGameStruct gameStruct, GenerationConditionStruct conditionStruct);
        /// <summary>Called when a condition ends.</summary>
        bool GenerateConditionEnd(GenerationGameStruct gameStruct, GenerationConditionStruct conditionStruct);

        /// <summary>Asks the editor for the mod's custom files matching a filter.</summary>
        event ListCustomFilesHandler OnListCustomFiles;
        /// <summary>Reports progress.</summary>
        event HandlerImportProgress OnProgress;
        /// <summary>Imports a media of a fact.</summary>
        event HandlerFactMedia OnImportFactMedia;
        /// <summary>Imports a fact by label.</summary>
        event HandlerFactLabel OnImportFactByLabel;
        /// <summary>Imports a fact by full label.</summary>
        event HandlerFactLabel OnImportFactByFullLabel;
        /// <summary>Imports a fact by label with its graph position.</summary>
        event HandlerFactNamePosXPosY OnImportFactByNamePosXPosY;
        /// <summary>Imports a fact by number.</summary>
        event HandlerFactNum OnImportFactByNum;
        /// <summary>Imports an action between facts given by label.</summary>
        event HandlerRelationLabel OnImportRelationByLabel;
        /// <summary>Imports an action between facts given by number.</summary>
        event HandlerRelationNum OnImportRelationByNum;
        /// <summary>Imports an action from a fact number to a fact label.</summary>
        event HandlerRelationNumLabel OnImportRelationByNumLabel;
        /// <summary>Imports an action from a fact label to a fact number.</summary>
        event HandlerRelationNameNum OnImportRelationByNameNum;
        /// <summary>Defines the start fact by label.</summary>
        event HandlerFactDesignationLabel OnDefineStartFactByLabel;
        /// <summary>Defines the start fact by number.</summary>
        event HandlerFactDesignationNum OnDefineStartFactByNum;
        /// <summary>Asks the editor for the text of one of the mod's custom files.</summary>
        event HandlerGetFileText OnGetCustomFileText;
    }
}
