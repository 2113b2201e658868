/*
 * Builds the fixed list of Easy, Medium and Hard levels and offers lookup by name. When an entry
 * is replaced by index, it writes that level's name into the app's settings.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.Phone.Controls;

namespace PhotoMash.Models
{
    public class DifficultyList :
        ObservableCollection<Difficulty>
    {
        public DifficultyList()
        {
            // Portrait counts are the landscape ones swapped, so Easy is 4 by 3, or 12 segments,
            // in landscape and 3 by 4 in portrait.
            var easy = new Difficulty { Name = "Easy" };

            easy.Segments[PageOrientation.Landscape].HorizontalSegments = 4;
            easy.Segments[PageOrientation.Landscape].VerticalSegments = 3;

            easy.Segments[PageOrientation.Portrait].HorizontalSegments = 3;
            easy.Segments[PageOrientation.Portrait].VerticalSegments = 4;

            Add(easy);


            var medium = new Difficulty { Name = "Medium" };


            medium.Segments[PageOrientation.Landscape].HorizontalSegments = 5;
            medium.Segments[PageOrientation.Landscape].VerticalSegments = 4;

            medium.Segments[PageOrientation.Portrait].HorizontalSegments = 4;
            medium.Segments[PageOrientation.Portrait].VerticalSegments = 5;

            Add(medium);

            var hard = new Difficulty { Name = "Hard" };


            hard.Segments[PageOrientation.Landscape].HorizontalSegments = 7;
            hard.Segments[PageOrientation.Landscape].VerticalSegments = 5;

            hard.Segments[PageOrientation.Portrait].HorizontalSegments = 5;
            hard.Segments[PageOrientation.Portrait].VerticalSegments = 7;

            Add(hard);

        }

        public Difficulty this[string name]
        {
            get
            {
                // Matches ignoring case, so "hard" finds Hard; an unknown name or null returns
                // null.
                return this.Where(d => string.Equals(name, d.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            }
        }

        protected override void SetItem(int index, Difficulty item)
        {
            // Runs only when an entry is replaced by index; Add goes through InsertItem, so
            // building the list in the constructor leaves the settings untouched.
            App.ViewModel.Settings.Difficulty = item.Name;
            base.SetItem(index, item);
        }
    }
}
