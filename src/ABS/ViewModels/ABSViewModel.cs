/*
 * Backs a page that shows a web address built from a stored base URL plus a two-letter language
 * code, with label text read from AppResources. The constructor reads the saved language from
 * Helpers.Settings. The changeLang command flips that language between Arabic and English, and in
 * the same step switches the culture, the current page's flow direction, the labels and the URL.
 * Each property setter raises PropertyChanged so bound views refresh. The logoutC command asks a
 * platform service to delete cookies.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using ABS.Helpers;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Plugin.Multilingual;
using ABS.Resources;

namespace ABS.ViewModels
{
   public class ABSViewModel : INotifyPropertyChanged
    {
        private string _Name;
        private string _English;
        private string _Lang;
        private string _URL;
        private ObservableCollection<ABSComp> _List;
        private string _MyDataProperty;
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public string English
        {
            get { return _English; }
            set
            {
                _English = value;
                OnPropertyChanged("English");
            }
        }
        public string Lang
        {
            get { return _Lang; }
            set
            {
                _Lang = value;
                OnPropertyChanged("Lang");
            }
        }
        
        public string URL
        {
            get { return _URL; }
            set
            {
                _URL = value;
                OnPropertyChanged("URL");
            }
        }
        public ObservableCollection<ABSComp> List
        {
            get { return _List; }
            set
            {
                _List = value;
                OnPropertyChanged("List");
            }
        }
        /// <summary>
        /// Keeps the base address without the language suffix, so changeLang can rebuild URL by
        /// appending the new code.
        /// </summary>
        public string _url { get; set; }

        /// <summary>
        /// Each read builds a new Command. The toggle looks at Helpers.Settings.Lang: a stored "ar"
        /// gives "en" and LeftToRight, and any other value, such as "en", gives "ar" and
        /// RightToLeft.
        /// </summary>
        public Command changeLang
        {
            get
            {
                return new Command<string>((lang) =>
                {
                    bool toArabic = false;
                    if(Helpers.Settings.Lang != "ar")
                    {
                        toArabic = true;
                    }
                    Lang = Helpers.Settings.Lang == "ar" ? "en" : "ar";                   
                    // The culture is switched before the AppResources reads below, so those reads
                    // come after the change.
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(Lang);                  
                    var direction = toArabic ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
                    Helpers.Settings.Lang = Lang;
                    ((NavigationPage)Application.Current.MainPage).CurrentPage.FlowDirection = direction;
                    Name = AppResources.PleaseWait;
                    English = AppResources.English;
                    MyDataProperty = AppResources.Logout;
                    // With base "page?l=" and Lang "ar", URL becomes "page?l=ar".
                    URL = _url + Lang;                  
                
                });
            }
        }
        public Command logoutC
        {
            get
            {
                return new Command((() => 
                {
                    // Get returns null when no platform implementation of IDeleteCache is
                    // registered, and in that case the command does nothing.
                    var deleteCache = DependencyService.Get<Interfaces.IDeleteCache>();
                    if (deleteCache != null)
                    {
                        deleteCache.DeleteCookie();
                    }
                }));
            }
        }
        public string MyDataProperty
        {
            get { return _MyDataProperty; }
            set
            {
                _MyDataProperty = value;
                OnPropertyChanged("MyDataProperty");
            }
        }
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// Completes at once; CancelCommand awaits it.
        /// </summary>
        async Task Cancel()
        {
            await Task.CompletedTask;
        }

        public ABSViewModel(bool loggedIn, string url)
        {
            Name = AppResources.PleaseWait;
            English = AppResources.English;
            MyDataProperty = AppResources.Logout;
            CancelCommand = new Command(async () =>
            {
                await Cancel();
            });
           
            Lang = Helpers.Settings.Lang;
            _url = url;
            // URL is set from the same base and saved code that changeLang later rebuilds from.
            URL = url + Lang;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null check skips raising when no view has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
