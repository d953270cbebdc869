using System.Collections.Generic;
using UnityEngine;

namespace WelbeVel.UI.Container
{
	/// <summary>
	/// Shows one item of a list at a time: Next and Previous move _index round the list, and
	/// ChangeIndex, which subclasses override to show the item, runs after each move and at Start.
	/// </summary>
	public abstract class GenericContainerBase<T> : MonoBehaviour
	{
		protected List<T> _items = new List<T>();
		protected int _index;

		public void Add(T item)
		{
			_items.Add(item);
		}

		public void Next()
		{
			if (_items.Count == 0)
				return;

			_index = (_index + 1) % _items.Count;
			ChangeIndex();
		}

		public void Previous()
		{
			if (_items.Count == 0)
				return;

			_index = (_index + _items.Count - 1) % _items.Count;
			ChangeIndex();
		}

		protected virtual void Start()
		{
			ChangeIndex();
		}

		protected virtual void ChangeIndex()
		{
		}
	}
}
