// Stand-ins for the device services each platform project registers: downloads through an
// HttpClient into a Download folder, file creation there, and the cookie store that client uses.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using ABS.Interfaces;

namespace ABS.Platform
{
    public class FileHelper : IFileHelper
    {
        /// <summary>
        /// Where files are created and saved.
        /// </summary>
        public static string DownloadFolder { get; set; } = Path.Combine ( Environment.GetFolderPath ( Environment.SpecialFolder.LocalApplicationData ), "ABS", "Download" );

        public static readonly CookieContainer Cookies = new CookieContainer ( );

        static readonly HttpClient client = new HttpClient ( new HttpClientHandler { CookieContainer = Cookies } );

        public event EventHandler<DownloadEventArgs> OnFileDownloaded;

        /// <summary>
        /// Fetches the url off the calling thread into DownloadFolder, then reports whether it was saved.
        /// </summary>
        public void DownloadFileAndSave ( string url, string fileName )
        {
            Task.Run ( async ( ) =>
            {
                var saved = true;
                try
                {
                    var bytes = await client.GetByteArrayAsync ( url );
                    Directory.CreateDirectory ( DownloadFolder );
                    File.WriteAllBytes ( Path.Combine ( DownloadFolder, fileName ), bytes );
                }
                catch ( Exception )
                {
                    saved = false;
                }
                OnFileDownloaded?.Invoke ( this, new DownloadEventArgs ( saved ) );
            } );
        }
    }

    public class AndroidExternalStorageWriter : IAndroidExternalStorageWriter
    {
        /// <summary>
        /// Creates an empty file named after the link's last segment and returns its path.
        /// </summary>
        public string CreateFile ( string url )
        {
            Directory.CreateDirectory ( FileHelper.DownloadFolder );
            var path = Path.Combine ( FileHelper.DownloadFolder, Path.GetFileName ( new Uri ( url ).LocalPath ) );
            File.Create ( path ).Dispose ( );
            return path;
        }
    }

    public class DeleteCache : IDeleteCache
    {
        public void DeleteCookie ( )
        {
            foreach ( Cookie cookie in FileHelper.Cookies.GetAllCookies ( ) )
                cookie.Expired = true;
        }
    }
}
