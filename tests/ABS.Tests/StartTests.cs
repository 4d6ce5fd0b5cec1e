/*
 * Checks that a start with Arabic stored shows exactly one popup, the language PopUpPage, over an
 * InstructionPage already in Arabic and right to left.
 */
using System.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace ABS.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsLanguagePopupOverInstructionsInStoredLanguage ( )
        {
            var app = Started.App ( "ar" );

            Assert.IsType<PopUpPage> ( PopupNavigation.Instance.PopupStack.Single ( ) );
            var page = Assert.IsType<InstructionPage> ( app.Current ( ) );
            Assert.Equal ( "ابـس إختباري", page.Title );
            Assert.Contains ( "البس", page.Labels ( ) );
            Assert.Equal ( FlowDirection.RightToLeft, page.FlowDirection );
        }
    }
}
