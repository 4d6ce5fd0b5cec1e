/*
 * Hosts a web-based report in a WebView and keeps the page's toolbar, menu and stored login flag
 * in step with the URLs the WebView visits. The constructor builds the start URL from the chosen
 * report language and wires the navigation handlers. webOnNavigating treats each URL as a signal:
 * report paths mark the user logged in, Login paths mark them out, and Download paths start a file
 * save through platform services. webOnEndNavigating hides the loading label and, once per page,
 * reloads the login page with the Arabic language parameter.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.IO;
using Rg.Plugins.Popup.Services;
using ABS.Interfaces;
using ABS.Resources;
using ABS.ViewModels;

namespace ABS
{
    public partial class ABSPage : ContentPage
    {
        /// <summary>
        /// Built in code and added to the XAML layout "stack", below the loading label.
        /// </summary>
        WebView webView;
        string url;
        ABSViewModel ABSViewModel;


        /// <summary>
        /// 0 until the Arabic login reload has been issued, then 1; stops that reload from
        /// repeating.
        /// </summary>
        int first;
        ToolbarItem InnerSignout, Signout;
        /// <summary>
        /// Kept so the next download can unsubscribe the previous handler.
        /// </summary>
        EventHandler<DownloadEventArgs> fileDownloaded;
        bool loggedIn;


        public ABSPage(string repLang)
        {

            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            // A repLang of "English" or "Arabic", or the other Arabic-script label, picks one
            // language; anything else, null included, keeps the combined value.
            var reportLanguage = "arabicenglish";
            if (repLang == "English" || repLang == "انجليزي")
                reportLanguage = "english";
            if (repLang == "Arabic" || repLang == "عربي")
                reportLanguage = "arabic";

            // The lang parameter is left empty here; webOnEndNavigating appends "&lang=ar" for
            // Arabic users.
            url = "https://reports.example:50100/ABS?reportLanguage=" + reportLanguage + "&examCode=ABS&productItemId=23&app=m&lang=";

            webView = new WebView
            {
                WidthRequest = Application.Current.MainPage.Width,
                HeightRequest = Application.Current.MainPage.Height,
                Source = url
            };

            // The Source set above is then bound to "URL", which resolves against the view model
            // assigned as BindingContext further down, built from the same url.
            webView.SetBinding(WebView.SourceProperty, new Binding("URL"));
            webView.Navigated += webOnEndNavigating;

            webView.Navigating += webOnNavigating;
            stack.Children.Add(webView);

            first = 0;

            // Android drops the menu item and may add a logout item; iOS drops langA. Both are
            // re-added by webOnNavigating once the user reaches the report.
            if (Device.RuntimePlatform == Device.Android)
            {
                ToolbarItems.Remove(menu);
                if (Helpers.Settings.login)
                {
                    AddLogoutBtn();
                }

            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                ToolbarItems.Remove(langA);
            }

            loggedIn = false;

            if (Helpers.Settings.login)
            {
                loggedIn = true;
            }

            ABSViewModel = new ABSViewModel(loggedIn, url);
            BindingContext = ABSViewModel;

            var tapped = new TapGestureRecognizer();
            // Tapping anywhere on the content closes the dropdown menu if it is open.
            tapped.Tapped += (s, e) =>
            {
                if (stackmenu.IsVisible)
                {
                    stackmenu.IsVisible = false;
                }
            };
            stack.GestureRecognizers.Add(tapped);


            // Only a stored language of "ar" gives right-to-left; every other value is
            // left-to-right.
            FlowDirection curFlow = Helpers.Settings.Lang == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            FlowDirection = curFlow;
        }

        /// <summary>
        /// Toggles the dropdown; signout is shown when logged in but this method never hides it
        /// again.
        /// </summary>
        void Handle_Clicked(object sender, System.EventArgs e)
        {
            if (stackmenu.IsVisible == false)
            {
                stackmenu.IsVisible = true;

                if (loggedIn == true)
                {
                    signout.IsVisible = true;
                }
            }
            else
            {
                stackmenu.IsVisible = false;
            }

        }

        /// <summary>
        /// Leaves this page and rebuilds the app with the current stored language.
        /// </summary>
        void Handle_Clicked_2(object sender, System.EventArgs e)
        {
            Navigation.PopAsync(true);
            ((App)Application.Current).ReloadApp(Helpers.Settings.Lang);

        }

        void Handle_Clicked_1(object sender, System.EventArgs e)
        {
            FlowDirection curFlow = ABS.Helpers.Settings.Lang == "ar" ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            FlowDirection = curFlow;
            if (stackmenu.IsVisible == true)
            {
                stackmenu.IsVisible = false;
            }
        }


        /// <summary>
        /// Returning true consumes the hardware back press, so this page stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            InstructionPage ip = new InstructionPage();
            return true;
        }


        /// <summary>
        /// The command clears cookies through the platform service when one is registered, then
        /// pops the page; the web session is not otherwise ended here.
        /// </summary>
        private void AddLogoutBtn()
        {
            Signout = new ToolbarItem
            {
                Priority = 1,
                Order = ToolbarItemOrder.Secondary,
                Text = AppResources.Logout,
                Command = new Command(() =>
                {
                    IDeleteCache deleteCache = DependencyService.Get<IDeleteCache>();
                    if (deleteCache != null)
                    {
                        deleteCache.DeleteCookie();
                    }

                    Navigation.PopAsync(true);
                })
            };


            var textBinding = new Binding
            {
                Path = "MyDataProperty"
            };

            // Text is bound to MyDataProperty on the page's binding context.
            Signout.SetBinding(MenuItem.TextProperty, textBinding);
            ToolbarItems.Add(Signout);
        }

        /// <summary>
        /// Waits ten seconds before saving, and names the file after the path the storage writer
        /// returned.
        /// </summary>
        async void SimulateStartup(IFileHelper fileHelper, string url, string filepath)
        {
            // Simulate a delay

            await System.Threading.Tasks.Task.Delay(10000);

            fileHelper.DownloadFileAndSave(url, Path.GetFileName(filepath));
        }

        private void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {


            if (LoadingLabel != null)
            {
                LoadingLabel.IsVisible = true;
            }

            // A report URL such as ".../ABS/Login?..." contains both parts, so it skips this
            // branch and takes the Login branch below.
            if (e.Url.Contains("/ABS") && !e.Url.Contains("Login"))//User is logged in
            {
                Helpers.Settings.login = true;
                loggedIn = true;

                if (Device.RuntimePlatform == Device.iOS)
                {
                    // Adds the menu only to an empty toolbar, so repeated navigations don't
                    // duplicate it.
                    if (ToolbarItems.Count <= 0)
                        ToolbarItems.Add(menu);
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    if (!ToolbarItems.Contains(langA))
                        ToolbarItems.Add(langA);
                    // Signout is null until AddLogoutBtn first runs.
                    if (Signout == null || !ToolbarItems.Contains(Signout))
                        AddLogoutBtn();
                }
            }
            if (e.Url.Contains("Login"))
            {
                Helpers.Settings.login = false;
                loggedIn = false;
                ToolbarItems.Remove(menu);
                if (Signout != null)
                    ToolbarItems.Remove(Signout);
                ToolbarItems.Remove(langA);
            }
            if (e.Url.Contains("Download"))
            {

                var uri = e.Url;

                var downloadUri = new Uri(e.Url);

                IFileHelper fileHelper = DependencyService.Get<IFileHelper>();


                var filepath = "";
                if (Device.RuntimePlatform == Device.Android)
                {

                    IAndroidExternalStorageWriter storageWriter = DependencyService.Get<IAndroidExternalStorageWriter>();

                    if (storageWriter != null)
                    {
                        filepath = storageWriter.CreateFile(uri);
                    }

                    // With no file created, the download is abandoned before any handler is
                    // attached.
                    if (string.IsNullOrEmpty(filepath))
                    {
                        return;
                    }

                    try
                    {
                        if (fileHelper != null)
                        {
                            // Runs the delayed save on a separate task so this navigation handler
                            // returns at once.
                            var task = new System.Threading.Tasks.Task(() => { SimulateStartup(fileHelper, uri, filepath); });
                            task.Start();


                        }
                    }
                    catch (System.Exception ex)
                    {
                        Application.Current.MainPage.DisplayAlert("Alert", ex.Message, "OK");

                    }

                }

                else
                {
                    if (fileHelper != null)
                    {
                        // The file name comes from the URL path: ".../Download/report.pdf?x=1"
                        // gives "report.pdf".
                        fileHelper.DownloadFileAndSave(uri, Path.GetFileName(downloadUri.LocalPath));
                    }

                }

                // The handler of the previous download is replaced, so each saved file shows one
                // alert.
                fileHelper.OnFileDownloaded -= fileDownloaded;
                fileDownloaded = (sender2, e2) =>
                {

                    if (e2.FileSaved == true)
                        DisplayAlert("Downloader", "File Saved Successfully", "Close");

                };
                fileHelper.OnFileDownloaded += fileDownloaded;

            }


        }

        /// <summary>
        /// After the first completed navigation the label is out of the layout, so later IsVisible
        /// changes in webOnNavigating don't show it.
        /// </summary>
        private void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            if (LoadingLabel != null)
            {
                LoadingLabel.IsVisible = false;
                stack.Children.Remove(LoadingLabel);

            }



            // Setting first to 1 stops a loop: the reloaded URL still contains "Login" and fires
            // this handler again. Example: a url ending "lang=" becomes "...lang=&lang=ar".
            if (e.Url.Contains("Login") && first == 0 && Helpers.Settings.Lang == "ar")
            {
                webView.Source = e.Url + "&lang=ar";
                first = 1;

            }



        }



    }
}
