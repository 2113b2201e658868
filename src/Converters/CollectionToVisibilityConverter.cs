/*
 * Shows an element only when the bound collection has at least one item. The parameter Invert, in
 * any letter case, flips this, so the element shows only when the collection is empty or missing.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace PhotoMash.Converters
{
    public class CollectionToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not an ICollection become null here and count as empty.
            var collection = value as System.Collections.ICollection;

            // With parameter "invert" and a three-item collection, the result is Collapsed.
            if (parameter != null && parameter.ToString().Equals("Invert", StringComparison.CurrentCultureIgnoreCase))
                return collection != null && collection.Count > 0 ? Visibility.Collapsed : Visibility.Visible;

            return collection != null && collection.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
