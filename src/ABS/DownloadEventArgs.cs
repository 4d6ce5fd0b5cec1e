/*
 * Event data carrying one flag that tells handlers whether a download's file was saved.
 */
using System;

namespace ABS
{
    public class DownloadEventArgs : EventArgs
    {
        public bool FileSaved;

        public DownloadEventArgs(bool fileSaved)
        {
            FileSaved = fileSaved;
        }
    }
}
