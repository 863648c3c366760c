/*
 * Drives one entry of a gacha item list. Init reads a GachaItemInfo and fills in the name, the
 * count range, the grade stars and the grade colour. For the first two entries it also builds
 * corner waypoints for two effect balls. Each frame, Update calls the delegate indexed by the
 * current EffectState, so whoever calls SetEffectState picks which leg of the ball motion plays.
 * LoadItemIcon puts an icon prefab under m_tmItemPos, and OnDestroy removes it. OnItemInfo opens a
 * detail popup with the same count range.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaV2ListItem : MonoBehaviour
{
	/// <summary>
	/// Values index m_delEffectAni in Update, so their order must match the array filled in Init;
	/// Max has no delegate behind it.
	/// </summary>
	public enum EffectState
	{
		Invalid,
		MoveBall1,
		MoveBall2,
		Max
	}

	public delegate void DelegateEffectAni();

	public Transform m_tmItemPos;

	public SpriteRoot m_imgItemBG;

	public SpriteRoot m_imgItemBGCover;

	public SpriteRoot m_imgEffectBallLeft;

	public SpriteRoot m_imgEffectBallRight;

	public SpriteRoot m_imgItemOutline;

	public SpriteText m_textItemName;

	public SpriteText m_textItemRandomCnt;

	public GameObject[] m_arrObjStar;

	private Material m_matCountText;

	private GameObject m_objItemIcon;

	private Transform m_tmEffectLeft;

	private Transform m_tmEffectRight;

	private string m_strItemId;

	private int m_iIdx;

	private EffectState m_eEffectState;

	private GachaItemInfo m_info;

	/// <summary>
	/// Holds one handler per EffectState below Max; it stays null until Init runs, which keeps
	/// Update idle.
	/// </summary>
	private DelegateEffectAni[] m_delEffectAni;

	/// <summary>
	/// Holds three waypoints per ball, filled only for entries with index 0 or 1.
	/// </summary>
	private List<Vector3> m_listLeftEffectPos = new List<Vector3>();

	private List<Vector3> m_listRightEffectPos = new List<Vector3>();

	public void Init(int idx, GachaItemInfo itemInfo)
	{
		m_iIdx = idx;
		m_info = itemInfo;
		int num = 0;
		m_strItemId = m_info.m_data.m_strItemID;
		m_matCountText = m_textItemRandomCnt.renderer.material;
		m_textItemName.LocalizedText = m_strItemId;
		// Korean text gets slightly wider line spacing before the name is resized to fit.
		if (OptionInfo.eLanguage != LANGUAGE_OPTION.SM_KOREAN)
		{
			m_textItemName.lineSpacing = 1f;
		}
		else
		{
			m_textItemName.lineSpacing = 1.1f;
		}
		Localization.ResizeMultilineLocalizedText(m_textItemName, m_textItemName.Text);
		m_matCountText.SetColor("_Color", Color.white);
		m_matCountText.SetColor("_OutlineColor", new Color(0.02f, 0.11f, 0.24f));
		// Rods and reels show a blank count; other items show "min - max", for example 1 and 3
		// give "1 - 3".
		if (GameData.IsRod(m_strItemId) || GameData.IsReel(m_strItemId))
		{
			m_textItemRandomCnt.Text = " ";
		}
		else
		{
			m_textItemRandomCnt.Text = string.Format("{0} - {1}", m_info.m_iMinCount, m_info.m_iMaxCount);
		}
		// The grade comes from each category's own table; anything not a rod, lure, line or reel
		// falls through to the etc table.
		if (GameData.IsRod(m_strItemId))
		{
			num = GameData.GetItemRod(m_strItemId).m_iGrade;
		}
		else if (GameData.IsLure(m_strItemId))
		{
			num = GameData.GetItemLure(m_strItemId).m_iGrade;
		}
		else if (GameData.IsLine(m_strItemId))
		{
			num = GameData.GetItemLine(m_strItemId).m_iGrade;
		}
		else if (GameData.IsReel(m_strItemId))
		{
			num = GameData.GetItemReel(m_strItemId).m_iGrade;
		}
		else
		{
			num = GameData.GetItemEtc(m_strItemId).m_iGrade;
		}
		SetStarGrade(num);
		m_imgItemOutline.Color = ShopInfo.GetGradeColor(num);
		m_textItemName.Color = m_imgItemOutline.Color;
		Color color = m_imgItemBGCover.Color;
		// Only the first two entries get waypoints, and Update skips every other entry by the
		// matching index check.
		if (m_iIdx <= 1)
		{
			color.a = 0f;
			SetEffectAnimation();
		}
		else
		{
			color.a = 0f;
		}
		InitEffectColor();
		// Resets the state to Invalid, so nothing moves until SetEffectState selects a leg.
		m_eEffectState = EffectState.Invalid;
		m_delEffectAni = new DelegateEffectAni[3];
		m_delEffectAni[0] = Invalid;
		m_delEffectAni[1] = MoveBall1;
		m_delEffectAni[2] = MoveBall2;
	}

	private void InitEffectColor()
	{
		m_imgItemBGCover.Color = new Color(1f, 1f, 1f, 0f);
		m_imgEffectBallLeft.Color = new Color(1f, 1f, 1f, 0f);
		m_imgEffectBallRight.Color = new Color(1f, 1f, 1f, 0f);
	}

	public EffectState GetEffectState()
	{
		return m_eEffectState;
	}

	public void SetEffectState(EffectState eState)
	{
		m_eEffectState = eState;
	}

	private void OnDestroy()
	{
		// Destroys the icon instance made by LoadItemIcon, which would otherwise outlive this
		// item.
		Object.DestroyImmediate(m_objItemIcon);
	}

	private void Start()
	{
		UnityUtil.SetButtonScript(this);
	}

	private void Update()
	{
		// The idx < 2 test mirrors the m_iIdx <= 1 test in Init, so the waypoint lists are never
		// read while empty.
		if (m_iIdx < 2 && m_delEffectAni != null)
		{
			m_delEffectAni[(int)m_eEffectState]();
		}
	}

	private void Invalid()
	{
	}

	private void MoveBall1()
	{
		m_imgItemBGCover.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha1);
		float num = 0f;
		// Leg one runs from waypoint 0 to 1 as start + (end - start) * eased fraction: the left
		// ball goes top-left to bottom-left, the right ball top-left to top-right.
		Vector3 vector = m_listLeftEffectPos[1] - m_listLeftEffectPos[0];
		Vector3 vector2 = m_listRightEffectPos[1] - m_listRightEffectPos[0];
		// The fraction comes from UnityUtil.Interpolation over the camera's shared m_fEffectTime,
		// so every active item reads the same time.
		num = UnityUtil.Interpolation((EZAnimation.EASING_TYPE)21, GachaV2UICamera.Instance.m_fEffectTime, 1f, 0f, 1f);
		Vector3 localPosition = m_tmEffectLeft.localPosition;
		localPosition = vector * num;
		Vector3 localPosition2 = m_tmEffectRight.localPosition;
		localPosition2 = vector2 * num;
		m_imgEffectBallLeft.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha2);
		m_imgEffectBallRight.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha2);
		m_tmEffectLeft.localPosition = m_listLeftEffectPos[0] + localPosition;
		m_tmEffectRight.localPosition = m_listRightEffectPos[0] + localPosition2;
	}

	private void MoveBall2()
	{
		m_imgItemBGCover.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha1);
		float num = 0f;
		// Leg two continues from waypoint 1 to 2, so both balls finish at the bottom-right corner.
		Vector3 vector = m_listLeftEffectPos[2] - m_listLeftEffectPos[1];
		Vector3 vector2 = m_listRightEffectPos[2] - m_listRightEffectPos[1];
		num = UnityUtil.Interpolation((EZAnimation.EASING_TYPE)22, GachaV2UICamera.Instance.m_fEffectTime, 1f, 0f, 1f);
		Vector3 localPosition = m_tmEffectLeft.localPosition;
		localPosition = vector * num;
		Vector3 localPosition2 = m_tmEffectRight.localPosition;
		localPosition2 = vector2 * num;
		m_imgEffectBallLeft.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha2);
		m_imgEffectBallRight.Color = new Color(1f, 1f, 1f, GachaV2UICamera.Instance.m_fEffectAlpha2);
		m_tmEffectLeft.localPosition = m_listLeftEffectPos[1] + localPosition;
		m_tmEffectRight.localPosition = m_listRightEffectPos[1] + localPosition2;
	}

	private void SetEffectAnimation()
	{
		m_tmEffectLeft = m_imgEffectBallLeft.transform;
		m_tmEffectRight = m_imgEffectBallRight.transform;
		Vector3 localPosition = m_imgItemBGCover.transform.localPosition;
		// Corners sit at 45.5% of the background's size from its centre; for example, a width of
		// 200 gives x = ±91. Every waypoint shares z = -1.1.
		float num = (float)m_imgItemBG.width * 0.455f;
		float num2 = 0f - num;
		float num3 = (float)m_imgItemBG.height * 0.455f;
		float num4 = 0f - num3;
		float num5 = -1.1f;
		localPosition.x = num2;
		localPosition.y = num3;
		localPosition.z = num5;
		m_listLeftEffectPos.Add(localPosition);
		localPosition.x = num2;
		localPosition.y = num4;
		localPosition.z = num5;
		m_listLeftEffectPos.Add(localPosition);
		localPosition.x = num;
		localPosition.y = num4;
		localPosition.z = num5;
		m_listLeftEffectPos.Add(localPosition);
		localPosition.x = num2;
		localPosition.y = num3;
		localPosition.z = num5;
		m_listRightEffectPos.Add(localPosition);
		localPosition.x = num;
		localPosition.y = num3;
		localPosition.z = num5;
		m_listRightEffectPos.Add(localPosition);
		localPosition.x = num;
		localPosition.y = num4;
		localPosition.z = num5;
		m_listRightEffectPos.Add(localPosition);
	}

	private void SetStarGrade(int grade)
	{
		if (GameData.IsEtc(m_strItemId))
		{
			grade = 0;
		}
		// Stars below the grade are shown, so grade 3 with five stars shows the first three; etc
		// items show none.
		for (int i = 0; i < m_arrObjStar.Length; i++)
		{
			if (i >= grade)
			{
				m_arrObjStar[i].SetActive(false);
			}
			else
			{
				m_arrObjStar[i].SetActive(true);
			}
		}
	}

	public void LoadItemIcon(string strItemId)
	{
		string iconPath = GameData.GetIconPath(strItemId);
		Object @object = Resources.Load(iconPath);
		// A missing resource is logged only when D.L is set, and the method returns with no icon.
		if (@object == null)
		{
			if (D.L)
			{
				Debug.LogError("obj(" + strItemId + ") null");
			}
			return;
		}
		// The icon is parented under m_tmItemPos, moved -0.1 in z and scaled to 0.55.
		m_objItemIcon = Object.Instantiate(@object) as GameObject;
		UnityUtil.ResizeIcon(m_objItemIcon);
		Transform transform = m_objItemIcon.transform;
		transform.parent = m_tmItemPos;
		Vector3 vector = Vector3.zero;
		vector.z = -0.1f;
		transform.localPosition = vector;
		transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
	}

	public void OnItemInfo()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		if (D.L)
		{
			Debug.Log("OnItemInfo() : " + m_strItemId);
		}
		PopupItemDetailCamera popupItemDetailCamera = PopupItemDetailCamera.Instantiate();
		// The popup gets the same min and max counts that the entry displays.
		popupItemDetailCamera.Show(m_strItemId, m_info.m_iMinCount, m_info.m_iMaxCount, string.Empty, Box.MyKit);
	}
}
