using UnityEngine;

/// <summary>
/// 낚시 상태 머신의 주인 (FSM&lt;FishingState&gt;).
/// 한 번의 낚시 (캐스팅 ~ 결과) 동안 상태들이 함께 쓰는 값과, 서버 교환(FishingReqFish / FishReward)
/// 및 결과 팝업(성공/실패) 처리를 들고 있다.
/// </summary>
public class FishingState
{
	// 현재 상태에 들어온 뒤 흐른 시간
	public float m_fStateTime = 0f;

	// 이번 캐스팅에서 서버에 요청한 물고기 정보
	public FishingReqFish m_reqFish = null;
	public FishingResFish m_resFish = null;
	public bool m_bFishRequested = false;
	public bool m_bFishResponded = false;
	public bool m_bFishDecided = false;

	// 물고기 모델 로딩 완료 여부
	public bool m_bFishLoaded = false;

	// 입질 시각 (Waiting 에서 뽑는다)
	public float m_fBiteTime = 0f;
	public bool m_bBite = false;

	// 챔질 입력
	public bool m_bHooked = false;

	// 결과 화면
	public bool m_bResultShown = false;
	public bool m_bRetrying = false;

	public void ResetCast()
	{
		m_reqFish = null;
		m_resFish = null;
		m_bFishRequested = false;
		m_bFishResponded = false;
		m_bFishDecided = false;
		m_bFishLoaded = false;
		m_fBiteTime = 0f;
		m_bBite = false;
		m_bHooked = false;
		m_bResultShown = false;
		m_bRetrying = false;
	}

	public bool IsFishDecided()
	{
		return m_bFishDecided;
	}

	/// <summary>
	/// 챔질 입력 (입질 중일 때만 받는다).
	/// </summary>
	public bool Hook()
	{
		if (FishingManager.eFishingState != FISHING_STATE.Loading || m_bBite == false)
		{
			return false;
		}
		m_bHooked = true;
		return true;
	}

	public static bool IsNight()
	{
		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		if (inGameProc != null && inGameProc.m_DayNightCycle != null)
		{
			return inGameProc.m_DayNightCycle.IsNightTime();
		}
		return false;
	}

	/// <summary>
	/// 물고기 정하기: 맵 어종(MapFishData)에서 고르고, 서버에 FishingReqFish 를 보낸다.
	/// 서버가 맵 어종의 물고기로 답하면 그 물고기와 보상을 쓴다.
	/// </summary>
	public void RequestFish()
	{
		bool bNight = IsNight();
		SUCCESS_STATE eCasting = Singleton<InGameProc>.Instance.m_InGameCastingUI.eSuccessState;

		MapFishData mapfish = null;
		FishingContest contest = ContestInfo.GetCurrentContestData(MapInfo.currentMap.m_strID);
		if (InGameInfo.IsBattleMode)
		{
			// 배틀: 배틀의 물고기와 크기 (PopupFishingBattleDetailCamera 가 정한 것)
			mapfish = MapInfo.currentMap.m_fishes.Find(f => f.m_strFishID == TargetFishInfo.currentFish.m_strID);
		}
		else if (InGameInfo.IsTutorialMode == false)
		{
			mapfish = FightingUtil.ChooseFish(MapInfo.currentMap, FightingUtil.GetRareBonus(), Random.value);
		}
		else
		{
			// 튜토리얼: 맵의 첫 어종
			if (MapInfo.currentMap.m_fishes != null && MapInfo.currentMap.m_fishes.Count > 0)
			{
				mapfish = MapInfo.currentMap.m_fishes[0];
			}
		}

		if (mapfish != null)
		{
			float fLength = InGameInfo.IsBattleMode ? TargetFishInfo.m_fFishLength : FightingUtil.ChooseFishLength(mapfish, bNight, FightingUtil.GetSizeBonus(eCasting), Random.value);
			FightingUtil.SetTargetFish(mapfish, fLength, bNight);
			m_bFishDecided = true;
		}

		if (FishDefData.IsNotRequestServerFish || InGameInfo.IsTutorialMode)
		{
			return;
		}

		FishingReqFish req = new FishingReqFish();
		req.m_strMapID = MapInfo.currentMap.m_strID;
		req.m_equipment.Set(UserInfo.Data.m_equipment);
		req.m_iLevel = UserInfo.Data.m_iLevel;
		req.m_bCastingMission = (eCasting == SUCCESS_STATE.Great || eCasting == SUCCESS_STATE.Perfect);
		req.m_bNight = bNight;
		req.m_strContestID = (contest != null) ? contest.m_strID : string.Empty;
		req.m_strContestRuleID = (contest != null) ? contest.m_strRuleID : string.Empty;
		req.m_strContestFishID = (contest != null) ? contest.m_strFishID : string.Empty;

		m_reqFish = req;
		m_bFishRequested = true;

		FishingState owner = this;
		PhpManager.Instance.SendRequest(req, delegate(FishingResFish res)
		{
			if (owner.m_reqFish != req)
			{
				return;	// 다른 캐스팅의 응답
			}

			owner.m_bFishResponded = true;
			if (res == null || res.IsReturnFail)
			{
				if (D.L) Debug.LogWarning("FishingReqFish fail: use the fish of the map list");
				owner.m_bFishDecided = owner.m_bFishDecided || (mapfish != null);
				return;
			}

			owner.m_resFish = res;
			UserInfo.LastFishRes = res;

			// 입질 전에 온 답만 물고기를 바꾼다.
			FISHING_STATE eState = FishingManager.eFishingState;
			if (eState != FISHING_STATE.Casting && eState != FISHING_STATE.Waiting && eState != FISHING_STATE.TutWaiting)
			{
				return;
			}
			if (InGameInfo.IsBattleMode == false && FightingUtil.SetTargetFish(res, bNight))
			{
				owner.m_bFishDecided = true;
			}
		});
	}

