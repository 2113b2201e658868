using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PhotoMash.Models
{
    /// <summary>
    /// Keeps items newest first by the selector date, limited to ten entries.
    /// </summary>
    public class HighScoreCollection<T> : ObservableCollection<T> where T : HighScore
    {
        private Func<T, DateTime> func;

        public HighScoreCollection()
        {
            new HighScoreCollection<HighScore>(hs => hs.Date);
        }

        public HighScoreCollection(Func<T, DateTime> func)
        {
            this.func = func;
        }

        protected override void InsertItem(int index, T item)
        {
            var added = false;

            // The item goes in before the first entry it is later than. Otherwise it goes at the
            // requested index.
            for (var i = 0; i < Count; i++)
            {
                // When the date selector is null, it falls back to HighScore.Date.
                if (func == null)
                {
                    func = hs => hs.Date;
                }

                if (func(item) > func(Items[i]))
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
                    var items = Items.OrderByDescending(func).Skip(10);

                    foreach (var item1 in items)
                    {
                        RemoveItem(IndexOf(item1));
                    }
                }      
            }
            catch
            {

            }
            
        }
    }
}
