/*
 * Tests for the instructions screen and the language popup. Each test starts App through
 * Started.App with a stored language and taps controls through the helpers below. It then checks
 * Settings.Lang, page titles, flow direction and the report URL chosen by the picker. Because the
 * page is found again after each tap with app.Current(), the tests can tell a rebuilt page from
 * one changed in place.
 */
using System.Linq;
using ABS.Helpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace ABS.Tests
{
    public class InstructionTests
    {
        /// <summary>
        /// FindByName looks up an x:Name in the page's name scope, and Tap raises Clicked as a real
        /// press would.
        /// </summary>
        static void Tap ( Page popup, string name ) => popup.FindByName<Button> ( name ).Tap ( );

        static void TapToolbar ( Page page ) => page.ToolbarItems.Single ( ).Tap ( );

        static Picker Picker ( Page page ) => page.FindByName<Picker> ( "picker" );

        [Fact]
        public void PopupTapOfOtherLanguageReloadsInIt ( )
        {
            var app = Started.App ( "en" );
            // Started.App empties the static popup stack before starting, so the last popup is the
            // language popup pushed by OnStart.
            Tap ( PopupNavigation.Instance.PopupStack.Last ( ), "ArBtn" );

            Assert.Empty ( PopupNavigation.Instance.PopupStack );
            Assert.Equal ( "ar", Settings.Lang );
            Assert.Equal ( "ابـس إختباري", app.Current ( ).Title );
            Assert.Equal ( FlowDirection.RightToLeft, app.Current ( ).FlowDirection );

            // A second fresh start with Arabic stored, so the reverse switch is checked from a
            // clean state and not from the page left by the first tap.
            app = Started.App ( "ar" );
            Tap ( PopupNavigation.Instance.PopupStack.Last ( ), "EnBtn" );

            Assert.Equal ( "en", Settings.Lang );
            Assert.Equal ( "ABS Test", app.Current ( ).Title );
            Assert.Equal ( FlowDirection.LeftToRight, app.Current ( ).FlowDirection );
        }

        [Fact]
        public void PopupTapOfStoredLanguageOnlyCloses ( )
        {
            var app = Started.App ( "ar" );
            var page = app.Current ( );
            Tap ( PopupNavigation.Instance.PopupStack.Last ( ), "ArBtn" );

            Assert.Empty ( PopupNavigation.Instance.PopupStack );
            // The page object is unchanged, so tapping the stored language did not rebuild the
            // screen; ReloadApp would have put a new InstructionPage under a new NavigationPage.
            Assert.Same ( page, app.Current ( ) );
            Assert.Equal ( "ar", Settings.Lang );
        }

        [Fact]
        public void InstructionsShowEveryTextInCurrentLanguage ( )
        {
            var page = Started.App ( "en" ).Current ( );

            Assert.Equal ( "ABS Test", page.Title );
            Assert.Equal ( "عربي", page.ToolbarItems.Single ( ).Text );
            Assert.Equal ( new[] { "How to use ABS", "Report language", "thanks first", "thanks four", "thanks second", "thanks third" },
                page.Labels ( ).OrderBy ( l => l ) );
            Assert.Equal ( new[] { "Arabic", "English", "English/Arabic" }, Picker ( page ).Items );
            Assert.Equal ( "English/Arabic", Picker ( page ).Title );
            Assert.Equal ( "Continue", page.Continue ( ).Text );
        }

        [Fact]
        public void InstructionsToolbarSwitchesLanguageBothWays ( )
        {
            var page = Started.App ( "en" ).Current ( );

            // The same page object is checked after each tap, so title, labels, picker items and
            // direction must change in place.
            TapToolbar ( page );
            Assert.Equal ( "ar", Settings.Lang );
            Assert.Equal ( "ابـس إختباري", page.Title );
            Assert.Equal ( "English", page.ToolbarItems.Single ( ).Text );
            Assert.Contains ( "شكرا رابعا", page.Labels ( ) );
            Assert.Equal ( new[] { "عربي", "انجليزي", "انجليزي/عربي" }, Picker ( page ).Items );
            Assert.Equal ( FlowDirection.RightToLeft, page.FlowDirection );

            TapToolbar ( page );
            Assert.Equal ( "en", Settings.Lang );
            Assert.Equal ( "ABS Test", page.Title );
            Assert.Equal ( "English/Arabic", Picker ( page ).Title );
            Assert.Equal ( FlowDirection.LeftToRight, page.FlowDirection );
        }

        /// <summary>
        /// The picker index alone picks reportLanguage (1 english, 0 arabic, -1 nothing picked
        /// gives arabicenglish), and the stored language only sets the trailing lang. For example,
        /// ("ar", 0) expects reportLanguage=arabic ... &amp;lang=ar.
        /// </summary>
        [Theory]
        [InlineData ( "en", 1, "english" )]
        [InlineData ( "ar", 1, "english" )]
        [InlineData ( "en", 0, "arabic" )]
        [InlineData ( "ar", 0, "arabic" )]
        [InlineData ( "en", -1, "arabicenglish" )]
        public void ContinueOpensReportInPickedLanguage ( string lang, int picked, string reportLanguage )
        {
            var app = Started.App ( lang );
            var page = app.Current ( );
            // -1 clears the selection, so the report page is opened with a null SelectedItem.
            Picker ( page ).SelectedIndex = picked;
            page.Continue ( ).Tap ( );

            var report = Assert.IsType<ABSPage> ( app.Current ( ) );
            Assert.Equal ( "https://reports.example:50100/ABS?reportLanguage=" + reportLanguage + "&examCode=ABS&productItemId=23&app=m&lang=" + lang, report.Web ( ).Url ( ) );
        }
    }
}
