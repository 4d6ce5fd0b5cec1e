/*
 * Contract for a platform service that deletes stored cookies.
 */
namespace ABS.Interfaces
{
    public interface IDeleteCache
    {
        void DeleteCookie ( );
    }
}
