/*
 * Formats any bound value as a one-way label, so 7 becomes "Moves: 7" and null gives "Moves: ";
 * converting back throws.
 */
using System;
using System.Windows.Data;

namespace PhotoMash.Converters
{
    public class MovesDisplayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Format("Moves: {0}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
