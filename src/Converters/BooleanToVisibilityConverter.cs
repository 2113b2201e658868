/*
 * Specializes the generic boolean converter for Visibility, adding no members of its own.
 */
using System.Windows;

namespace PhotoMash.Converters
{
    public class BooleanToVisibilityConverter : BooleanToValueConverter<Visibility>
    { }
}
