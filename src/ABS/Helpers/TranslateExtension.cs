/*
 * Turns a XAML resource key into a localized string. Before each lookup it aligns the stored
 * language setting with the multilingual plugin's culture, then reads the key from the embedded
 * AppResources set for that culture, falling back to the key itself.
 */
using ABS.Resources;
using Plugin.Multilingual;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ABS.Helpers
{
    [ContentProperty ( "Text" )]
    public class TranslateExtension : IMarkupExtension
    {
        const string ResourceId = "ABS.Resources.AppResources";
        string _text;
        public string Text { get { return _text; } set { _text = value; } }
        /// <summary>
        /// Lazy builds the ResourceManager on first lookup and shares it across every extension
        /// instance.
        /// </summary>
        static readonly System.Lazy<ResourceManager> resmgr = new System.Lazy<ResourceManager> ( ( ) => new ResourceManager ( ResourceId, typeof ( TranslateExtension ).GetTypeInfo ( ).Assembly ) );

        public object ProvideValue ( System.IServiceProvider serviceProvider )
        {
            if ( Text == null )
                return "";

            if ( !string.IsNullOrEmpty ( Helpers.Settings.Lang ) )
            {
                // Any stored language other than "en" selects Arabic; only the English branch also
                // sets the thread's UI culture.
                if ( Settings.Lang == "en" )
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo ( "en-US" );
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo ( "en-US" );

                }
                else
                {
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo ( "ar" );
                }

            }
            else
            {
                // With no stored language, the plugin's current culture is saved instead, e.g.
                // "ar" for an Arabic culture.
                Settings.Lang = CrossMultilingual.Current.CurrentCultureInfo.TwoLetterISOLanguageName;

            }
            var ci = CrossMultilingual.Current.CurrentCultureInfo;
            var translation = resmgr.Value.GetString ( Text, ci );
            // A key absent from the resources gives null, so the raw key is shown.
            if ( translation == null )
            {
                translation = Text;
            }
            return translation;
        }
    }
}
