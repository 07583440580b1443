/*
 * Enumerators that decide which items get processed. SkipperEnumerator and LineSkipper yield only
 * every n-th item of a sequence, while RoundRobinEnumerable and RoundRobinEnumerator repeat a
 * sequence endlessly by resetting it whenever it runs out. Each enumerator wraps an inner one and
 * forwards Current, Reset and Dispose to it.
 */
using System.Collections;
using System.Collections.Generic;

namespace VirtualDeveloper.Filters {
    internal class SkipperEnumerator<T> : IEnumerator<T> {
        private readonly IEnumerator<T> enumerator;
        private readonly int everyLineCount;

        public SkipperEnumerator(IEnumerable<T> enumerable, int everyLineCount) {
            enumerator = enumerable.GetEnumerator();
            this.everyLineCount = everyLineCount;
        }

        public void Dispose()
        {
            enumerator.Dispose();
        }

        public bool MoveNext()
        {
            bool result = false;
            // Advances the inner enumerator everyLineCount times and stops on the last item
            // reached, so a count of 2 over f1..f5 yields f2 and f4 and drops f5; an incomplete
            // final group ends the sequence, and a count of 0 or less yields nothing because
            // result stays false.
            for (var i = 0; i < everyLineCount; i++)
            {
                result = enumerator.MoveNext();
                if (!result) return false;
            }
            return result;
        }

        public void Reset()
        {
            enumerator.Reset();
        }

        public T Current
        {
            get
            {
                return enumerator.Current;
            }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    internal class LineSkipper<T> : IEnumerable<T>
    {
        private readonly IEnumerator<T> enumerator;

        public LineSkipper(IEnumerable<T> enumerable, int everyLineCount)
        {
            enumerator = new SkipperEnumerator<T>(enumerable, everyLineCount);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Hands out the single enumerator built in the constructor, so a LineSkipper supports
            // one pass only.
            return enumerator;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class RoundRobinEnumerable<T> : IEnumerable<T> {
        private readonly IEnumerable<T> list;

        public RoundRobinEnumerable(IEnumerable<T> list) {
            this.list = list;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new RoundRobinEnumerator<T>(this.list);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    internal class RoundRobinEnumerator<T> : IEnumerator<T> {
        private readonly IEnumerator<T> enumerator;

        public RoundRobinEnumerator(IEnumerable<T> enumerable) {
            enumerator = enumerable.GetEnumerator();
        }

        public void Dispose()
        {
            enumerator.Dispose();
        }

        public bool MoveNext()
        {
            // When the inner sequence ends it is reset and restarted, so {a, b} yields a, b, a, b
            // and so on; this relies on the inner enumerator supporting Reset, and an empty source
            // still returns false.
            if (enumerator.MoveNext()) return true;
            enumerator.Reset();
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
        }

        public T Current
        {
            get
            {
                return enumerator.Current;
            }
        }
        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
