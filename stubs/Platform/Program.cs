// The start on the stand-in phone: loads App as Android (or iOS, given as the first argument) and
// prints what is shown: the popup, then the current page.
using System;
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ABS.Platform
{
    class Program
    {
        static void Main ( string[] args )
        {
            var app = Phone.Start ( args.Length > 0 ? args[0] : Device.Android );
            foreach ( var popup in PopupNavigation.Instance.PopupStack )
                Print ( "Popup", popup );
            Print ( "Page", ( ( NavigationPage ) app.MainPage ).CurrentPage );
        }

        static void Print ( string what, Page page )
        {
            Console.WriteLine ( what + ": " + page.GetType ( ).Name + " " + page.Title );
            foreach ( var item in page.ToolbarItems )
                Console.WriteLine ( "  Toolbar: " + item.Text );
            Print ( page, "  " );
        }

        static void Print ( Element element, string indent )
        {
            if ( element is Label label )
                Console.WriteLine ( indent + "Label: " + label.Text );
            else if ( element is Button button )
                Console.WriteLine ( indent + "Button: " + button.Text );
            else if ( element is Picker picker )
                Console.WriteLine ( indent + "Picker: " + picker.Title + " [" + string.Join ( ", ", picker.Items ) + "]" );
            foreach ( var child in ( ( IElementController ) element ).LogicalChildren )
                Print ( child, indent );
        }
    }
}
