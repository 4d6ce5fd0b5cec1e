// Stand-in for the Rg.Plugins.Popup package, which NuGet does not serve here: popup pages kept
// on a stack over the main page; nothing is drawn.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation ( );

        readonly List<PopupPage> popupStack = new List<PopupPage> ( );

        /// <summary>
        /// The popups shown, the top one last.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack => popupStack;

        public Task PushAsync ( PopupPage page, bool animate = true )
        {
            popupStack.Add ( page );
            return Task.CompletedTask;
        }

        public Task PopAsync ( bool animate = true )
        {
            if ( popupStack.Count > 0 )
                popupStack.RemoveAt ( popupStack.Count - 1 );
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync ( this INavigation navigation, PopupPage page, bool animate = true )
        {
            return PopupNavigation.Instance.PushAsync ( page, animate );
        }
    }
}
