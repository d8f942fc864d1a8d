using System.ComponentModel;
using System.Globalization;

namespace PELSAVIA.Core
{
    /// <summary>
    /// The program settings shown in the options dialog; the programs derive their own options from it.
    /// </summary>
    public class ToolOptions
    {
        public ToolOptions(CultureInfo[] languages)
        {
            Languages = languages ?? new CultureInfo[0];
        }

        /// <summary>The languages offered for Language.</summary>
        internal CultureInfo[] Languages { get; }

        [Category("Application")]
        public bool ShowSplashScreen { get; set; }

        [Category("Application")]
        public bool LogsEnabled { get; set; }

        /// <summary>Read the texts aloud.</summary>
        [Category("Application")]
        public bool Spoken { get; set; }

        [Category("Application")]
        [TypeConverter(typeof(LanguageConverter))]
        public CultureInfo Language { get; set; }

        [Category("Confidentiality")]
        public bool Confidentiality { get; set; }

        [Category("Confidentiality")]
        public bool ConfidentialityAvailable { get; set; }

        [Category("Confidentiality")]
        [PasswordPropertyText(true)]
        public string PasswordConfidentiality { get; set; }
    }
}
