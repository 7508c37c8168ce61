// Min-heap (the smallest item is at the front): the open list of the grid A* and the order of ResService's background downloads.
using System;
using System.Collections.Generic;

namespace Navigation
{
    /// <summary>
    /// Keeps the rule that the item at index i compares no greater than its children at 2i+1 and
    /// 2i+2, so index 0 always holds a smallest item; equal items come out in no guaranteed order.
    /// </summary>
    public class BinaryHeap<T> where T : IComparable<T>
    {
        private readonly List<T> mItems = new List<T>();

        public int Count
        {
            get { return mItems.Count; }
        }

        public int Capacity
        {
            get { return mItems.Capacity; }
            // A value below the current count is ignored, because List rejects a capacity smaller
            // than its count.
            set
            {
                if (value >= mItems.Count)
                {
                    mItems.Capacity = value;
                }
            }
        }

        /// <summary>
        /// Sifts up: the item is appended, then swapped with its parent while strictly smaller.
        /// Adding 1 to [2,5,3] puts it at index 3; its parent is index 1 (5), so they swap, then
        /// index 0 (2), so they swap again, giving [1,2,3,5].
        /// </summary>
        public void Add(ref T item)
        {
            mItems.Add(item);
            int child = mItems.Count - 1;
            while (child > 0)
            {
                int parent = (child - 1) / 2;
                if (mItems[child].CompareTo(mItems[parent]) >= 0)
                {
                    break;
                }
                Swap(child, parent);
                child = parent;
            }
        }

        /// <summary>
        /// Only reads the front item; Remove must be called to take it out. On an empty heap it
        /// returns false and leaves item untouched.
        /// </summary>
        public bool Front(ref T item)
        {
            if (mItems.Count == 0)
            {
                return false;
            }
            item = mItems[0];
            return true;
        }

        /// <summary>
        /// Moves the last item to the root, then sifts it down toward the smaller child until no
        /// child is smaller. On an empty heap it does nothing.
        /// </summary>
        public void Remove()
        {
            int last = mItems.Count - 1;
            if (last < 0)
            {
                return;
            }
            mItems[0] = mItems[last];
            mItems.RemoveAt(last);
            int parent = 0;
            while (true)
            {
                int left = parent * 2 + 1;
                if (left >= mItems.Count)
                {
                    break;
                }
                int smallest = left;
                int right = left + 1;
                if (right < mItems.Count && mItems[right].CompareTo(mItems[left]) < 0)
                {
                    smallest = right;
                }
                if (mItems[parent].CompareTo(mItems[smallest]) <= 0)
                {
                    break;
                }
                Swap(parent, smallest);
                parent = smallest;
            }
        }

        private void Swap(int a, int b)
        {
            T tmp = mItems[a];
            mItems[a] = mItems[b];
            mItems[b] = tmp;
        }
    }
}
