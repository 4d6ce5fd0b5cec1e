/*
 * Holds the localized texts of an instructions screen, all read from AppResources: a heading, four
 * numbered steps, labels, a title and a three-item list of language choices. The constructor fills
 * every text once from the current culture. The changeLang command takes a language code and makes
 * it both the current culture and the saved setting. It then reads the same resources again and
 * replaces the list, so each property raises PropertyChanged and bound views show the new
 * language.
 */
using ABS.Resources;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Plugin.Multilingual;
using System.Globalization;
using ABS.Helpers;

namespace ABS.ViewModels
{
    public class InstructionsViewModel : INotifyPropertyChanged
    {
        private string _English;
        private string _How;
        private string _First;
        private string _Second;
        private string _Third;
        private string _Forth;
        private string _reportLangT;
        private string _ABSTest;
        private string _Title;
        /// <summary>
        /// Items shown in the language picker. changeLang swaps in a whole new collection rather
        /// than editing this one, so the setter's notification tells the view to reload.
        /// </summary>
        private ObservableCollection<string> _CountryList;
        public string English
        {
            get { return _English; }
            set
            {
                _English = value;
                OnPropertyChanged("English");
            }
        }
        public string How
        {
            get { return _How; }
            set
            {
                _How = value;
                OnPropertyChanged("How");
            }
        }
        public string First
        {
            get { return _First; }
            set
            {
                _First = value;
                OnPropertyChanged("First");
            }
        }
        public string Second
        {
            get { return _Second; }
            set
            {
                _Second = value;
                OnPropertyChanged("Second");
            }
        }
        public string Third
        {
            get { return _Third; }
            set
            {
                _Third = value;
                OnPropertyChanged("Third");
            }
        }
        public string Forth
        {
            get { return _Forth; }
            set
            {
                _Forth = value;
                OnPropertyChanged("Forth");
            }
        }
        public string reportLangT
        {
            get { return _reportLangT; }
            set
            {
                _reportLangT = value;
                OnPropertyChanged("reportLangT");
            }
        }
        public string ABSTest
        {
            get { return _ABSTest; }
            set
            {
                _ABSTest = value;
                OnPropertyChanged("ABSTest");
            }
        }
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }
        /// <summary>
        /// Each read builds a new Command. A code such as "ar" becomes the culture and
        /// Settings.Lang; a null code makes the CultureInfo constructor throw before anything is
        /// changed.
        /// </summary>
        public Command changeLang
        {
            get
            {
                return new Command<string>((lang) =>
                {
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(lang);
                    Settings.Lang = lang;
                    var i = new InstructionPage();
                    // These assignments repeat the constructor's so the texts are re-read after
                    // the culture change above.
                    English = AppResources.English;
                    First = AppResources.first;
                    Second = AppResources.second;
                    Third = AppResources.third;
                    Forth = AppResources.forth;
                    How = AppResources.How;
                    reportLangT = AppResources.reportLangT;
                    ABSTest = AppResources.ABSTest;
                    // The three entries are rebuilt in the same order as in the constructor, so a
                    // position picked before the switch names the same choice after it.
                    CountryList = new ObservableCollection<string>
                {
                    AppResources.Arabic,
                    AppResources.EnglishL,
                    AppResources.EnglishArabic
                };
                    // Title is set to the same resource as the list's third entry.
                    Title = AppResources.EnglishArabic;
                });
            }
        }
        public ObservableCollection<string> CountryList
        {
            get { return _CountryList; }
            set
            {
                _CountryList = value;
                OnPropertyChanged("CountryList");
            }
        }
        /// <summary>
        /// Makes the same text assignments as changeLang, done once against whatever culture is
        /// current at construction.
        /// </summary>
        public InstructionsViewModel()
        {
            English = AppResources.English;
            First = AppResources.first;
            Second = AppResources.second;
            Third = AppResources.third;
            Forth = AppResources.forth;
            How = AppResources.How;
            reportLangT = AppResources.reportLangT;
            ABSTest = AppResources.ABSTest;
            CountryList = new ObservableCollection<string>
            {
                AppResources.Arabic,
                AppResources.EnglishL,
                AppResources.EnglishArabic
            };
            Title = AppResources.EnglishArabic;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Setters pass their names explicitly; the null check skips raising when nothing has
        /// subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
