using System.Collections.Generic;

/// <summary>
/// A stack over a list, so items can also be found and removed below the top.
/// </summary>
public class ListStack<T>
{
	List<T> _items = new List<T>();

	public int Count
	{
		get { return _items.Count; }
	}

	public void Push(T item)
	{
		_items.Add(item);
	}

	public T Pop()
	{
		T top = Peek();
		_items.RemoveAt(_items.Count - 1);
		return top;
	}

	/// <summary>
	/// The top item, or default (null) when empty.
	/// </summary>
	public T Peek()
	{
		return _items.Count > 0 ? _items[_items.Count - 1] : default(T);
	}

	public bool Contains(T item)
	{
		return _items.Contains(item);
	}

	public bool Remove(T item)
	{
		return _items.Remove(item);
	}

	public void Clear()
	{
		_items.Clear();
	}

	/// <summary>
	/// The items from the bottom to the top.
	/// </summary>
	public T[] ToArray()
	{
		return _items.ToArray();
	}
}
