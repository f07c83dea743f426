/*
 * A growable array-backed list whose public buffer holds valid items in its first size slots, with
 * spare capacity after them. Capacity starts at 32 and doubles when full. Clear keeps the array,
 * Release drops it, and ToArray trims the array to exactly size and returns that same array.
 * Removals shift later items down and reset the freed slot. Sort is an in-place bubble sort driven
 * by a caller comparison.
 */
using UnityEngine;

using System; using System.Collections; using System.Collections.Generic;

namespace Prinebex
{
    /// <summary>
    /// 官方的BetterList无法序列化
    /// </summary>
    public class BetterList<T>
    {
        /// <summary>
        /// May be null, and may be longer than size; slots from size onward are unused.
        /// </summary>
        public T[] buffer;
        public int size = 0;

        public delegate int CompareFunc(T left, T right);

        public IEnumerator<T> GetEnumerator()
        {
            if (buffer != null)
            {
                int i = 0;
                while (i < size)
                {
                    yield return buffer[i];
                    ++i;
                }
            }
        }

        /// <summary>
        /// Indexes buffer directly and does not check against size, so only size marks which
        /// entries are meaningful.
        /// </summary>
        public T this[int i]
        {
            get { return buffer[i]; }
            set { buffer[i] = value; }
        }

        void AllocateMore()
        {
            // Lengths go 32, 64, 128; a trimmed array of length 3 would double to 6, so Max raises
            // it to 32.
            T[] newList = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
            if (buffer != null && size > 0) buffer.CopyTo(newList, 0);
            buffer = newList;
        }

        //会改变数组的引用
        void Trim()
        {
            // An empty list gets a null buffer, so ToArray on an empty list returns null.
            if (size > 0)
            {
                if (size < buffer.Length)
                {
                    T[] newList = new T[size];
                    for (int i = 0; i < size; ++i) newList[i] = buffer[i];
                    buffer = newList;
                }
            }
            else buffer = null;
        }

        /// <summary>
        /// Old references stay in the array until overwritten.
        /// </summary>
        public void Clear() { size = 0; }

        public void Release() { size = 0; buffer = null; }

        public void Add(T item)
        {
            // Grows before writing so buffer[size] always exists.
            if (buffer == null || size == buffer.Length) AllocateMore();
            buffer[size++] = item;
        }

        public void Insert(int index, T item)
        {
            if (buffer == null || size == buffer.Length) AllocateMore();

            // An index outside 0..size-1 appends: Insert(10, x) on 3 items puts x at index 3.
            if (index > -1 && index < size)
            {
                // Shifts from the end so no item is overwritten; the capacity check above
                // guarantees slot size exists.
                for (int i = size; i > index; --i) buffer[i] = buffer[i - 1];
                buffer[index] = item;
                ++size;
            }
            else Add(item);
        }

        public bool Contains(T item)
        {
            if (buffer == null) return false;
            // Uses each element's own Equals, while Remove uses EqualityComparer<T>.Default.
            for (int i = 0; i < size; ++i) if (buffer[i].Equals(item)) return true;
            return false;
        }

        public int IndexOf(T item)
        {
            if (buffer == null) return -1;
            for (int i = 0; i < size; ++i) if (buffer[i].Equals(item)) return i;
            return -1;
        }

        public bool Remove(T item)
        {
            if (buffer != null)
            {
                EqualityComparer<T> comp = EqualityComparer<T>.Default;

                for (int i = 0; i < size; ++i)
                {
                    if (comp.Equals(buffer[i], item))
                    {
                        --size;
                        buffer[i] = default(T);
                        for (int b = i; b < size; ++b) buffer[b] = buffer[b + 1];
                        // Resets the last slot after the shift so it keeps no stale reference.
                        buffer[size] = default(T);
                        return true;
                    }
                }
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            if (buffer != null && index > -1 && index < size)
            {
                --size;
                buffer[index] = default(T);
                for (int b = index; b < size; ++b) buffer[b] = buffer[b + 1];
                buffer[size] = default(T);
            }
        }

        public T Pop()
        {
            if (buffer != null && size != 0)
            {
                T val = buffer[--size];
                buffer[size] = default(T);
                return val;
            }
            // An empty list returns default(T), which cannot be told apart from a stored default
            // value.
            return default(T);
        }

        /// <summary>
        /// The returned array becomes the list's buffer, so later writes to it change the list.
        /// </summary>
        public T[] ToArray() { Trim(); return buffer; }

        public void Sort(CompareFunc comparer)
        {
            // Passes repeat until one makes no swap. Before the first swap in a pass, start trails
            // one pair behind. For [1,2,4,3], pairs 0 and 1 are in order, so start becomes 0, and
            // pair 2 swaps. The next pass starts at 0, finds no swap, and the loop ends. When size
            // is 0 or 1, max is at most 0 and no pair is compared.
            int start = 0;
            int max = size - 1;
            bool changed = true;

            while (changed)
            {
                changed = false;

                for (int i = start; i < max; ++i)
                {
                    // Compare the two values
                    if (comparer(buffer[i], buffer[i + 1]) > 0)
                    {
                        T temp = buffer[i];
                        buffer[i] = buffer[i + 1];
                        buffer[i + 1] = temp;
                        changed = true;
                    }
                    else if (!changed)
                    {
                        start = (i == 0) ? 0 : i - 1;
                    }
                }
            }
        }
    }
}
