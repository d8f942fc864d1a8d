/*
 * Holds the tool settings edited in the options dialog. Each property's attributes name resource
 * keys in the Table resources for its display name, description and category. The Language setting
 * converts through LanguageConverter, and Languages is fixed by the constructor.
 */
using System.ComponentModel;
using System.Globalization;
using Gnerx.Tools.Globalization;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The program settings shown in the options dialog; the programs derive their own options from it.
    /// Its texts are in the Core's resources, so both programs show them translated.
    /// </summary>
    public class ToolOptions
    {
        /// <summary>
        /// This base name is shared by every attribute below and must match the Core's resources,
        /// or no text is found.
        /// </summary>
        private const string Table = "PELSAVIA.Core.Properties.Resources";

        public ToolOptions(CultureInfo[] languages)
        {
            // Null becomes an empty array, so Languages is never null.
            Languages = languages ?? new CultureInfo[0];
        }

        /// <summary>The languages offered for Language.</summary>
        internal CultureInfo[] Languages { get; }

        /// <summary>
        /// DisplayName and Description are resource keys, not the text shown.
        /// </summary>
        [GGlobalizedProperty(DisplayName = "OptionsShowSplashScreen", Description = "OptionsShowSplashScreenDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralTool", Table = Table)]
        public bool ShowSplashScreen { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsLogsEnabledLabel", Description = "OptionsLogsEnabledDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralTool", Table = Table)]
        public bool LogsEnabled { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsSpokenLabel", Description = "OptionsSpokenDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralTool", Table = Table)]
        public bool Spoken { get; set; }

        /// <summary>
        /// LanguageConverter turns the CultureInfo to and from what the dialog displays.
        /// </summary>
        [GGlobalizedProperty(DisplayName = "OptionsLanguageLabel", Description = "OptionsLanguageDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryGeneralTool", Table = Table)]
        [TypeConverter(typeof(LanguageConverter))]
        public CultureInfo Language { get; set; }

        /// <summary>
        /// The two confidentiality settings share their own category, apart from the general ones.
        /// </summary>
        [GGlobalizedProperty(DisplayName = "OptionsConfidentialityLabel", Description = "OptionsConfidentialityDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryConfidentiality", Table = Table)]
        public bool Confidentiality { get; set; }

        [GGlobalizedProperty(DisplayName = "OptionsConfidentialityAvailableLabel", Description = "OptionsConfidentialityAvailableDescription", Table = Table)]
        [GGlobalizedCategory("OptionsCategoryConfidentiality", Table = Table)]
        public bool ConfidentialityAvailable { get; set; }
    }
}