	#region Landing Success
	public void ShowLandingSuccess()
	{
		if (m_bResultShown)
		{
			return;
		}
		m_bResultShown = true;

		TargetFishInfo.m_bRetry = false;
		InGameInfo.ResetRetryCnt();
		InGameData.nCatchFishCnt++;
		GameMissionData.bSuccess = true;

		if (m_resFish != null)
		{
			UserInfo.LastFishRes = m_resFish;
		}
		Singleton<InGameProc>.Instance.m_FishLineObject.SetLineState(LINE_STATE.Landing);

		PopupLandingSuccessCamera popup = PopupLandingSuccessCamera.Instance;
		if (popup == null)
		{
			if (D.L) Debug.LogError("PopupLandingSuccessCamera.Instance is null");
			Singleton<InGameProc>.Instance.ChangeFishingState(InGameInfo.IsTutorialMode ? FISHING_STATE.TutReady : FISHING_STATE.Ready);
			return;
		}

		FishData fish = TargetFishInfo.currentFish;

		popup.m_strSetFishID = fish.m_strID;
		popup.m_fSetFishLen = TargetFishInfo.m_fFishLength;
		popup.m_iSetStarCount = TargetFishInfo.m_iFishGrade;
		popup.m_fSetPoint = TargetFishInfo.m_iFishPoint;
		popup.m_iSetExp = TargetFishInfo.m_iFishExp;
		popup.m_iSetExpBefore = TargetFishInfo.m_iFishExpBefore;
		popup.m_iSetGold = TargetFishInfo.m_iFishGold;
		popup.m_iSetGoldBefore = TargetFishInfo.m_iFishGoldBefore;

		popup.m_bStampBoss = TargetFishInfo.m_bBossHit;
		popup.m_bStampBig = TargetFishInfo.m_bBigHit;
		popup.m_bStampSpecial = TargetFishInfo.m_bSpecialHit;
		popup.m_bStampNewfish = TargetFishInfo.m_bNewHit;
		popup.m_bStampNewrecord = (TargetFishInfo.m_bNewHit == false) && TargetFishInfo.IsNewRecord;

		popup.m_bRankChange = (m_resFish != null) && m_resFish.m_bRankChange;
		popup.m_bRankChangeFriend = (m_resFish != null) && m_resFish.m_bRankChangeFriend;
		popup.m_bRankChangeWorld = (m_resFish != null) && m_resFish.m_bRankChangeWorld;
		popup.m_bContestTimover = false;

		popup.SetContestValue(m_reqFish, m_resFish);
		popup.Show(InGameInfo.IsTutorialMode, 0.5f, OnLandingSuccessEvent);
	}

