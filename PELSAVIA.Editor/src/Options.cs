 /*
  * Holds the editor's command identifiers and its user options object, whose properties are shown
  * with localized names and categories. The GraphView option is edited through a nested type
  * converter that offers and parses only the views held in the static m_graphViewsList. The
  * constructor fills that list, so the converter offers the views passed to the most recently
  * built options object.
  */
 using System;
using System.Globalization;
using System.ComponentModel;

using Gnerx.Tools.Globalization;
using Gnerx.Tools.Collection.Graph;
using Gnerx.Tools.Presentation.Display;
using Gnerx.AppFramework;

using PELSAVIA.Core;

namespace PELSAVIA.Editor
{
	/// <summary>
	/// Integer command identifiers that run consecutively from 100 to 111; a new command needs a
	/// value not already listed here.
	/// </summary>
	public class PELSAVIAApplicationAction
	{
		public const int RemoveCurrent			= 100;
		public const int AddFact				= 101;
		public const int LocateCurrent			= 102;
		public const int ResetBeginning			= 103;
		public const int AddFactAction			= 104;
		public const int AddCondition			= 105;
		public const int Place					= 106;
		public const int Copy					= 107;
		public const int Paste					= 108;
		public const int ToggleVisited			= 109;
		public const int ToggleShallBeVisited	= 110;
		public const int DocGeneration			= 111;

	}

	public class ToolEditorOptions : ToolOptions
	{
		/// <summary>
		/// Replaces the shared static view list, so every G2DGraphViewConverter, for any instance,
		/// offers these views from now on.
		/// </summary>
		public ToolEditorOptions(G2DGraphView[] graphViews, CultureInfo[] languages) : base(languages)
		{
			m_graphViewsList = graphViews;			
		}

		#region Options properties
		/// <summary>
		/// The DisplayName, Description and category strings name entries in the given Table rather
		/// than the text that is shown, so a renamed key must be renamed in that table too.
		/// </summary>
		[GGlobalizedProperty(DisplayName = "OptionsLocalGenerationDirectoryLabel", Description = "OptionsLocalGenerationDirectoryDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryTextGeneration", Table = "PELSAVIA.Editor.Resources.Translations")]
		public string LocalGenerationDirectory
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFTPAddressLabel", Description = "OptionsFTPAddressDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryPublishing", Table = "PELSAVIA.Editor.Resources.Translations")]
		public string FTPAddress
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFTPLoginLabel", Description = "OptionsFTPLoginDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryPublishing", Table = "PELSAVIA.Editor.Resources.Translations")]
		public string FTPLogin
		{
			get;
			set;
		}

		/// <summary>
		/// PasswordPropertyText(true) makes a property grid mask the typed characters; the value
		/// itself is stored as plain text in the property.
		/// </summary>
		[System.ComponentModel.PasswordPropertyText(true)]
		[GGlobalizedProperty(DisplayName = "OptionsFTPPasswordLabel", Description = "OptionsFTPPasswordDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryPublishing", Table = "PELSAVIA.Editor.Resources.Translations")]
		public string FTPPassword
		{
			get;
			set;
		}

		[System.ComponentModel.PasswordPropertyText(true)]
		[GGlobalizedProperty(DisplayName = "OptionsPasswordConfidentialityLabel", Description = "OptionsPasswordConfidentialityDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryConfidentiality", Table = "PELSAVIA.Core.Properties.Resources")]
		public string PasswordConfidentiality
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsOnlineConsultationURLLabel", Description = "OptionsOnlineConsultationURLDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryConsultation", Table = "PELSAVIA.Editor.Resources.Translations")]
		public string OnlineConsultationURL
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsAdvancedEditionModeLabel", Description = "OptionsAdvancedEditionModeDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryGeneralTool", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool AdvancedEditionMode
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsGraphPlaceMoveModeLabel", Description = "OptionsGraphPlaceMoveModeDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryRendering", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool GraphPlaceMoveMode
		{
			get;
			set;
		}

