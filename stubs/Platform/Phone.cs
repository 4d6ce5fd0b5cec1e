// Stand-in for the phone and its platform project (Android or iOS), which are not here: it gives
// Xamarin.Forms its platform services, shows alerts as printed lines and starts App. Nothing is
// drawn; every page it is handed counts as shown.
using System;
using System.Reflection;
using System.Threading.Tasks;
using ABS.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ABS.Platform
{
    public static class Phone
    {
        static readonly object alerts = new object ( );

        /// <summary>
        /// Loads App as the platform would ("Android" or "iOS") and starts it.
        /// </summary>
        public static App Start ( string runtimePlatform )
        {
            Device.PlatformServices = new PlatformServices ( runtimePlatform );
            DependencyService.Register<ISystemResourcesProvider, SystemResources> ( );
            DependencyService.Register<IFileHelper, FileHelper> ( );
            DependencyService.Register<IAndroidExternalStorageWriter, AndroidExternalStorageWriter> ( );
            DependencyService.Register<IDeleteCache, DeleteCache> ( );
            MessagingCenter.Unsubscribe<Page, AlertArguments> ( alerts, Page.AlertSignalName );
            MessagingCenter.Subscribe<Page, AlertArguments> ( alerts, Page.AlertSignalName, ( page, alert ) =>
            {
                Console.WriteLine ( "Alert: " + alert.Title + ": " + alert.Message );
                // Every alert is answered at once with false, as if cancel were pressed, and none
                // waits for a user.
                alert.SetResult ( false );
            } );

            var app = new App ( );
            Application.Current = app;
            app.DescendantAdded += ( s, e ) =>
            {
                if ( e.Element is Page page )
                    page.IsPlatformEnabled = true;
            };
            app.SendStart ( );
            return app;
        }

        class PlatformServices : IPlatformServices
        {
            public PlatformServices ( string runtimePlatform )
            {
                RuntimePlatform = runtimePlatform;
            }

            public string RuntimePlatform { get; }

            public bool IsInvokeRequired => false;

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            /// <summary>
            /// Runs the action inline on the calling thread; Xamarin.Forms on a device queues it to
            /// the UI thread instead.
            /// </summary>
            public void BeginInvokeOnMainThread ( Action action ) => action ( );

            public Assembly[] GetAssemblies ( ) => AppDomain.CurrentDomain.GetAssemblies ( );

            public double GetNamedSize ( NamedSize size, Type targetElementType, bool useOldSizes ) => 14;

            public Color GetNamedColor ( string name ) => Color.Default;

            public SizeRequest GetNativeSize ( VisualElement view, double widthConstraint, double heightConstraint ) => new SizeRequest ( Size.Zero );

            public void StartTimer ( TimeSpan interval, Func<bool> callback )
            {
                // The callback runs on a thread-pool thread, not on the UI thread as on a device.
                Task.Run ( async ( ) =>
                {
                    do
                        await Task.Delay ( interval );
                    while ( callback ( ) );
                } );
            }

            public void QuitApplication ( )
            {
            }

            public Ticker CreateTicker ( ) => throw new NotSupportedException ( );

            public string GetHash ( string input ) => throw new NotSupportedException ( );

            public string GetMD5Hash ( string input ) => throw new NotSupportedException ( );

            public Task<System.IO.Stream> GetStreamAsync ( Uri uri, System.Threading.CancellationToken cancellationToken ) => throw new NotSupportedException ( );

            public IIsolatedStorageFile GetUserStoreForApplication ( ) => throw new NotSupportedException ( );

            public void OpenUriAction ( Uri uri ) => throw new NotSupportedException ( );
        }

        class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources ( ) => new ResourceDictionary ( );
        }
    }
}
