using UnityEngine;

// 월드맵 안내 화살표 : 처음 열린 장소(레벨 1 깃발) 위에 화살표(feb_arrow_01) 를 붙여 보여준다.
public class GuideObject : MonoBehaviour
{
	private static GuideObject s_instance;

	public static GuideObject Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject("GuideObject");
				s_instance = go.AddComponent<GuideObject>();
			}
			return s_instance;
		}
	}

	private GameObject m_objArrow;
	private Transform m_tmArrow;

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	public void Init()
	{
		if (m_objArrow == null)
		{
			Object objF = Resources.Load("Effect/Prefabs/feb_arrow_01");
			if (objF == null)
			{
				if (D.L) Debug.LogError("feb_arrow_01 load error");
				return;
			}

			m_objArrow = Instantiate(objF) as GameObject;
			m_tmArrow = m_objArrow.transform;
		}

		SetTempParent();
		ActiveArrow(false);
	}

	// 맵 페이지를 넘길 때 화살표가 이전 페이지 깃발을 따라가지 않도록 자기 밑으로 옮겨 둔다.
	public void SetTempParent()
	{
		if (m_tmArrow == null)
			return;

		m_tmArrow.parent = transform;
	}

	public void SetArrowParent(Transform tmParent)
	{
		if (m_tmArrow == null)
			return;

		m_tmArrow.parent = tmParent;
		m_tmArrow.localScale = Vector3.one;
	}

	public void SetArrowTm(Vector3 vLocalPos, Vector3 vLocalEuler)
	{
		if (m_tmArrow == null)
			return;

		m_tmArrow.localPosition = vLocalPos;
		m_tmArrow.localEulerAngles = vLocalEuler;
	}

	public void ActiveArrow(bool bActive)
	{
		if (m_objArrow == null)
			return;

		m_objArrow.SetActive(bActive);
	}
}
