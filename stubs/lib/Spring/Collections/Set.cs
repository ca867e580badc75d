// Replacement for Spring.NET's Spring.Collections.Set (Spring.Core is not served here): only the members the code calls.
using System;
using System.Collections;

namespace Spring.Collections
{
	/// <summary>
	/// Base of the sets: the elements are the keys of a Hashtable.
	/// </summary>
	public abstract class Set : ISet
	{
		protected Hashtable map;

		protected Set(int capacity)
		{
			map = new Hashtable(capacity);
		}

		protected Set(ICollection initial) : this(initial.Count)
		{
			foreach (object o in initial)
			{
				Add(o);
			}
		}

		public virtual bool Add(object o)
		{
			if (map.ContainsKey(o))
			{
				return false;
			}
			map.Add(o, null);
			return true;
		}

		public virtual bool Contains(object o)
		{
			return o != null && map.ContainsKey(o);
		}

		public virtual bool ContainsAll(ICollection c)
		{
			foreach (object o in c)
			{
				if (!Contains(o))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>A new set with the elements both sets hold; neither set changes.</summary>
		public virtual ISet Intersect(ISet other)
		{
			ISet result = (ISet)Activator.CreateInstance(GetType());
			foreach (object o in map.Keys)
			{
				if (other != null && other.Contains(o))
				{
					result.Add(o);
				}
			}
			return result;
		}

		public virtual void Clear()
		{
			map.Clear();
		}

		public virtual int Count
		{
			get { return map.Count; }
		}

		public virtual void CopyTo(Array array, int index)
		{
			map.Keys.CopyTo(array, index);
		}

		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		public virtual object SyncRoot
		{
			get { return map.SyncRoot; }
		}

		public virtual IEnumerator GetEnumerator()
		{
			return map.Keys.GetEnumerator();
		}
	}
}
