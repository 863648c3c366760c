using UnityEngine;
using System.Collections.Generic;

// 우편함 (MailBoxScene) : 서버에서 우편을 받아 목록(MailBoxV2ListItem) 으로 보여주고,
// 받은 우편은 목록과 유저 우편(UserInfo.Mail) 에서 뺀다. 나가면 메인 타이틀로 돌아간다.
public class PopupMailBoxV2Camera : MonoBehaviour, IPopupCamera
{
	public UIPanel m_panel;
	public UIScrollList m_listMail;
	public GameObject m_prefabMailItem;
	public SpriteText m_textTitle;
	public SpriteText m_textEmpty;
	public SpriteText m_textMailCount;

	const int RECV_MAIL_COUNT = 50;		// 한 번에 받는 우편 수

	private List<MailBoxV2ListItem> m_listItem = new List<MailBoxV2ListItem>();
	private bool m_bExit = false;

	public Camera GetCamera()
	{
		return camera;
	}

	public void OnEscape()
	{
		if (D.L) Debug.Log("OnEscape");
		OnExit();
	}

	public static PopupMailBoxV2Camera Instantiate()
	{
		Object prefab = Resources.Load("UI/PopupPanel/PopupMailBoxV2Camera");
		if (null == prefab) {
			if (D.L) Debug.LogError("Resources.Load(PopupMailBoxV2Camera) fail");
			return null;
		}

		GameObject obj = Instantiate(prefab) as GameObject;
		PopupMailBoxV2Camera ui = obj.GetComponent<PopupMailBoxV2Camera>();
		if (null == ui) {
			if (D.L) Debug.LogError("Resources.Load(PopupMailBoxV2Camera) -> GetComponent<PopupMailBoxV2Camera>() fail");
			Destroy(obj);
			return null;
		}
		return ui;
	}

	public void Init()
	{
		UnityUtil.SetButtonScript(this);

		if (m_textTitle != null)
			m_textTitle.LocalizedText = "#MailBox";
		if (m_textEmpty != null)
			m_textEmpty.LocalizedText = string.Empty;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		PopupCameraManager.Push(this, GetType().ToString());
		if (m_panel != null)
			m_panel.BringIn();

		RequestMail();
	}

	// 서버에서 우편 목록을 받는다.
	void RequestMail()
	{
		PluginManager.Instance.ShowLoading();

		FishingReqGetMail req = new FishingReqGetMail();
		req.m_nLastMailUID = 0;
		req.m_iRecvMailCount = RECV_MAIL_COUNT;

		PhpManager.Instance.SendRequest(req, (FishingResGetMail res) =>
		{
			PluginManager.Instance.HideLoading();

			if (this == null || m_bExit)
				return;

			if (res.IsReturnFail)
			{
				if (D.L) Debug.LogError("FishingReqGetMail fail: " + res.ReturnCode());
			}
			else
			{
				UserInfo.Mail.Clear();
				for (int i = 0; i < res.m_listMail.Count; i++)
					UserInfo.Mail.Add(res.m_listMail[i]);
			}

			SetMailList();
		});
	}

	void SetMailList()
	{
		m_listItem.Clear();
		if (m_listMail != null)
			m_listMail.ClearList(true);

		foreach (FishingMail mail in UserInfo.Mail)
		{
			if (m_listMail == null || m_prefabMailItem == null)
				break;

			IUIListObject itemObject = m_listMail.CreateItem(m_prefabMailItem);
			MailBoxV2ListItem item = itemObject.gameObject.GetComponent<MailBoxV2ListItem>();
			if (item == null)
				continue;

			item.Init(mail);
			item.m_delReceive = DelegateReceive;
			item.m_delGoMyInven = DelegateGoMyInven;
			m_listItem.Add(item);
		}

		UpdateMailCount();
	}

	void UpdateMailCount()
	{
		UserInfo.IsMailExists = UserInfo.Mail.Count > 0;

		if (m_textEmpty != null)
			m_textEmpty.LocalizedText = UserInfo.Mail.Count > 0 ? string.Empty : "#MailBox_Empty";
		if (m_textMailCount != null)
			m_textMailCount.Text = UserInfo.Mail.Count.ToString();
	}

	// 우편을 받았다 : 유저 우편에서 빼고 개수를 고친다. (목록의 항목은 받음 표시로 남는다)
	void DelegateReceive(MailBoxV2ListItem item)
	{
		UserInfo.Mail.Remove(item.GetMailData());
		UpdateMailCount();
	}

	// 슬롯이 모자라 받지 못한 우편 : 내 가방의 슬롯 늘리기로 간다.
	void DelegateGoMyInven()
	{
		ShopPanel.s_box = Box.MyKit;
		ShopInfo.Instance.m_delegateHide = delegate() { };
		ShopInfo.Instance.ShowGotoAddSlot();
	}

	public void OnExit()
	{
		if (m_bExit)
			return;
		m_bExit = true;

		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);

		if (m_panel != null)
			m_panel.Dismiss();
		PopupCameraManager.Pop(this);

		PluginManager.Instance.ShowLoading();
		UnityScene.GoMain();
	}
}
