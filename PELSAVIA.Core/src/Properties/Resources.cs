/*
 * Exposes the localized default texts for new games, facts and actions, plus the password prompts.
 * Each text is looked up by name in one embedded resource table, using the current UI culture.
 */
using System.Resources;

namespace PELSAVIA.Core.Properties
{
    /// <summary>
    /// The localized default texts of new games, facts and actions.
    /// </summary>
    public class Resources
    {
        private static ResourceManager s_resourceManager;

        /// <summary>
        /// Built on first use and then reused. The base name must match the embedded resource's
        /// name.
        /// </summary>
        public static ResourceManager ResourceManager => s_resourceManager ?? (s_resourceManager = new ResourceManager("PELSAVIA.Core.Properties.Resources", typeof(Resources).Assembly));

        /// <summary>
        /// nameof makes each key its property's name, so renaming a property changes the key looked
        /// up. A missing key yields null.
        /// </summary>
        public static string DefaultStartLabel => ResourceManager.GetString(nameof(DefaultStartLabel));
        public static string DefaultStartDescription => ResourceManager.GetString(nameof(DefaultStartDescription));
        public static string DefaultTextFactLabel => ResourceManager.GetString(nameof(DefaultTextFactLabel));
        public static string DefaultTextFactDescription => ResourceManager.GetString(nameof(DefaultTextFactDescription));
        public static string DefaultTextActionDescription => ResourceManager.GetString(nameof(DefaultTextActionDescription));
        public static string DefaultTextNoFactLabel => ResourceManager.GetString(nameof(DefaultTextNoFactLabel));
        public static string AskReadPassword => ResourceManager.GetString(nameof(AskReadPassword));
        public static string AskEditionPassword => ResourceManager.GetString(nameof(AskEditionPassword));
    }
}
