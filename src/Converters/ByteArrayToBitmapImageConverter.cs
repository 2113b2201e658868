/*
 * Turns a byte array holding encoded image data into a BitmapImage for binding. Any input that
 * cannot be read yields null, including a value that is not an array.
 */
using System;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace PhotoMash.Converters
{
    public class ByteArrayToBitmapImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a byte array becomes null here, so the MemoryStream constructor
            // throws into the catch below and the result stays null.
            var data = value as byte[];
            BitmapImage result = null;

            try
            {
                using (var stream = new MemoryStream(data))
                {
                    stream.Seek(0, SeekOrigin.Begin);

                    var bitmap = new BitmapImage();

                    bitmap.SetSource(stream);

                    result = bitmap;
                }
            }
            catch
            {
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
