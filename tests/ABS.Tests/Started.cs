using System;
using System.IO;
using System.Linq;
using ABS.Helpers;
using ABS.Platform;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms state (the current application, the platform services) is global.
[assembly: CollectionBehavior ( DisableTestParallelization = true )]

namespace ABS.Tests
{
    /// <summary>
    /// Starts App on the stand-in phone, as an earlier start left the stored settings.
    /// </summary>
    static class Started
    {
        public static readonly string Folder = Path.Combine ( Path.GetTempPath ( ), "ABS.Tests" );

        public static App App ( string lang, string platform = Device.Android, bool login = false )
        {
            // On Linux, .NET maps LocalApplicationData to XDG_DATA_HOME, so the settings file ends
            // up under the temp folder.
            Environment.SetEnvironmentVariable ( "XDG_DATA_HOME", Folder );
            FileHelper.DownloadFolder = Path.Combine ( Folder, "Download" );
            // This is set before Phone.Start because the App constructor reads Settings.Lang to
            // build the screen.
            Settings.Lang = lang;
            Settings.login = login;
            // The popup stack is static and outlives earlier starts, so it is emptied to leave
            // only this start's popup.
            while ( PopupNavigation.Instance.PopupStack.Count > 0 )
                PopupNavigation.Instance.PopAsync ( );
            return Phone.Start ( platform );
        }

        public static Page Current ( this App app ) => ( ( NavigationPage ) app.MainPage ).CurrentPage;

        public static void Tap ( this Button button ) => ( ( IButtonController ) button ).SendClicked ( );

        public static void Tap ( this ToolbarItem item ) => ( ( IMenuItemController ) item ).Activate ( );

        /// <summary>
        /// The page content's only Button; Single throws if there are none or several.
        /// </summary>
        public static Button Continue ( this Page page ) => ( ( StackLayout ) ( ( ContentPage ) page ).Content ).Children.OfType<Button> ( ).Single ( );

        public static WebView Web ( this Page report ) => report.FindByName<StackLayout> ( "stack" ).Children.OfType<WebView> ( ).Single ( );

        public static string Url ( this WebView web ) => ( ( UrlWebViewSource ) web.Source ).Url;

        public static string[] Labels ( this Page page ) =>
            page.Descendants ( ).OfType<Label> ( ).Select ( l => l.Text ).ToArray ( );

        /// <summary>
        /// Depth first: each child is followed by its own descendants before its next sibling.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Element> Descendants ( this Element element ) =>
            ( ( IElementController ) element ).LogicalChildren.SelectMany ( c => new[] { c }.Concat ( c.Descendants ( ) ) );
    }
}
