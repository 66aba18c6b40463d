/*
 * Exposes a sequence indexed by 64-bit positions whose items are read on demand by a callback that
 * fills an array.
 */
using System;

namespace MeflibDotnet
{
    public class LongList<T> 
    {
        private Action<long, long, T[]> itemGetter;

        public long Count { get; }
        public T[] this[long start, int count]
        {
            get
            {
                // Clamps ranges that run past the end. With Count 100, start 95 and count 10 yield
                // 5 items.
                if (start + count > Count)
                {
                    count = (int)(Count - start);
                }
                T[] arr = new T[count];
                // The getter receives the start and the exclusive end.
                itemGetter(start, start + count, arr);
                return arr;
            }
        }

        public LongList(Action<long, long, T[]> itemGetter, long count)
        {
            Count = count;
            this.itemGetter = itemGetter;
        }
    }
}
