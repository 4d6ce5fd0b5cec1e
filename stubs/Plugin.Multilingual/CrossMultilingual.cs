// Stand-in for the Plugin.Multilingual package, which NuGet does not serve here: the app's UI
// culture, read and set through CrossMultilingual.Current.CurrentCultureInfo.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual ( );
    }

    public class Multilingual
    {
        /// <summary>
        /// Setting it changes the UI culture of this thread and of threads started later, so
        /// resource lookups follow it.
        /// </summary>
        public CultureInfo CurrentCultureInfo
        {
            get { return CultureInfo.CurrentUICulture; }
            set
            {
                CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
