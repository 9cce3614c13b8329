/*
 * Turns a bound image address into an ImageBrush, using the local Image\TX.png instead when the
 * address is null, empty or fails csHttpHelper.RemoteFileExists; ConvertBack recovers the address
 * from the brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.Tool;

namespace SelroRex.Teacher_frm
{
    public class HeadConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((value == null) || (value.ToString() == "") || (!csHttpHelper.RemoteFileExists(value.ToString())))
            {
                value = AppDomain.CurrentDomain.BaseDirectory + "Image\\TX.png";
            }
            // The address must be absolute, like the file path built above; a relative string
            // makes the Uri constructor throw.
            return new ImageBrush(new BitmapImage(new System.Uri(value.ToString())));
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (((value as ImageBrush).ImageSource as BitmapImage).UriSource.AbsoluteUri);
        }
    }
}
