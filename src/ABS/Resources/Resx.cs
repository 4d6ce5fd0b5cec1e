using System.Text;
using System.Resources;
using System.Globalization;

namespace ABS.Resources
{
    class Resx
    {
        private static ResourceManager resMan;
        private static CultureInfo defaultCulture;

        public static CultureInfo DefaultCulture
        {
            get { return defaultCulture; }
            set { if ((defaultCulture != value)) defaultCulture = value; }
        }

        /// <summary>
        /// Looks up a localized string similar to Warning.
        /// </summary>
        public static string Warning
        {
            // No culture is passed to these lookups, so they follow the current UI culture rather
            // than DefaultCulture.
            get { return ResourceManager.GetString("Warning"); }
        }

        /// <summary>
        /// Looks up a localized string similar to Email/Mobile.
        /// </summary>
        public static string EmailUsername
        {
            get { return ResourceManager.GetString("EmailUsername"); }
        }

        public static ResourceManager ResourceManager
        {
            // The manager is created on first use. The base name must match the embedded resource
            // name, or lookups throw MissingManifestResourceException.
            get { if (ReferenceEquals(resMan, null)) resMan = new ResourceManager("ABS.Resources.Resx", typeof(Resx).Assembly); return resMan; }
        }
    }
}
