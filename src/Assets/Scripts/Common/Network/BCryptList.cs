using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 패킷 클래스(BProtocolBase) 목록. SetCrypt() 이후 들어있는/들어오는 항목들도 SetCrypt 된다.
/// </summary>
public class BCryptList<T> : IEnumerable<T> where T : BProtocolBase
{
	private List<T>	m_list	= new List<T>();
	private bool	m_bCrypt;

	public int Count
	{
		get { return m_list.Count; }
	}

	public T this[int index]
	{
		get { return m_list[index]; }
	}

	public T At(int index)
	{
		return m_list[index];
	}

	public void Add(T v)
	{
		if (m_bCrypt && v != null) v.SetCrypt();
		m_list.Add(v);
	}

	public bool Remove(T v)
	{
		return m_list.Remove(v);
	}

	public void RemoveAt(int index)
	{
		m_list.RemoveAt(index);
	}

	public void Clear()
	{
		m_list.Clear();
	}

	// 다른 목록의 항목들로 바꾼다.
	public void Set(BCryptList<T> v)
	{
		if (ReferenceEquals(v, this)) return;

		m_list.Clear();
		if (v == null) return;

		foreach (T item in v)
		{
			Add(item);
		}
	}

	public void SetCrypt()
	{
		m_bCrypt = true;
		foreach (T item in m_list)
		{
			if (item != null) item.SetCrypt();
		}
	}

	public IEnumerator<T> GetEnumerator()
	{
		return m_list.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return m_list.GetEnumerator();
	}
}
