// Stand-in for the phone's System.Windows.Media.Imaging.BitmapImage, which the renderer decodes.
// SetSource only reads the stream to its end, as the phone does when it takes the picture.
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
