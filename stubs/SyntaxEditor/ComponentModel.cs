// Stand-in for ActiproSoftware SyntaxEditor 4 (commercial, in no registry): plain, only what 001 calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace ActiproSoftware.ComponentModel
{
	// The keyed lists behind languages, lexical states, highlighting styles and span indicator layers.
	public class KeyedObjectCollection<T> : IEnumerable<T> where T : class
	{
		readonly List<T> items = new List<T>();
		readonly Func<T, string> keyOf;

		internal KeyedObjectCollection(Func<T, string> keyOf)
		{
			this.keyOf = keyOf;
		}

		public T this[string key]
		{
			get
			{
				foreach (T item in items.ToArray())
				{
					if (keyOf(item) == key)
						return item;
				}
				return null;
			}
		}

		public bool Contains(string key)
		{
			return this[key] != null;
		}

		public virtual void Add(T item)
		{
			items.Add(item);
		}

		public void Insert(int index, T item)
		{
			items.Insert(index, item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return ((IEnumerable<T>)items.ToArray()).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
