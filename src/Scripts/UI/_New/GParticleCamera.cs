using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 전역 오버레이 카메라: 떠 있는 상단바(ITopbar)의 스택과 툴팁 띄우기.
/// </summary>
public class GParticleCamera : MonoBehaviour
{
	private static List<ITopbar> s_listTopbar = new List<ITopbar>();
	private static ToolTip s_currToolTip = null;

	public static void PushTopbar(ITopbar topbar)
	{
		s_listTopbar.Remove(topbar);
		s_listTopbar.Add(topbar);
	}

	public static void PopTopbar(ITopbar topbar)
	{
		s_listTopbar.Remove(topbar);
	}

	/// <summary>
	/// 툴팁: 문구 키를 tmTarget 위치에 eAnchor 방향으로 띄운다. 손을 떼면 ToolTip 이 스스로 사라진다.
	/// </summary>
	public static ToolTip ShowToolTip(string strKey, Transform tmTarget, TextAnchor eAnchor)
	{
		if (s_currToolTip != null)
		{
			Destroy(s_currToolTip.gameObject);
			s_currToolTip = null;
		}

		Object res = Resources.Load("UI/ToolTip");
		if (res == null)
		{
			if (D.L) Debug.LogError("GParticleCamera.ShowToolTip: UI/ToolTip not found");
			return null;
		}

		GameObject obj = Instantiate(res) as GameObject;
		ToolTip tip = obj.GetComponent<ToolTip>();
		obj.transform.parent = tmTarget;
		obj.transform.localPosition = Vector3.zero;
		tip.m_txt.LocalizedText = strKey;
		tip.Show(eAnchor);

		s_currToolTip = tip;
		return tip;
	}
}
