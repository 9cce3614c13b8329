/*
 * Uses the same fallback as HeadConverter but returns the BitmapImage itself, for bindings whose
 * target takes an image source rather than a brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using SelroRex.Tool;

namespace SelroRex.Teacher_frm
{
    public class IconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value == null) || (value.ToString() == "") || (!csHttpHelper.RemoteFileExists(value.ToString())))
            {
                value = AppDomain.CurrentDomain.BaseDirectory + "Image\\TX.png";
            }
            return new BitmapImage(new System.Uri(value.ToString()));
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects a BitmapImage built from a Uri; any other value makes the cast yield null
            // and the call throw.
            return ((value as BitmapImage).UriSource.AbsoluteUri);
        }
    }
}
