/*
 * Extends Picker with a font size and a placeholder color, each stored in a BindableProperty so
 * bindings and styles can set them, with the CLR properties only forwarding to SetValue and
 * GetValue.
 */
using Xamarin.Forms;

namespace ABS
{
    public class CustomPicker : Picker
    {
        /// <summary>
        /// Unset pickers report a font size of 26.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(int), typeof(CustomPicker), 26);

        /// <summary>
        /// The color is kept as a string, defaulting to "#ffffff".
        /// </summary>
        public static BindableProperty PlaceholderColorProperty =
            BindableProperty.Create("PlaceholderColor", typeof(string), typeof(CustomPicker), "#ffffff");

        public int FontSize
        {
            set => SetValue(FontSizeProperty, value);
            get => (int)GetValue(FontSizeProperty);
        }

        public string PlaceholderColor
        {
            set => SetValue(PlaceholderColorProperty, value);
            get => (string)GetValue(PlaceholderColorProperty);
        }
    }
}
