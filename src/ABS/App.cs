using System.Globalization;
using ABS.Helpers;
using Plugin.Multilingual;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace ABS
{
    /// <summary>
    /// The class a phone platform loads: the instructions screen in the stored language, with the
    /// language popup over it once started.
    /// </summary>
    public class App : Application
    {
        public App ( )
        {
            ReloadApp ( Settings.Lang );
        }

        protected override void OnStart ( )
        {
            MainPage.Navigation.PushPopupAsync ( new PopUpPage ( ) );
        }

        /// <summary>
        /// Stores the language, sets the culture and rebuilds the instructions screen in it.
        /// </summary>
        public void ReloadApp ( string lang )
        {
            Settings.Lang = lang;
            CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo ( lang );
            MainPage = new NavigationPage ( new InstructionPage ( ) );
        }
    }
}
