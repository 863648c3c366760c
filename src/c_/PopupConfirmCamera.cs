/*
 * Confirmation popup with a title, description, reward display and yes, later and review buttons,
 * shown together with a second panel, m_npcPanel. The expected order is Instantiate, then Init or
 * InitForReview, then optionally SetReward, then ShowNow, and Hide tears it down. Button presses
 * are reported through m_delCommand with the popup and bLater/bYes flags, and m_delClose runs
 * after the popup is destroyed. Init creates the backdrop animation, so Update before Init drives
 * the empty default.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopupConfirmCamera : MonoBehaviour, IPopupCamera
{
	public delegate void DelegateClose();

	public delegate void DelegateCommand(PopupConfirmCamera popup, bool bLater, bool bYes);

	public Camera m_camera;

	public UIPanel m_panel;

	public UIPanel m_npcPanel;

	public Transform m_tmParent;

	public SpriteText m_textTitle;

	public SpriteText m_textDesc;

	public SpriteText m_textRewardTag;

	public SpriteText m_textCash;

	public SpriteText m_textGold;

	public SpriteText m_textExp;

	public SpriteText m_textItemCount;

	public GameObject m_objCash;

	public UIButton m_btnReview;

	public UIButton m_btnYes;

	public UIButton m_btnNo;

	public GameObject m_objIconHub;

	public GameObject m_objIconHubAndFacebook;

	public SpriteRoot m_imgDescBG;

	public SpriteRoot m_imgItemGrade;

	public Transform m_tmTail;

	public Transform m_tmReward;

	public Transform m_tmRewardItem;

	public SpriteRoot m_imgBlack;

	private GameObject m_objLoadItem;

	public PopupConfirmCamera.DelegateCommand m_delCommand;

	public PopupConfirmCamera.DelegateClose m_delClose;

	private string m_strItemId;

	/// <summary>
	/// Count shown by OnItemInfo until SetReward stores a positive item count.
	/// </summary>
	private int m_iItemCount = 10;

	private TimeAnimation m_aniBlack = TimeAnimation.Empty;

	public Camera GetCamera()
	{
		return this.m_camera;
	}

	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		this.m_imgBlack.Color = new Color(1f, 1f, 1f, v * 0.5f);
		if (ani == TimeAnimation.Ani.Start)
		{
			UnityUtil.SetFullSizeMore(this.m_imgBlack, 1.1f);
			this.m_imgBlack.gameObject.SetActive(true);
		}
		else if (ani == TimeAnimation.Ani.EndHide)
		{
			this.m_imgBlack.gameObject.SetActive(false);
		}
	}

	public void OnEscape()
	{
		if (D.L)
		{
			Debug.Log("OnEscape");
		}
		this.Hide();
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.m_aniBlack.Update();
	}

	public void Init(string strTitle, string strDesc)
	{
		UnityUtil.SetButtonScript(this);
		this.m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(this.DelegateAniBlack));
		this.m_aniBlack.HideJust();
		string text = Localization.Get("#Reward", new object[0]);
		this.m_textRewardTag.LocalizedText = text + " : ";
		this.m_textTitle.LocalizedText = strTitle;
		this.m_textDesc.LocalizedText = strDesc;
		this.m_btnReview.LocalizedText = "#ButtonReview";
		this.m_btnYes.LocalizedText = "#ButtonJoin";
		this.m_btnNo.LocalizedText = "#ButtonLater";
		SpriteText[] textObjs = new SpriteText[]
		{
			this.m_btnReview.spriteText,
			this.m_btnYes.spriteText,
			this.m_btnNo.spriteText
		};
		Localization.ResizeMultilineLocalizedText(textObjs, 0.8f);
		// The description background height scales with the camera's orthographic size over 100,
		// so size 120 makes it 1.2 times taller. The tail is then placed at the background's
		// bottom edge and the reward block 12 units above the tail.
		float heightRatio = this.GetCamera().orthographicSize / 100f;
		this.m_imgDescBG.height *= heightRatio;
		Vector3 localPosition = this.m_tmTail.localPosition;
		localPosition.y = this.m_imgDescBG.transform.localPosition.y - this.m_imgDescBG.height;
		this.m_tmTail.localPosition = localPosition;
		Vector3 localPosition2 = this.m_tmReward.localPosition;
		localPosition2.y = this.m_tmTail.localPosition.y + 12f;
		this.m_tmReward.localPosition = localPosition2;
		// SetHubIcon hides the review button, which is why InitForReview re-enables it only after
		// Init.
		this.SetHubIcon();
	}

	public void InitForReview(string strTitle, string strDesc)
	{
		this.Init(strTitle, strDesc);
		// Review layout: the join button is hidden and the review button shown in its place.
		this.m_btnYes.gameObject.SetActive(false);
		this.m_btnReview.gameObject.SetActive(true);
	}

	private void SetHubIcon()
	{
		this.m_btnReview.gameObject.SetActive(false);
		// IsSamsung shows only the hub icon; every other store shows the hub-and-Facebook icon.
		if (PluginCommonSetting.IsSamsung)
		{
			this.m_objIconHub.SetActive(true);
			this.m_objIconHubAndFacebook.SetActive(false);
		}
		else
		{
			this.m_objIconHub.SetActive(false);
			this.m_objIconHubAndFacebook.SetActive(true);
		}
	}

	public void SetReward(string strItemId, int iItemCnt, int iCash)
	{
		// With a positive count, the item's icon prefab is loaded from the path GameData gives and
		// placed under m_tmRewardItem at z -0.2. Otherwise the item slot is hidden and the cash
		// block moved to (-22.5, -0.5).
		if (iItemCnt > 0)
		{
			this.m_tmRewardItem.gameObject.SetActive(true);
			this.m_strItemId = strItemId;
			this.m_iItemCount = iItemCnt;
			string iconPath = GameData.GetIconPath(this.m_strItemId);
			if (iconPath == string.Empty && D.L)
			{
				Debug.LogError("Not found item. " + this.m_strItemId);
			}
			UnityEngine.Object prefab = Resources.Load(iconPath);
			if (prefab == null && D.L)
			{
				Debug.LogError("Load fail. " + iconPath);
			}
			this.m_objLoadItem = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			this.m_objLoadItem.transform.parent = this.m_tmRewardItem;
			Vector3 localPosition = Vector3.zero;
			localPosition.z = -0.2f;
			// Cash and gold icons are drawn at 0.45 scale, other items at 0.75.
			if (GameData.IsCash(this.m_strItemId) || GameData.IsGold(this.m_strItemId))
			{
				this.m_objLoadItem.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
			}
			else
			{
				this.m_objLoadItem.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
			}
			this.m_objLoadItem.transform.localPosition = localPosition;
			this.m_textItemCount.OutlineLineColor = Color.black;
			this.m_textItemCount.OutlineTextColor = Color.white;
			this.m_textItemCount.Text = "x" + this.m_iItemCount;
			int iGrade = GameData.GetItemEtc(this.m_strItemId).m_iGrade;
			this.m_imgItemGrade.Color = ShopInfo.GetGradeColor(iGrade);
		}
		else
		{
			this.m_tmRewardItem.gameObject.SetActive(false);
			Vector3 localPosition2 = this.m_objCash.transform.localPosition;
			localPosition2.x = -22.5f;
			localPosition2.y = -0.5f;
			this.m_objCash.transform.localPosition = localPosition2;
		}
		// Cash is handled apart from the item: SetReward(id, 0, 300) hides the item slot, moves
		// the cash block and shows 300 formatted by GetRealCurrency. An iCash of zero or less
		// hides the cash block.
		if (iCash > 0)
		{
			this.m_objCash.SetActive(true);
			this.m_textCash.Text = Localization.GetRealCurrency(iCash);
		}
		else
		{
			this.m_objCash.SetActive(false);
		}
	}

	private void OnItemInfo()
	{
		if (D.L)
		{
			Debug.Log("OnItemInfo()");
		}
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPress);
		PopupItemDetailCamera popupItemDetailCamera = PopupItemDetailCamera.Instantiate();
		// Opens the detail popup for the stored reward item and count.
		popupItemDetailCamera.Show(this.m_strItemId, this.m_iItemCount, 0, string.Empty, Box.MyKit);
	}

	private void OnYes()
	{
		if (this.m_delCommand != null)
		{
			// Yes reports bLater false and bYes true, and No reports the reverse. Neither button
			// closes the popup, so closing is left to the handler.
			this.m_delCommand(this, false, true);
		}
	}

	private void OnNo()
	{
		if (this.m_delCommand != null)
		{
			this.m_delCommand(this, true, false);
		}
	}

	public void ShowNow()
	{
		// Registers with PopupCameraManager at once, while the visible show waits one frame in
		// ShowAfter.
		PopupCameraManager.Push(this, base.GetType().ToString());
		base.StartCoroutine(this.ShowAfter());
	}

	public void Hide()
	{
		base.StartCoroutine(this.HideAfter());
	}

	private IEnumerator ShowAfter()
	{
		yield return null;
		base.gameObject.SetActive(true);
		this.m_aniBlack.Show(true);
		this.m_panel.BringIn();
		Vector3 vPos = this.m_npcPanel.transform.localPosition;
		// The second panel is placed at x 300 and activated before BringIn.
		vPos.x = 300f;
		this.m_npcPanel.transform.localPosition = vPos;
		this.m_npcPanel.gameObject.SetActive(true);
		this.m_npcPanel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		yield break;
	}

	private IEnumerator HideAfter()
	{
		yield return null;
		PopupCameraManager.Pop(this);
		this.m_panel.Dismiss();
		this.m_npcPanel.Dismiss();
		this.m_aniBlack.Show(false);
		// The loaded reward icon and then the popup itself are destroyed immediately, and
		// m_delClose runs last.
		if (this.m_objLoadItem != null)
		{
			UnityEngine.Object.DestroyImmediate(this.m_objLoadItem);
		}
		UnityEngine.Object.DestroyImmediate(base.gameObject);
		if (this.m_delClose != null)
		{
			this.m_delClose();
		}
		yield break;
	}

	public static PopupConfirmCamera Instantiate()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/PopupPanel/PopupConfirmCamera")) as GameObject;
		PopupConfirmCamera component = gameObject.GetComponent<PopupConfirmCamera>();
		// When the prefab lacks a PopupConfirmCamera, the spawned object is destroyed and null is
		// returned, so callers must check the result.
		if (null == component)
		{
			if (D.L)
			{
				Debug.LogError("Resources.Load(PopupConfirmCamera) -> GetComponent<PopupConfirmCamera>() fail");
			}
			UnityEngine.Object.Destroy(gameObject);
			return null;
		}
		return component;
	}
}
