using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Gnerx.AppFramework;
using PELSAVIA.Editor.Generation;
using PELSAVIA.Editor.Pluggin.Interface.Generation;
using PELSAVIA.Editor.Resources;

namespace PELSAVIA.Editor.Generation
{
	/// <summary>
	/// Generator module that imports and exports the model through the engine.
	/// </summary>
	public class GeneratorModXML : IGeneratorMod
	{
		private Engine m_engine;
		/// <summary>
		/// This is a compile-time constant, so assemblies that reference it keep the old value
		/// until they are rebuilt.
		/// </summary>
		public const string Identifier = "XML";

		#region Construction
		/// <summary>
		/// Creates a new XML importer.
		/// </summary>
		/// <param name="engine">Engine to be modified by the importer.</param>
		public GeneratorModXML(Engine engine)
		{
			// The engine is stored without any check, so a wrong or null engine only fails on the
			// first Import or GenerateEnd call.
			m_engine=engine;
		}
		#endregion // Construction

		#region Properties
		/// <summary>
		/// Get the name of the importer.
		/// </summary>
		public string Name
		{
			get
			{
				return Translations.GeneratorXMLName;
			}
		}
		/// <summary>
		/// Get the identifier of the importer.
		/// </summary>
		public string Id
		{
			get
			{
				return Identifier;
			}
		}
		/// <summary>
		/// Get the name of the main model file.
		/// </summary>
		public string MainFileName
		{
			get
			{
				// This is a relative path with escaped Windows backslash separators, and it names
				// the same text model that ImportFileExtension describes.
				return "pelsavia\\data\\model.txt";
			}
		}
		/// <summary>
		/// The generator doesn't need printed texts.
		/// </summary>
		public bool NeedsPrintedTexts
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// The generator doesn't need sounds.
		/// </summary>
		public bool NeedsSounds
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// The generator doesn't need merged images.
		/// </summary>
		public bool NeedsMergedImages
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// The generator needs custom HTML code.
		/// </summary>
		public bool NeedsCustomHtml
		{
			get
			{
				// Custom HTML is the only resource this generator asks for, because every other
				// Needs flag returns false.
				return true;
			}
		}
		/// <summary>
		/// The generator doesn't need to remove media after generation.
		/// </summary>
		public bool RemoveMediaAfterGeneration
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Get the extension of the import text file.
		/// </summary>
		public string ImportFileExtension
		{
			get
			{
				// The extension has no leading dot and matches the ".txt" of MainFileName.
				return "txt";
			}
		}
		/// <summary>
		/// Import the given file.
		/// </summary>
		/// <param name="fileName">File name.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool Import(string fileName)
		{
			// A null engine throws NullReferenceException. Import returns the engine's result
			// unchanged.
			return m_engine.Import(fileName);
		}
		#endregion // Properties

		#region GenerateEnd
		/// <summary>
		/// Called when generation has ended.
		/// </summary>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateEnd(GenerationGameStruct gameStruct)
		{
			// The output folder comes from the game struct at the end of generation, and the
			// engine's result becomes the result of this step.
			return m_engine.Export(gameStruct.FinalDirectory);
		}
		/// <summary>
		/// The generator doesn't need images.
		/// </summary>
		public bool NeedsImages
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// No setup is needed before generation, because all of the work happens in Import and
		/// GenerateEnd.
		/// </summary>
		public bool GenerateStart(GenerationGameStruct gameStruct)
		{
			return true;
		}
		#endregion // GenerateEnd

		#region generateFactStart
		/// <summary>
		/// Called before a fact is generated.
		/// </summary>
		/// <param name="factStruct">Fact struct.</param>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateFactStart(GenerationGameStruct gameStruct,GenerationFactStruct factStruct)
		{
			// This step has no per-fact work, so it always reports success and generation passes
			// through it unchanged.
			return true;
		}
		#endregion // GenerateFactStart

		#region GenerateActionStart
		/// <summary>
		/// Called before an action is generated.
		/// </summary>
		/// <param name="actionStruct">Action struct.</param>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateActionStart(GenerationGameStruct gameStruct,GenerationActionStruct actionStruct)
		{
			// This step has no per-action work, so it always reports success.
			return true;
		}
		#endregion // GenerateActionStart

