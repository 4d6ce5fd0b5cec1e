/*
 * Contract for a platform-specific writer that creates a file for a URL.
 */
namespace ABS
{
    public interface IAndroidExternalStorageWriter
    {
        string CreateFile ( string url );
    }
}
