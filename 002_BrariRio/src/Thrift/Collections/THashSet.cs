/*
 * Exposes a HashSet through the generic collection interfaces so callers can treat it as an
 * ordinary ICollection; every member forwards to the single inner set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Thrift.Collections
{
	/// <summary>
	/// A simple wrapper for HashSet.
	/// </summary>
	[Serializable]
	public class THashSet<T> : IEnumerable<T>, ICollection<T>
	{
		private HashSet<T> set = new HashSet<T>();
		
		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator ()
		{
			return set.GetEnumerator();
		}

		public int Count
		{
			get
			{
				return set.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The bool from HashSet.Add is discarded, so adding a duplicate leaves the set unchanged
		/// and reports nothing.
		/// </summary>
		public void Add (T item)
		{
			set.Add(item);
		}

		public void Clear ()
		{
			set.Clear ();
		}

		public bool Contains (T item)
		{
			return set.Contains (item);
		}

		public void CopyTo (T[] array, int arrayIndex)
		{
			set.CopyTo (array, arrayIndex);
		}

		/// <summary>
		/// A foreach over a THashSet variable binds to this public non-generic enumerator, so items
		/// arrive as object unless the set is used through IEnumerable&lt;T&gt;.
		/// </summary>
		public IEnumerator GetEnumerator ()
		{
			return set.GetEnumerator ();
		}

		public bool Remove (T item)
		{
			return set.Remove (item);
		}
	}
}
