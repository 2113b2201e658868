// Stand-in for the phone's Silverlight types in System.Windows and System.Windows.Data that the
// sources built here use: Point (saved in settings.dat), Visibility, IValueConverter, and the
// Application and UIElement that App derives from and sets as its root visual.
using System;
using System.Globalization;

namespace System.Windows
{
    public struct Point
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement
    {
    }

    public class Application
    {
        public UIElement RootVisual { get; set; }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
