using System;
using ABS.Helpers;
using ABS.ViewModels;
using Xamarin.Forms;

namespace ABS
{
    public partial class InstructionPage : ContentPage
    {
        public InstructionPage ( )
        {
            InitializeComponent ( );
            FlowDirection = Settings.Lang == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Switches the screen to the other language and flips its direction.
        /// </summary>
        void Handle_Clicked ( object sender, EventArgs e )
        {
            var lang = Settings.Lang == "ar" ? "en" : "ar";
            ( ( InstructionsViewModel ) BindingContext ).changeLang.Execute ( lang );
            FlowDirection = lang == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Opens the report page in the picked report language.
        /// </summary>
        void Handle_Clicked_1 ( object sender, EventArgs e )
        {
            Navigation.PushAsync ( new ABSPage ( ( string ) picker.SelectedItem ) );
        }
    }
}
