/*
 * Presents a fixed set of items as an endless sequence of uniformly random picks. The enumerable
 * copies the items into a list, and each enumerator draws from that list with its own Random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VirtualDeveloper.Filters {
    public class RandomEnumerable<T> : IEnumerable<T> {
        private readonly IList<T> list;

        public RandomEnumerable(params T[] items) {
            list = items.ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new RandomEnumerator<T>(this.list);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RandomEnumerator<T> : IEnumerator<T> {
        private readonly IList<T> list;
        private readonly int count;
        private readonly Random random = new Random();

        public RandomEnumerator(IList<T> list)
        {
            this.list = list;
            count = list.Count();
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            // The sequence never ends, so callers must decide on their own when to stop.
            return true;
        }

        public void Reset()
        {
        }

        public T Current
        {
            get
            {
                // A new index in 0..count-1 is drawn on every read, so reading Current twice may
                // give different items; with no items, Next(0, 0) returns 0 and the indexer
                // throws.
                return (list[random.Next(0, count)]);
            }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
