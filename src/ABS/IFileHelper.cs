/*
 * Contract for saving a URL's download under a file name, reporting completion through
 * OnFileDownloaded.
 */
using System;

namespace ABS
{
    public interface IFileHelper
    {
        void DownloadFileAndSave ( string url, string fileName );
        event EventHandler<DownloadEventArgs> OnFileDownloaded;
    }
}
