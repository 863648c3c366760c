// Stand-in for EZ GUI's UIScrollList and UIListItemContainer (with the game's move delegate): the list holds its items,
// creates them from their prefabs, and keeps its scroll position (0..1), viewable area and slider.
using System.Collections.Generic;
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	GameObject IUIObject.gameObject { get { return gameObject; } }
	Transform IUIObject.transform { get { return transform; } }
}

public class UIScrollList : MonoBehaviour, IUIObject
{
	public Vector2 viewableArea;
	public float itemSpacing;
	public UISlider slider;
	public bool touchScroll = true;
	public bool controlIsEnabled = true;
	public System.Action m_delegateMove;	// the game's addition: called when the list moves

	List<IUIListObject> m_items = new List<IUIListObject>();
	float m_scrollPos;

	GameObject IUIObject.gameObject { get { return gameObject; } }
	Transform IUIObject.transform { get { return transform; } }

	public int Count { get { return m_items.Count; } }
	public bool IsScrolling { get { return false; } }

	public float ScrollPosition
	{
		get { return m_scrollPos; }
		set { ScrollListTo(value); }
	}

	public IUIListObject CreateItem(GameObject prefab) { return CreateItem(prefab, m_items.Count, null); }
	public IUIListObject CreateItem(GameObject prefab, int insertIndex) { return CreateItem(prefab, insertIndex, null); }
	public IUIListObject CreateItem(GameObject prefab, string text) { return CreateItem(prefab, m_items.Count, text); }

	// Instantiates the prefab as the item at insertIndex; a prefab without a list object gets a UIListItemContainer.
	public IUIListObject CreateItem(GameObject prefab, int insertIndex, string text)
	{
		if (prefab == null) return null;
		GameObject go = Object.Instantiate(prefab) as GameObject;
		IUIListObject item = InsertGameObject(go, insertIndex, prefab.transform.localPosition);
		AutoSpriteControlBase control = item as AutoSpriteControlBase;
		if (text != null && control != null) control.Text = text;
		return item;
	}

	public void AddItem(GameObject itemGO) { InsertGameObject(itemGO, m_items.Count, itemGO.transform.localPosition); }

	// Makes go the list's child (at the given local position, shown) and its list object the item at index.
	IUIListObject InsertGameObject(GameObject go, int index, Vector3 local)
	{
		IUIListObject item = null;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if (mb is IUIListObject) { item = (IUIListObject)mb; break; }
		if (item == null) item = go.AddComponent<UIListItemContainer>();
		go.transform.parent = transform;
		go.transform.localPosition = local;
		go.SetActive(true);
		m_items.Insert(Mathf.Clamp(index, 0, m_items.Count), item);
		return item;
	}

	public IUIListObject GetItem(int index) { return (index >= 0 && index < m_items.Count) ? m_items[index] : null; }

	public void RemoveItem(int index, bool destroy)
	{
		if (index < 0 || index >= m_items.Count) return;
		IUIListObject item = m_items[index];
		m_items.RemoveAt(index);
		if (destroy && item != null && item.gameObject != null) Object.Destroy(item.gameObject);
	}

	public void ClearList(bool destroy)
	{
		while (m_items.Count > 0) RemoveItem(m_items.Count - 1, destroy);
		m_scrollPos = 0f;
	}

	// Moves the list to pos (0 = first item, 1 = last); the slider follows and the move delegate is called.
	public void ScrollListTo(float pos)
	{
		m_scrollPos = Mathf.Clamp01(pos);
		if (slider != null) slider.Value = m_scrollPos;
		if (m_delegateMove != null) m_delegateMove();
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		ScrollListTo(m_items.Count > 1 ? (float)Mathf.Clamp(index, 0, m_items.Count - 1) / (m_items.Count - 1) : 0f);
	}

	public void UpdateCamera() { }
}
