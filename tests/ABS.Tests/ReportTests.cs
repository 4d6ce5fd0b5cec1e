/*
 * Tests for the report page. Each test starts App, taps Continue and then drives the WebView by
 * raising its Navigating and Navigated events by hand, because nothing loads real pages. From
 * those URLs the tests check the sign-in flag, the Android toolbar or the iOS menu, language
 * reloads, cookie removal, the back button and downloads. Downloads are served once from a local
 * HttpListener. Report must run before any event is sent, because the events go to the WebView of
 * the page it returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ABS.Helpers;
using ABS.Platform;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace ABS.Tests
{
    public class ReportTests
    {
        const string Site = "https://reports.example:50100";

        /// <summary>
        /// Starts App and opens the report page from the instructions screen.
        /// </summary>
        static ABSPage Report ( out App app, string lang = "en", string platform = Device.Android, bool login = false )
        {
            // The stored sign-in flag is set before the start, so the page can show its signed-in
            // toolbar without any navigation.
            app = Started.App ( lang, platform, login );
            app.Current ( ).Continue ( ).Tap ( );
            return ( ABSPage ) app.Current ( );
        }

        /// <summary>
        /// The same URL is used as the event's source and as its URL, and no page load follows, so
        /// the handlers see only this event.
        /// </summary>
        static void Navigating ( ABSPage report, string url ) =>
            report.Web ( ).SendNavigating ( new WebNavigatingEventArgs ( WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url ) );

        static void Navigated ( ABSPage report, string url ) =>
            report.Web ( ).SendNavigated ( new WebNavigatedEventArgs ( WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success ) );

        static string[] Toolbar ( Page page ) => page.ToolbarItems.Select ( i => i.Text ).ToArray ( );

        [Fact]
        public void NavigationDetectsSignInAndShowsToolbar ( )
        {
            var report = Report ( out _ );
            var loading = report.FindByName<Label> ( "LoadingLabel" );

            // A /ABS/Home navigation counts as signed in: on Android it adds a language item and
            // Logout, and the loading label shows until navigation ends.
            Navigating ( report, Site + "/ABS/Home" );
            Assert.True ( Settings.login );
            Assert.Equal ( new[] { "عربي", "Logout" }, Toolbar ( report ) );
            Assert.True ( loading.IsVisible );

            Navigated ( report, Site + "/ABS/Home" );
            // The loading label is removed from the stack's children on Navigated, not only
            // hidden.
            Assert.DoesNotContain ( loading, report.FindByName<StackLayout> ( "stack" ).Children );

            Navigating ( report, Site + "/ABS/Account/Login" );
            Assert.False ( Settings.login );
            Assert.Empty ( report.ToolbarItems );

            // On iOS the toolbar instead holds a single "..." item once signed in, and nothing on
            // the sign-in page.
            report = Report ( out _, platform: Device.iOS );
            Navigating ( report, Site + "/ABS/Account/Login" );
            Assert.Empty ( report.ToolbarItems );
            Navigating ( report, Site + "/ABS/Home" );
            Assert.Equal ( new[] { "..." }, Toolbar ( report ) );
        }

        [Fact]
        public void AndroidLanguageItemSwitchesReportLanguage ( )
        {
            var report = Report ( out _, login: true );

            // The language item comes first, ahead of Logout.
            report.ToolbarItems.First ( ).Tap ( );

            Assert.Equal ( "ar", Settings.Lang );
            Assert.Equal ( new[] { "English", "تسجيل خروج" }, Toolbar ( report ) );
            Assert.Equal ( "من فضلك انتظر", report.FindByName<Label> ( "LoadingLabel" ).Text );
            Assert.Equal ( FlowDirection.RightToLeft, report.FlowDirection );
            // The web view source was rebuilt with the new language at its end.
            Assert.EndsWith ( "&lang=ar", report.Web ( ).Url ( ) );
        }

        [Fact]
        public void IosMenuLanguageButtonSwitchesReportLanguage ( )
        {
            var report = Report ( out _, "ar", Device.iOS );

            // The single "..." item opens the menu layout holding the language and sign-out
            // buttons.
            report.ToolbarItems.Single ( ).Tap ( );
            Assert.True ( report.FindByName<StackLayout> ( "stackmenu" ).IsVisible );
            report.FindByName<Button> ( "lang" ).Tap ( );

            Assert.Equal ( "en", Settings.Lang );
            Assert.Equal ( "عربي", report.FindByName<Button> ( "lang" ).Text );
            Assert.Equal ( FlowDirection.LeftToRight, report.FlowDirection );
            // The language button also closes the menu.
            Assert.False ( report.FindByName<StackLayout> ( "stackmenu" ).IsVisible );
            Assert.EndsWith ( "&lang=en", report.Web ( ).Url ( ) );
        }

        [Fact]
        public void ArabicSignInPageIsReloadedOnceInArabic ( )
        {
            var report = Report ( out _, "ar" );

            Navigated ( report, Site + "/ABS/Account/Login?ReturnUrl=x" );
            // An Arabic sign-in page is reloaded with &lang=ar appended to the URL it came with.
            Assert.Equal ( Site + "/ABS/Account/Login?ReturnUrl=x&lang=ar", report.Web ( ).Url ( ) );

            Navigated ( report, Site + "/ABS/Account/Login?ReturnUrl=y" );
            // A second sign-in navigation leaves the source as the first reload set it, so the
            // reload happens once and not on every sign-in page.
            Assert.Equal ( Site + "/ABS/Account/Login?ReturnUrl=x&lang=ar", report.Web ( ).Url ( ) );
        }

        /// <summary>
        /// The cookie goes into the CookieContainer that the download client shares and that
        /// DeleteCookie expires.
        /// </summary>
        static void AddCookie ( ) => FileHelper.Cookies.Add ( new Uri ( Site ), new Cookie ( "session", "1" ) );

        /// <summary>
        /// GetCookies leaves out expired cookies, so after DeleteCookie marks them expired the
        /// count drops to zero.
        /// </summary>
        static bool Cookies ( ) => FileHelper.Cookies.GetCookies ( new Uri ( Site ) ).Count > 0;

        [Fact]
        public void AndroidLogoutDeletesCookiesAndClosesReport ( )
        {
            var report = Report ( out var app, login: true );
            AddCookie ( );
            Assert.True ( Cookies ( ) );

            report.ToolbarItems.Single ( i => i.Text == "Logout" ).Tap ( );

            Assert.False ( Cookies ( ) );
            Assert.IsType<InstructionPage> ( app.Current ( ) );
        }

        [Fact]
        public void IosMenuSignsOutAndReloadsApp ( )
        {
            var report = Report ( out var app, "ar", Device.iOS );
            var menu = report.FindByName<StackLayout> ( "stackmenu" );
            var signout = report.FindByName<Button> ( "signout" );
            // The root page is kept so the test can show that signing out builds a new
            // InstructionPage and does not just pop back to the old one.
            var instructions = ( ( NavigationPage ) app.MainPage ).RootPage;

            report.ToolbarItems.Single ( ).Tap ( );
            // Sign-out stays hidden in the menu until a signed-in navigation.
            Assert.False ( signout.IsVisible );
            // Tapping the stack's tap recognizer, with the web view as sender, closes the open
            // menu.
            report.FindByName<StackLayout> ( "stack" ).GestureRecognizers.OfType<TapGestureRecognizer> ( ).Single ( ).SendTapped ( report.Web ( ) );
            Assert.False ( menu.IsVisible );

            Navigating ( report, Site + "/ABS/Home" );
            report.ToolbarItems.Single ( ).Tap ( );
            Assert.True ( signout.IsVisible );
            AddCookie ( );
            Assert.True ( Cookies ( ) );
            signout.Tap ( );

            Assert.False ( Cookies ( ) );
            // Signing out keeps the stored Arabic, so the rebuilt screen is right-to-left from its
            // constructor.
            Assert.Equal ( "ar", Settings.Lang );
            var reloaded = Assert.IsType<InstructionPage> ( app.Current ( ) );
            Assert.NotSame ( instructions, reloaded );
            Assert.Equal ( FlowDirection.RightToLeft, reloaded.FlowDirection );
        }

        static int FreePort ( )
        {
            // Port 0 lets the system pick a free port; stopping the listener frees it for
            // HttpListener, though another process could take it in between.
            var listener = new TcpListener ( IPAddress.Loopback, 0 );
            listener.Start ( );
            var port = ( ( IPEndPoint ) listener.LocalEndpoint ).Port;
            listener.Stop ( );
            return port;
        }

        /// <summary>
        /// Navigates the report page to a download from 127.0.0.1 and waits for the file to be
        /// reported as downloaded (saved or not); returns the alert shown by then, if any.
        /// </summary>
        static async Task<AlertArguments> Download ( string platform, bool serve, int delay )
        {
            // The port also names the file, so the Android and iOS runs in one test write
            // different files.
            var port = FreePort ( );
            var content = new byte[] { 1, 2, 3 };
            using var server = new HttpListener ( );
            // With serve false nothing listens on the port, so the download fails and is reported
            // as not saved.
            if ( serve )
            {
                server.Prefixes.Add ( "http://127.0.0.1:" + port + "/" );
                server.Start ( );
                // Only one request is answered, with three fixed bytes.
                _ = server.GetContextAsync ( ).ContinueWith ( t =>
                {
                    t.Result.Response.OutputStream.Write ( content );
                    t.Result.Response.Close ( );
                } );
            }
            var report = Report ( out _, platform: platform );
            var shown = new TaskCompletionSource<AlertArguments> ( );
            var subscriber = new object ( );
            // This handler is added alongside Phone's printing subscriber, and TrySetResult keeps
            // only the first alert.
            MessagingCenter.Subscribe<Page, AlertArguments> ( subscriber, Page.AlertSignalName, ( p, a ) => shown.TrySetResult ( a ) );
            var file = Path.Combine ( FileHelper.DownloadFolder, "report" + port + ".pdf" );

            Navigating ( report, "http://127.0.0.1:" + port + "/ABS/Download/report" + port + ".pdf" );
            // On Android an empty file already exists at the path when Navigating returns, before
            // the download fills it.
            if ( platform == Device.Android )
                Assert.Empty ( File.ReadAllBytes ( file ) );

            // Waits for the first alert for at most delay milliseconds; if none comes by then,
            // null is returned.
            await Task.WhenAny ( shown.Task, Task.Delay ( delay ) );
            MessagingCenter.Unsubscribe<Page, AlertArguments> ( subscriber, Page.AlertSignalName );
            if ( serve )
                Assert.Equal ( content, File.ReadAllBytes ( file ) );
            return shown.Task.IsCompleted ? shown.Task.Result : null;
        }

        [Fact]
        public async Task DownloadIsSavedAndReported ( )
        {
            var alert = await Download ( Device.Android, true, 20000 );
            // alert?.Message turns a missing alert into a failed comparison instead of a null
            // reference error.
            Assert.Equal ( "File Saved Successfully", alert?.Message );

            alert = await Download ( Device.iOS, true, 5000 );
            Assert.Equal ( "File Saved Successfully", alert?.Message );
        }

        [Fact]
        public async Task FailedDownloadIsNotReportedSaved ( )
        {
            // A failed fetch must show no success alert within two seconds.
            Assert.Null ( await Download ( Device.iOS, false, 2000 ) );
        }

        [Fact]
        public void BackButtonIsConsumedOnReport ( )
        {
            var report = Report ( out var app );

            // True means the page handled the back press, and the navigation stack keeps the
            // report on top.
            Assert.True ( report.SendBackButtonPressed ( ) );
            Assert.Same ( report, app.Current ( ) );
        }
    }
}
