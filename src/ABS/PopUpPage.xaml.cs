/*
 * Popup for choosing Arabic or English. Each button closes the popup, then reloads the app in the
 * chosen language only if it differs from the stored setting, so picking the current language just
 * dismisses it.
 */
using System;
using System.Runtime.CompilerServices;
using ABS.Helpers;
using ABS.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ABS
{
    public partial class PopUpPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        InstructionsViewModel instructionsView = new InstructionsViewModel ( );
        InstructionPage InstructionPage = new InstructionPage ( );
        public PopUpPage ()
        {
            InitializeComponent ( );
        }

        void Handle_ClickedAr ( object sender, System.EventArgs e )
        {
            // The close is not awaited, so the language check and reload start while the popup is
            // still animating out.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync ( true );
            if ( Settings.Lang != "ar" )
                ( ( App ) App.Current ).ReloadApp ( "ar" );
        }

        void Handle_ClickedEn ( object sender, System.EventArgs e )
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync ( true );
            if ( Settings.Lang != "en" )
                ( ( App )App.Current ).ReloadApp ( "en" );
        }
    }
}
