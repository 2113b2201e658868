/*
 * A one-way binding converter that yields TrueValue only for a boxed true; false, null or a
 * non-bool such as the string "true" all yield FalseValue.
 */
using System;
using System.Windows.Data;

namespace PhotoMash.Converters
{
    /// <summary>
    /// Maps true to TrueValue, and anything else, null included, to FalseValue.
    /// </summary>
    public class BooleanToValueConverter<T> : IValueConverter
    {
        public T TrueValue { get; set; }

        public T FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test comes first, so the cast never sees null or another type.
            return value is bool && (bool)value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any binding that writes back through this converter throws, so it suits only one-way
            // bindings.
            throw new System.NotImplementedException();
        }
    }
}
