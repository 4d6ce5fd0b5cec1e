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
        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        /// <summary>
        /// Storage key for the language. An unset value reads back as an empty string, which
        /// TranslateExtension treats as no language chosen yet.
        /// </summary>
        const string Language = "Lang";


        public static string Lang
        {
            get
            {
                return AppSettings.GetValueOrDefault ( Language, "" );
            }
            set
            {
               
                AppSettings.AddOrUpdateValue ( Language, value );
            }
        }


        /// <summary>
        /// Storage key for the login flag. It reads as false until first written.
        /// </summary>
        const string isLogged = "login";

        public static bool login
        {
            get
            {
               
                return AppSettings.GetValueOrDefault ( isLogged, false );
            }
            set
            {
                AppSettings.AddOrUpdateValue ( isLogged, value );
            }
        }
    }
}
