/*
 * Describes a named difficulty level that keeps separate grid sizes for landscape and portrait
 * pages.
 */
using Microsoft.Phone.Controls;
using System;
using System.Collections.Generic;

namespace PhotoMash.Models
{
    public class Difficulty
    {
        private string _Name;

        public Difficulty()
        {
            // Only the Landscape and Portrait keys are created, and their segment counts stay zero
            // until set; any other orientation value is absent from the dictionary.
            Segments = new Dictionary<PageOrientation, SegmentCount>();
            Segments.Add(PageOrientation.Landscape, new SegmentCount());
            Segments.Add(PageOrientation.Portrait, new SegmentCount());
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Name must not be null or empty.", "value");
                }

                _Name = value;
            }
        }

        public Dictionary<PageOrientation, SegmentCount> Segments { get; private set; }
    }
}
