/*
 * Subclasses Frame without adding members, so only its type differs from Frame.
 */
using Xamarin.Forms;

namespace ABS
{
    public class CustomFrame : Frame
    {
        public CustomFrame()
        {
        }
    }
}
