/*
 * Keeps high scores ordered newest first by a date selector and caps the list at ten entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PhotoMash.Models
{
    public class HighScoreCollection<T> : ObservableCollection<T> where T : HighScore
    {
        private Func<T, DateTime> dateSelector;

        public HighScoreCollection()
        {
            new HighScoreCollection<HighScore>(hs => hs.Date);
        }

        public HighScoreCollection(Func<T, DateTime> dateSelector)
        {
            this.dateSelector = dateSelector;
        }

        /// <summary>
        /// A new item goes before the first existing item with an earlier date, ignoring the
        /// requested index, so with existing days 5 and 1, adding day 3 lands at position 1. If no
        /// existing date is earlier, ties included, the requested index is used.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            var added = false;

            for (var i = 0; i < Count; i++)
            {
                if (dateSelector == null)
                {
                    // Falls back to each score's Date when no selector was given.
                    dateSelector = hs => hs.Date;
                }

                if (dateSelector(item) > dateSelector(Items[i]))
                {
                    base.InsertItem(i, item);
                    added = true;
                    break;
                }
            }

            if (!added)
            {
                base.InsertItem(index, item);
            }

            try
            {
                // After an eleventh item is added, every entry older than the ten newest by the
                // selector is removed.
                if (Count > 10)
                {
                    var oldItems = Items.OrderByDescending(dateSelector).Skip(10);

                    foreach (var oldItem in oldItems)
                    {
                        RemoveItem(IndexOf(oldItem));
                    }
                }      
            }
            catch
            {

            }
            
        }
    }
}
