/*
 * Popup that lists which of the rod, reel, line and lure fail flags are set. When exactly one is
 * set, closing it raises the equip event for that part. It must be created through Instantiate,
 * which marks it for showing. The caller sets the fail flags before Start runs, and Start builds
 * the reason text, button label and close action, then starts the show coroutine. Closing runs
 * m_delegateClose, pops the popup, fades the backdrop out and destroys the object a second later.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopupCastingFailCamera : MonoBehaviour, IPopupCamera
{
	public SpriteRoot m_imgBlack;

	public UIPanel m_panel;

	public SpriteText m_textCastingFail;

	public SpriteText m_textCastingFailReason;

	public UIButton m_btnClose;

	/// <summary>
	/// Starts as an empty delegate so OnClose can invoke it without a null check when the close
	/// action is never replaced.
	/// </summary>
	public PopupDelegateClose m_delegateClose = delegate
	{
	};

	public bool m_rod_fail;

	public bool m_reel_fail;

	public bool m_line_fail;

	public bool m_lure_fail;

	/// <summary>
	/// Set only by Instantiate; a copy not created that way destroys itself in Start.
	/// </summary>
	private bool m_show;

	private TimeAnimation m_aniBlack = TimeAnimation.Empty;

	private void DelegateAniBlack(float v, TimeAnimation.Ani ani)
	{
		// Backdrop alpha is half the animation value, so when fully shown it sits at 0.5. On Start
		// it is stretched to 1.1 times full size and enabled, and EndHide disables it.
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

	public Camera GetCamera()
	{
		return base.camera;
	}

	public void OnEscape()
	{
		this.OnClose();
	}

	private void Awake()
	{
		UnityUtil.CheckRenderCamera(this, base.camera);
		UnityUtil.SetButtonScript(this);
		this.m_btnClose.Transitions = UnityUtil.DefaultButtonAnimation();
		this.m_aniBlack = new TimeAnimation(0.2f, new TimeAnimation.DelegateAni(this.DelegateAniBlack));
		this.m_aniBlack.HideJust();
	}

	private void Start()
	{
		if (!this.m_show)
		{
			if (D.L)
			{
				Debug.LogWarning("PopupCastingFailCamera is not show: destroy");
			}
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		this.m_textCastingFail.LocalizedText = "#CheckEquip";
		string reasons = string.Empty;
		int failCount = 0;
		if (this.m_rod_fail)
		{
			reasons = reasons + Localization.Get("#CheckEquipRod", new object[0]) + "\n";
			failCount++;
		}
		if (this.m_reel_fail)
		{
			reasons = reasons + Localization.Get("#CheckEquipReel", new object[0]) + "\n";
			failCount++;
		}
		if (this.m_line_fail)
		{
			reasons = reasons + Localization.Get("#CheckEquipLine", new object[0]) + "\n";
			failCount++;
		}
		if (this.m_lure_fail)
		{
			reasons = reasons + Localization.Get("#CheckEquipLure", new object[0]) + "\n";
			failCount++;
		}
		// Each failed part adds one line and Trim drops the trailing newline. With rod and line
		// failed there are two lines and failCount is 2.
		this.m_textCastingFailReason.LocalizedText = reasons.Trim();
		if (D.L)
		{
			Debug.LogError("m_reel_fail=" + this.m_reel_fail);
		}
		if (D.L)
		{
			Debug.LogError("iGoEquipmentCheck=" + failCount);
		}
		// With exactly one failure the button label is "#Error_Casting" and closing raises that
		// part's equip event. With none or several the label is "#Error_Done" and the close action
		// stays empty.
		if (failCount == 1)
		{
			this.m_btnClose.LocalizedText = "#Error_Casting";
			if (this.m_rod_fail)
			{
				this.m_delegateClose = delegate
				{
					InGameSceneManager.Instance.DelegateInGameEquipEvent(EQUIP_UI_EVENT.TapRod);
				};
			}
			if (this.m_reel_fail)
			{
				this.m_delegateClose = delegate
				{
					InGameSceneManager.Instance.DelegateInGameEquipEvent(EQUIP_UI_EVENT.TapReel);
				};
			}
			if (this.m_line_fail)
			{
				this.m_delegateClose = delegate
				{
					InGameSceneManager.Instance.DelegateInGameEquipEvent(EQUIP_UI_EVENT.TapLine);
				};
			}
			if (this.m_lure_fail)
			{
				this.m_delegateClose = delegate
				{
					InGameSceneManager.Instance.DelegateInGameEquipEvent(EQUIP_UI_EVENT.TapLure);
				};
			}
		}
		else
		{
			this.m_btnClose.LocalizedText = "#Error_Done";
		}
		// ShowAfter waits one frame before registering with PopupCameraManager and bringing the
		// panel in.
		base.StartCoroutine(this.ShowAfter());
	}

	private void Update()
	{
		this.m_aniBlack.Update();
	}

	private void OnClose()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonCancel);
		this.m_delegateClose();
		base.StartCoroutine(this.HideAfter());
	}

	private IEnumerator ShowAfter()
	{
		yield return null;
		PopupCameraManager.Push(this, base.GetType().ToString());
		this.m_aniBlack.Show(true);
		this.m_panel.BringIn();
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonPopUp);
		yield break;
	}

	private IEnumerator HideAfter()
	{
		yield return null;
		PopupCameraManager.Pop(this);
		this.m_panel.Dismiss();
		this.m_aniBlack.Show(false);
		// The one-second delay keeps the object alive while the dismiss and fade run.
		UnityEngine.Object.Destroy(base.gameObject, 1f);
		yield break;
	}

	public static PopupCastingFailCamera Instantiate()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/PopupPanel/PopupCastingFailCamera")) as GameObject;
		PopupCastingFailCamera component = gameObject.GetComponent<PopupCastingFailCamera>();
		// Marked right after instantiation, before Start runs, so this copy is kept and shown.
		component.m_show = true;
		return component;
	}
}