		/// <summary>
		/// Any int is accepted here; no range is checked in this class.
		/// </summary>
		[GGlobalizedProperty(DisplayName = "OptionsGraphLabelTextLineBreakLabel", Description = "OptionsGraphLabelTextLineBreakDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryRendering", Table = "PELSAVIA.Editor.Resources.Translations")]
		public int GraphLabelTextLineBreak
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsGraphTooltipMaxWidthLabel", Description = "OptionsGraphTooltipMaxWidthDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryRendering", Table = "PELSAVIA.Editor.Resources.Translations")]
		public double GraphTooltipMaxWidth
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsGraphViewLabel", Description = "OptionsGraphViewDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryRendering", Table = "PELSAVIA.Editor.Resources.Translations")]
		[TypeConverter(typeof(G2DGraphViewConverter))]
		public G2DGraphView GraphView
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsGraphErgonomyDesktopModeLabel", Description = "OptionsGraphErgonomyDesktopModeDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryEdition", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool GraphErgonomyDesktopMode
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFactInheritanceDefaultTextLabel", Description = "OptionsFactInheritanceDefaultTextDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryEdition", Table = "PELSAVIA.Editor.Resources.Translations")]		
		public bool FactInheritanceDefaultText
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFactInheritanceDefaultMediaLabel", Description = "OptionsFactInheritanceDefaultMediaDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryEdition", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool FactInheritanceDefaultMedia
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFactInheritanceDefaultActionsLabel", Description = "OptionsFactInheritanceDefaultActionsDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryEdition", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool FactInheritanceDefaultActions
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsFactGenerationDefaultMediaBookLabel", Description = "OptionsFactGenerationDefaultMediaBookDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryTextGeneration", Table = "PELSAVIA.Editor.Resources.Translations")]
		public bool FactGenerationDefaultMediaBook
		{
			get;
			set;
		}

		[GGlobalizedProperty(DisplayName = "OptionsMergedImageGenerationFormatLabel", Description = "OptionsMergedImageGenerationFormatDescription", Table = "PELSAVIA.Editor.Resources.Translations")]
		[GGlobalizedCategory("OptionsCategoryTextGeneration", Table = "PELSAVIA.Editor.Resources.Translations")]
		public GImageFormat MergedImageGenerationFormat
		{
			get;
			set;
		}

		#endregion

        #region G2DGraphView serializer
		/// <summary>
		/// Static and initialized to an empty array, so the converter has a list to enumerate even
		/// before any options object is built.
		/// </summary>
		public static G2DGraphView[] m_graphViewsList = new G2DGraphView[0];

		/// <summary>
		/// Maps G2DGraphView values to their Name for display and maps a chosen name back to the
		/// matching view in m_graphViewsList.
		/// </summary>
		private class G2DGraphViewConverter : TypeConverter
		{
			public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
			{
				return true;
			}

			/// <summary>
			/// Returning true as exclusive limits the editor to the listed views, with no free-text
			/// entry.
			/// </summary>
			public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
			{
				return true;
			}

			public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
			{
				// Wraps the current static array, so views added by a later constructor call are
				// the ones offered next time.
				return new StandardValuesCollection(m_graphViewsList);
			}

			#region Convertor interface
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;
				// G2DGraphView is reported as a target type, but ConvertTo below only handles
				// strings itself and hands every other request to the base class.
				if (destinationType == typeof(G2DGraphView))
					return true;
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// A view is shown by its Name. For example, a view named "Tree" is displayed as
				// "Tree".
				if (value is G2DGraphView && destinationType == typeof(string))
					return (value as G2DGraphView).Name;
				return base.ConvertTo(context, culture, value, destinationType);
			}

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;
				return base.CanConvertFrom(context, sourceType);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				// Names are compared exactly and case-sensitively, and the first view with a
				// matching Name wins if names repeat. A string that matches nothing, or a
				// non-string value, falls through to the base TypeConverter, which raises
				// NotSupportedException.
				if (value is string)
				{
					foreach (G2DGraphView g in m_graphViewsList)
					{
						if (g.Name == (value as string))
							return g;
					}
				}
				return base.ConvertFrom(context, culture, value);
			}
			#endregion
		}
		#endregion

	}
}
