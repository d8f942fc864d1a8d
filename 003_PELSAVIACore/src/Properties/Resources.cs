using System.Globalization;
using System.Resources;

namespace PELSAVIA.Core.Properties
{
    /// <summary>
    /// The localized default texts of new games, facts and actions.
    /// </summary>
    public class Resources
    {
        private static ResourceManager s_resourceManager;

        public static ResourceManager ResourceManager => s_resourceManager ?? (s_resourceManager = new ResourceManager("PELSAVIA.Core.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>The culture looked up, the current UI culture when null.</summary>
        public static CultureInfo Culture { get; set; }

        public static string DefaultStartLabel => ResourceManager.GetString(nameof(DefaultStartLabel), Culture);
        public static string DefaultStartDescription => ResourceManager.GetString(nameof(DefaultStartDescription), Culture);
        public static string DefaultTextFactLabel => ResourceManager.GetString(nameof(DefaultTextFactLabel), Culture);
        public static string DefaultTextFactDescription => ResourceManager.GetString(nameof(DefaultTextFactDescription), Culture);
        public static string DefaultTextActionDescription => ResourceManager.GetString(nameof(DefaultTextActionDescription), Culture);
        public static string DefaultTextNoFactLabel => ResourceManager.GetString(nameof(DefaultTextNoFactLabel), Culture);
        public static string AskReadPassword => ResourceManager.GetString(nameof(AskReadPassword), Culture);
        public static string AskEditionPassword => ResourceManager.GetString(nameof(AskEditionPassword), Culture);
    }
}
