// Stand-in for the phone's System.Windows.Media.Imaging.BitmapImage. There is no renderer here to
// decode the picture, so SetSource only reads the stream to its end.
using System.IO;

namespace System.Windows.Media.Imaging
{
    public class BitmapSource
    {
        public void SetSource(Stream streamSource)
        {
            streamSource.CopyTo(Stream.Null);
        }
    }

    public class BitmapImage : BitmapSource
    {
    }
}
