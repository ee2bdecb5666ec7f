/*
 * Provides an observable collection that rejects items the supplied equality comparer considers
 * duplicates, by mirroring its contents in a HashSet. Inserts go through InsertItem, which adds to
 * the set first and inserts only when the set accepted the item. Removal, clearing, bulk
 * replacement and setting an item each update the set alongside the base collection.
 */
using Pelvitix.PellaRel.Infrastructure.Utilities.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages
{
    public class ObservableUniqueCollection<T> : ObservableRangeCollection<T>
    {
        private readonly HashSet<T> _hashSet;

        public ObservableUniqueCollection(IEqualityComparer<T> equalityComparer)
        {
            _hashSet = new HashSet<T>(equalityComparer);
        }

        protected override void InsertItem(int index, T item)
        {
            // HashSet.Add returns false for a duplicate, so adding A, B, A leaves [A, B] without
            // error.
            if (_hashSet.Add(item))
            {
                base.InsertItem(index, item);
            }
        }

        /// <summary>
        /// Each item goes through InsertItem at the end, so duplicates within items or against
        /// existing contents are dropped.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                InsertItem(Count, item);
            }
        }
        public void ReplaceRange(IEnumerable<T> items)
        {
            if (items == null)
                return;

            _hashSet.Clear();
            // Materialised once so the set and the base collection receive the same items even
            // from a lazy sequence.
            var itemList = items.ToList();
            _hashSet.UnionWith(itemList);
            base.ReplaceRange(itemList);
        }

        public void UpdateItemAt(int index, T item)
        {
            SetItem(index, item);

        }
        protected override void ClearItems()
        {
            base.ClearItems();
            _hashSet.Clear();
        }

        protected override void RemoveItem(int index)
        {
            // Read before the base removal, while the index still refers to the item.
            var item = this[index];
            _hashSet.Remove(item);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            // An out-of-range index is ignored instead of throwing; the old value leaves the set
            // before the new one enters.
            if (index >= 0 && index < Items.Count)
            {
                var oldItem = this[index];
                _hashSet.Remove(oldItem);
                _hashSet.Add(item);
                base.SetItem(index, item);
            }
        }
    }
}
