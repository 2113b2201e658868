/*
 * Holds the horizontal and vertical segment counts of a grid and their product; each setter
 * rejects zero or negative values with ArgumentOutOfRangeException.
 */
using System;

namespace PhotoMash.Models
{
    public class SegmentCount
    {
        private int _HorizontalSegments;

        private int _VerticalSegments;

        public int HorizontalSegments
        {
            get
            {
                return _HorizontalSegments;
            }

            set
            {
                ValidateSegments("HorizontalSegments", value);
                _HorizontalSegments = value;
            }
        }

        public int VerticalSegments
        {
            get
            {
                return _VerticalSegments;
            }

            set
            {
                ValidateSegments("VerticalSegments", value);
                _VerticalSegments = value;
            }
        }

        public int TotalSegments
        {
            // Both counts start at zero, so a fresh instance reports 0 until both are set; 4 by 3
            // gives 12.
            get { return HorizontalSegments * VerticalSegments; }
        }

        private static void ValidateSegments(string propertyName, int value)
        {
            // The message names the property, for example "VerticalSegments must be greater than
            // zero."
            if (value <= 0)
            {
                throw new ArgumentOutOfRangeException("value", string.Format("{0} must be greater than zero.", propertyName));
            }
        }
    }
}
