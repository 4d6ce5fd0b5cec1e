/*
 * Exposes two bindable strings, Lang and English, each raising PropertyChanged when set; the class
 * has no access modifier, so it is internal to the assembly.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace ABS.ViewModels
{
    class MainModel : INotifyPropertyChanged
    {
        private string _lang;
        private string _English;
        public string Lang
        {
            get { return _lang; }
            set
            {
                _lang = value;
                OnPropertyChanged("Lang");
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

        private ICommand _updateCommand { get; }
        public ICommand updateCommand
        {
            get
            {
                return new Command(() =>
                {

                });
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Sets nothing, so Lang and English stay null until a caller or binding assigns them.
        /// </summary>
        public MainModel()
        {

        }
    }
}