	public void OnLandingSuccessEvent(LandingSuccessEvent evt)
	{
		if (D.L) Debug.Log("OnLandingSuccessEvent: " + evt);

		PopupLandingSuccessCamera popup = PopupLandingSuccessCamera.Instance;
		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		switch (evt)
		{
		case LandingSuccessEvent.Sell:
			popup.SendFishReward(string.Empty, 0);
			break;

		case LandingSuccessEvent.Aqua:
			{
				int iAquaCurSize, iAquaMaxSize;
				FishingAquarium aqua = UserInfo.Instance.GetAquaForLandingFish(out iAquaCurSize, out iAquaMaxSize);
				popup.SendFishReward((aqua != null) ? aqua.m_strAquariumID : string.Empty, iAquaMaxSize);
			}
			break;

		case LandingSuccessEvent.ContestTimeover:
		case LandingSuccessEvent.Hide:
			if (TopbarV2UI.Instance != null) { TopbarV2UI.Instance.SetExp(); TopbarV2UI.Instance.SetGold(); }	// the reward's answer set the exp and gold: the top bar fills and counts, a new level shows its popup
			m_bResultShown = false;
			inGameProc.ChangeFishingState(InGameInfo.IsTutorialMode ? FISHING_STATE.TutReady : FISHING_STATE.Ready);
			break;
		}
	}
	#endregion

	#region Landing Fail
	/// <summary>
	/// 줄이 끊어졌거나 빠져나갔을 때의 실패 팝업: 재도전(캐시) / 포기 / 상점.
	/// </summary>
	public void ShowLandingFail()
	{
		if (m_bResultShown)
		{
			return;
		}
		m_bResultShown = true;
		m_bRetrying = false;

		InGameProc inGameProc = Singleton<InGameProc>.Instance;
		PopupLandingFailCamera popup = PopupLandingFailCamera.Instance;
		if (popup == null || InGameInfo.IsTutorialMode)
		{
			m_bResultShown = false;
			inGameProc.ChangeFishingState(InGameInfo.IsTutorialMode ? FISHING_STATE.TutReady : FISHING_STATE.Ready);
			return;
		}

		popup.m_strFishID = TargetFishInfo.currentFish.m_strID;
		popup.m_fFishLen = TargetFishInfo.m_fFishLength;
		popup.m_iFishStar = TargetFishInfo.m_iFishGrade;
		popup.m_bRetry = InGameInfo.IsRetry();
		popup.m_bBoss = TargetFishInfo.m_bBossHit;
		popup.m_bBig = TargetFishInfo.m_bBigHit;
		popup.m_bNewfish = TargetFishInfo.m_bNewHit;
		popup.m_bNewRecord = TargetFishInfo.IsNewRecord;
		popup.m_bSpecial = TargetFishInfo.m_bSpecialHit;
		popup.m_eLineBreakReason = TargetFishInfo.LastLineBreakReason;
		popup.m_eRecommandInAppType = inGameProc.m_InAppRecObject.GetRecommendType();

		popup.Show(OnLandingFailEvent);
	}

	public void OnLandingFailEvent(LandingFailEvent evt)
	{
		if (D.L) Debug.Log("OnLandingFailEvent: " + evt);

		PopupLandingFailCamera popup = PopupLandingFailCamera.Instance;
		InGameProc inGameProc = Singleton<InGameProc>.Instance;

		switch (evt)
		{
		case LandingFailEvent.Retry:
			BuyRetry(popup);
			break;

		case LandingFailEvent.RetryExperience:
			m_bRetrying = true;
			popup.Hide();
			break;

		case LandingFailEvent.GiveUp:
		case LandingFailEvent.SkipWithNoRetry:
			m_bRetrying = false;
			popup.Hide();
			break;

		case LandingFailEvent.Shop:
			InGameSceneManager.Instance.OnShopFromRetry();
			break;

		case LandingFailEvent.Hide:
			m_bResultShown = false;
			if (m_bRetrying)
			{
				inGameProc.ChangeFishingState(FISHING_STATE.Retry);
			}
			else
			{
				InGameInfo.ResetRetryCnt();
				inGameProc.ChangeFishingState(FISHING_STATE.Ready);
			}
			break;
		}
	}

	// 재도전은 캐시로 산다 (맵 어종의 재도전 가격, 서버가 확인).
	void BuyRetry(PopupLandingFailCamera popup)
	{
		FishingReqBuyCashItem req = new FishingReqBuyCashItem();
		req.m_strAction = "RETRY";
		req.m_strItemID = TargetFishInfo.currentFish.m_strID;
		req.m_iCashPrice = popup.RetryPrice;
		req.m_iGoldPrice = 0;

		UIManager.instance.LockInput();
		PhpManager.Instance.SendRequest(req, delegate(FishingResBuyCashItem res)
		{
			UIManager.instance.UnlockInput();

			if (res == null || res.IsReturnFail)
			{
				if (D.L) Debug.LogWarning("Retry purchase failed");
				PopupCamera.InstantiateSimple("#NotEnoughCash");
				return;
			}

			m_bRetrying = true;
			popup.Hide();
		});
	}
	#endregion
}
