/*
 * Static accessors over the plugin's persistent key-value store, each reading a key with a fixed
 * default and writing with AddOrUpdateValue. ABSPage reads Lang for layout direction and reads and
 * writes login as the WebView moves between report and login pages.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace ABS.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Fetched on every access rather than cached.
        /// </summary>
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        #region Setting Constants

        private const string SettingsKey = "settings_key";
        private static readonly string SettingsDefault = string.Empty;

        #endregion


        /// <summary>
        /// Stored under "settings_key"; reads give an empty string until set.
        /// </summary>
        public static string GeneralSettings
        {
            get
            {
                return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(SettingsKey, value);
            }
        }

        #region records

        /// <summary>
        /// Defaults to "en"; "ar" is the only value the page treats as right-to-left.
        /// </summary>
        public static string Lang
        {
            get
            {
                return AppSettings.GetValueOrDefault("lang", "en");
            }
            set
            {
                AppSettings.AddOrUpdateValue("lang", value);
            }
        }
        /// <summary>
        /// Persisted across launches, so a new ABSPage starts in the logged-in state when this is
        /// true.
        /// </summary>
        public static bool login
        {
            get
            {
                return AppSettings.GetValueOrDefault("login", false);
            }
            set
            {
                AppSettings.AddOrUpdateValue("login", value);
            }
        }

        /// <summary>
        /// Reads give an empty string until a value is stored.
        /// </summary>
        public static string loginEmail
        {
            get
            {
                return AppSettings.GetValueOrDefault("loginEmail", "");
            }
            set
            {
                AppSettings.AddOrUpdateValue("loginEmail", value);
            }
        }

        public static string loginPass
        {
            get
            {
                return AppSettings.GetValueOrDefault("loginPass", "");
            }
            set
            {
                AppSettings.AddOrUpdateValue("loginPass", value);
            }
        }
        #endregion
    }
}
