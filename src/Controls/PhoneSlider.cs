/*
 * Extends the standard slider so that, whenever it is resized to a non-zero width and height, its
 * clip region grows 12 units past both ends along its orientation axis. Its margin is taken from
 * the application's PhoneHorizontalMargin or PhoneVerticalMargin resource when that resource holds
 * a Thickness.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace PhotoMash.Controls
{
    public class PhoneSlider : Slider
    {
        public PhoneSlider() : base()
        {
            SizeChanged += new SizeChangedEventHandler(PhoneSlider_SizeChanged);
        }

        private void PhoneSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.NewSize.Width > 0 && e.NewSize.Height > 0)
            {

                var clip = new Rect(0.0, 0.0, e.NewSize.Width, e.NewSize.Height);

                if (this.Orientation == Orientation.Horizontal)
                {
                    // Widens the clip by 12 on each side, so a slider 200 wide clips from -12 to
                    // 212, a width of 224.
                    clip.X -= 12.0;
                    clip.Width += 24.0;

                    var hMargin = Application.Current.Resources["PhoneHorizontalMargin"] as Thickness?;

                    if (hMargin != null)
                    {
                        this.Margin = (Thickness)hMargin;
                    }
                }
                else
                {
                    clip.Y -= 12.0;
                    clip.Height += 24.0;

                    var vMargin = Application.Current.Resources["PhoneVerticalMargin"] as Thickness?;

                    if (vMargin != null)
                    {
                        this.Margin = (Thickness)vMargin;
                    }
                }

                Clip = new RectangleGeometry { Rect = clip };
            }
        }
    }
}
