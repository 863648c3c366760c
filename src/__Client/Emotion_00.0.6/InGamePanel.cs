using UnityEngine;

/// <summary>
/// 인게임 조작 패널: 캐스팅 버튼, 릴 버튼(누르고 있는 동안 감는다), 챔질, 스턴/좌우 방향 표시.
/// 버튼은 OnCasting / OnReelDown / OnReelUp / OnHooking 을 부른다.
/// </summary>
public class InGamePanel : MonoBehaviour
{
	public PackedSprite m_spriteCast;
	public PackedSprite m_spritePush;
	public PackedSprite m_spriteStart;
	public PackedSprite m_spriteDeviceRotation;

	public PackedSprite m_spriteStunDir;
	public PackedSprite m_spriteLeftDir;
	public PackedSprite m_spriteRightDir;

	public PackedSprite m_spriteReelButton;
	public PackedSprite m_spriteReelBoost;

	public SpriteText m_textDebug;
	public SpriteText m_textDebug2;

	// 릴 버튼을 누르고 있는가
	public bool m_bReelBtnDn = false;

	// 릴 회전: 초당 각도 (EquipInfo.m_fAutoReel 바퀴)
	public const float fReelDegPerSec = 360f;

	private float m_fReelRotAngle = 0f;	// 이번 프레임 회전각
	private float m_fTotalAngle = 0f;	// 누적 회전각
	private bool m_bReelBoost = false;
	private bool m_bReelButtonInTutorial = true;
	private string m_strReelButtonID = string.Empty;
	private REEL_UI_ANI_STATE m_eReelUIAniState = REEL_UI_ANI_STATE.ReelUIActive;
	private Vector3 m_vReelButtonPos = TackleData.vReelButtonPos;

	public Transform GetTransform()
	{
		return transform;
	}

	#region Input
	public void OnCasting()
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		FISHING_STATE eState = inGameProc.m_eFishingState;
		if (eState != FISHING_STATE.Ready && eState != FISHING_STATE.TutReady || InGameData.bInputLock)
		{
			return;
		}

		// 장비 확인: 없는 장비가 있으면 던질 수 없다.
		bool bRod = EquipInfo.currentRod != null;
		bool bReel = EquipInfo.currentReel != null;
		bool bLine = EquipInfo.currentLine != null;
		bool bLure = EquipInfo.currentLure != null;
		if (!bRod || !bReel || !bLine || !bLure)
		{
			PopupCastingFailCamera popup = PopupCastingFailCamera.Instantiate();
			popup.m_rod_fail = !bRod;
			popup.m_reel_fail = !bReel;
			popup.m_line_fail = !bLine;
			popup.m_lure_fail = !bLure;
			return;
		}

		if (inGameProc.m_InGameCastingUI.GetCastingUIState() != CASTING_STATE.Show)
		{
			return;
		}

