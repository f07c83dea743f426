// Stand-in for Spine.ExposedList<T> (spine-csharp list whose backing array is public).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
	/// <summary>List with a public backing array; here Items is always exactly Count long.</summary>
	public class ExposedList<T> : IEnumerable<T>
	{
		public T[] Items = new T[0];
		public int Count;

		public void Add(T item)
		{
			Array.Resize(ref Items, Count + 1);
			Items[Count++] = item;
		}

		public void Clear()
		{
			Items = new T[0];
			Count = 0;
		}

		/// <summary>Grows (with default entries) or shrinks the list to the given count.</summary>
		internal void SetCount(int count)
		{
			Array.Resize(ref Items, count);
			Count = count;
		}

		public IEnumerator<T> GetEnumerator()
		{
			for (int i = 0; i < Count; i++) yield return Items[i];
		}

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
