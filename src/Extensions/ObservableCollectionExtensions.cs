using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PhotoMash.Extensions
{
    /// <summary>
    /// Helpers for building and filling ObservableCollections.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Converts general IEnumerable<T> to ObservableCollection<T>, so it can be used when binding to list.
        /// </summary>
        /// <typeparam name="T">Type of list item</typeparam>
        /// <param name="collection">Collection for ToObservableCollection() extension method.</param>
        /// <returns>New ObservableCollection instance.</returns>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> collection)
        {
            // Items are added one by one, so a bound list sees one change notification per item.
            var result = new ObservableCollection<T>();
            result.AddRange(collection);

            return result;
        }

        /// <summary>
        /// Extension method for ObservableCollection<T> that offers AddRange() method.
        /// </summary>
        /// <typeparam name="T">Type of list item.</typeparam>
        /// <param name="collection">Collection to add, or this instance</param>
        /// <param name="collectionToAdd">Range to add to the collection.</param>
        /// <returns>Returns modified (extended) collection.</returns>
        public static ObservableCollection<T> AddRange<T>(this ObservableCollection<T> collection,
                                                           IEnumerable<T> collectionToAdd)
        {
            // Each Add goes through the collection's own InsertItem, so overrides such as the high
            // score ordering and trimming apply to every element. A null range throws.
            foreach (var element in collectionToAdd)
                collection.Add(element);

            return collection;
        }
    }
}