		// 캐스팅은 맵의 에너지를 쓴다 (튜토리얼 제외): 모자라면 에너지 상점
		int iEnergy = InGameInfo.IsTutorialMode ? 0 : MapInfo.currentMap.m_iRequiresCastingEnergy;
		if (UserInfo.Data.m_iEnergy < iEnergy)
		{
			PopupEnergyV2Camera.Instantiate().Show();
			return;
		}
		if (iEnergy > 0)
		{
			UserInfo.Data.m_iEnergy -= iEnergy;
			inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.DecEnergy);
		}

		inGameProc.m_InGameCastingUI.Casting();
		inGameProc.ChangeFishingState(FISHING_STATE.Casting);
	}

	public void OnReelDown()
	{
		m_bReelBtnDn = true;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		if (inGameProc.m_eFishingState == FISHING_STATE.Loading)
		{
			OnHooking();
			return;
		}

		inGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.Reeling);
	}

	public void OnReelUp()
	{
		m_bReelBtnDn = false;
		m_fReelRotAngle = 0f;
		Singleton<InGameProc>.Instance.StopEffectSound(INGAME_EFFECT_SOUND.Reeling);
	}

	// 챔질: 입질(Loading) 중에만
	public void OnHooking()
	{
		FishingState fishingState = FishingManager.Instance.fishingState;
		if (fishingState != null && fishingState.Hook())
		{
			Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.JerkOK);
		}
	}
	#endregion

	void Update()
	{
		if (m_bReelBtnDn)
		{
			m_fReelRotAngle = Time.deltaTime * fReelDegPerSec * EquipInfo.m_fAutoReel * (m_bReelBoost ? 2f : 1f);
			m_fTotalAngle += m_fReelRotAngle;
		}
		else
		{
			m_fReelRotAngle = 0f;
		}
	}

	public float GetReelRotAngle()
	{
		return m_fReelRotAngle;
	}

	public void ResetTotalAngle()
	{
		m_fTotalAngle = 0f;
	}

	public void Ready()
	{
		Reset();

		bool bSensor = OptionInfo.bUseDeviceAccelation;
		m_spriteCast.Hide(bSensor);
		m_spritePush.Hide(bSensor);
		m_spriteStart.Hide(!bSensor);
		m_spriteDeviceRotation.Hide(!bSensor);
	}

	public void Reset()
	{
		m_bReelBtnDn = false;
		m_fReelRotAngle = 0f;
		m_fTotalAngle = 0f;
		m_bReelBoost = false;
		m_eReelUIAniState = REEL_UI_ANI_STATE.ReelUIActive;

		Show(MAIN_PANEL_CTRL.StunDir, false);
		Show(MAIN_PANEL_CTRL.LeftDir, false);
		Show(MAIN_PANEL_CTRL.RightDir, false);
		ResetReelButtonPosition();
	}

	public void Show(MAIN_PANEL_CTRL eCtrl, bool bShow)
	{
		switch (eCtrl)
		{
		case MAIN_PANEL_CTRL.StunDir:	m_spriteStunDir.Hide(!bShow);	break;
		case MAIN_PANEL_CTRL.LeftDir:	m_spriteLeftDir.Hide(!bShow);	break;
		case MAIN_PANEL_CTRL.RightDir:	m_spriteRightDir.Hide(!bShow);	break;
		}
	}

	public void LoadReelButton(string strReelID)
	{
		m_strReelButtonID = strReelID;
		ItemReelData reel = GameData.GetItemReel(strReelID);
		if (reel != null && string.IsNullOrEmpty(reel.m_strReelBtn) == false)
		{
			m_spriteReelButton.gameObject.name = reel.m_strReelBtn;
		}
	}

	public void SetReelUIAniState(REEL_UI_ANI_STATE eState)
	{
		m_eReelUIAniState = eState;
		switch (eState)
		{
		case REEL_UI_ANI_STATE.ReelUIStunFire:
			ActiveReelBoostEffect(true);
			break;
		case REEL_UI_ANI_STATE.ReelUIStunEnd:
			ActiveReelBoostEffect(false);
			break;
		}
	}

	// 스턴 중 릴 부스트: 릴 회전이 두 배
	public void ActiveReelBoostEffect(bool bActive)
	{
		m_bReelBoost = bActive;
		m_spriteReelBoost.Hide(!bActive);
	}

	public void ResetReelButtonPos()
	{
		ResetReelButtonPosition();
	}

	public void ResetReelButtonPosition()
	{
		m_spriteReelButton.transform.localPosition = m_vReelButtonPos;
	}

	#region Tutorial
	public void ShowReelButtonInTutorial(PopupDelegateAction delShow)
	{
		m_bReelButtonInTutorial = true;
		m_spriteReelButton.Hide(false);
		if (delShow != null)
		{
			delShow();
		}
	}

	public void HideReelButtonInTutorial()
	{
		m_bReelButtonInTutorial = false;
		m_bReelBtnDn = false;
		m_spriteReelButton.Hide(true);
	}

	// 튜토리얼 안내 중 릴 버튼을 앞으로 꺼낸다
	public void ActiveReelButtonInTutorial()
	{
		m_bReelButtonInTutorial = true;
		Vector3 v = m_vReelButtonPos;
		v.z = -8f;
		m_spriteReelButton.transform.localPosition = v;
		m_spriteReelButton.Hide(false);
	}
	#endregion
}