		#region GenerateFactEnd
		/// <summary>
		/// Called after a fact is generated.
		/// </summary>
		/// <param name="factStruct">Fact struct.</param>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateFactEnd(GenerationGameStruct gameStruct,GenerationFactStruct factStruct)
		{
			// This step has no per-fact work, so it always reports success.
			return true;
		}
		#endregion // GenerateFactEnd

		#region GenerateActionEnd
		/// <summary>
		/// Called after an action is generated.
		/// </summary>
		/// <param name="actionStruct">Action struct.</param>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateActionEnd(GenerationGameStruct gameStruct,GenerationActionStruct actionStruct)
		{
			// This step has no per-action work, so it always reports success.
			return true;
		}
		#endregion // GenerateActionEnd

		#region GenerateConditionStart
		/// <summary>
		/// Called before a condition is generated.
		/// </summary>
		/// <param name="conditionStruct">Condition struct.</param>
		/// <param name="gameStruct">Game struct.</param>
		/// <returns>True if success, otherwise False.</returns>
		public bool GenerateConditionStart(GenerationGameStruct gameStruct,GenerationConditionStruct conditionStruct)
		{
			// This step has no per-condition work, so it always reports success.
			return true;
		}
		#endregion // GenerateConditionStart

		#region GenerateConditionEnd
		/// <summary>
		/// Called after a condition is generated.
		/// </summary>
		/// <param name="l_gameStruct">Game struct.</param>
		/// <param name="l_conditionStruct">Condition struct.</param>
		public bool GenerateConditionEnd(GenerationGameStruct l_gameStruct,GenerationConditionStruct l_conditionStruct)
		{
			// This step has no per-condition work, so it always reports success.
			return true;
		}
		#endregion // GenerateConditionEnd

		#region properties
		/// <summary>
		/// Uses text import from text file before the import from model. 
		/// </summary>
		public bool UseTextImport
		{
			get
			{
				return false;
			}
		}
		#endregion // properties

		#region events
		/// <summary>
		/// Occurs on list of custom files.
		/// </summary>
		public event ListCustomFilesHandler OnListCustomFiles;
		/// <summary>
		/// Occurs when progressing.
		/// </summary>
		public event HandlerImportProgress OnProgress;
		/// <summary>
		/// Occurs on import of a fact media.
		/// </summary>
		public event HandlerFactMedia OnImportFactMedia;
		/// <summary>
		/// Occurs on import of a fact by label.
		/// </summary>
		public event HandlerFactLabel OnImportFactByLabel;
		/// <summary>
		/// Occurs on import of a fact by full label.
		/// </summary>
		public event HandlerFactLabel OnImportFactByFullLabel;
		/// <summary>
		/// Occurs on import of a fact by name position x and position y.
		/// </summary>
		public event HandlerFactNamePosXPosY OnImportFactByNamePosXPosY;
		/// <summary>
		/// Occurs on import of a fact by number.
		/// </summary>
		public event HandlerFactNum OnImportFactByNum;
		/// <summary>
		/// Occurs on import of a relation by label.
		/// </summary>
		public event HandlerRelationLabel OnImportRelationByLabel;
		/// <summary>
		/// Occurs on import of a relation by number.
		/// </summary>
		public event HandlerRelationNum OnImportRelationByNum;
		/// <summary>
		/// Occurs on import of a relation by number and label.
		/// </summary>
		public event HandlerRelationNumLabel OnImportRelationByNumLabel;
		/// <summary>
		/// Occurs on import of a relation by name and number.
		/// </summary>
		public event HandlerRelationNameNum OnImportRelationByNameNum;
		/// <summary>
		/// Occurs on definition of a fact start by its label.
		/// </summary>
		public event HandlerFactDesignationLabel OnDefineStartFactByLabel;
		/// <summary>
		/// Occurs on definition of a fact start by its number.
		/// </summary>
		public event HandlerFactDesignationNum OnDefineStartFactByNum;
		/// <summary>
		/// Occurs when getting a text based on its name and its space.
		/// </summary>
		public event HandlerGetFileText OnGetCustomFileText;
		#endregion // events
	}
}
