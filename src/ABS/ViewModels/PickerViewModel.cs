/*
 * Supplies the fixed list of three language choices that a picker binds to, read from AppResources
 * at construction.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using ABS.Resources;

namespace ABS.ViewModels
{
    public class PickerViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<string> countryList;

        public ObservableCollection<string> CountryList
        {
            get
            {
                return countryList;
            }
            set
            {
                countryList = value;
                OnPropertyChanged("CountryList");
            }
        }
        public PickerViewModel()
        {
            // Assigns the field, not the property, so no PropertyChanged is raised; none is needed
            // because no view can have subscribed yet.
            countryList = new ObservableCollection<string>
            {
                AppResources.Arabic,
                AppResources.EnglishL,
                AppResources.EnglishArabic
            };
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Has no CallerMemberName default, so callers must pass the property name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
