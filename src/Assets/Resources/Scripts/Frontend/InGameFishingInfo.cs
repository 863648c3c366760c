/*
 * Drives the fishing info panel each frame: the fish HP bar, the line distance text with its scale
 * and shake effects and its near-limit warning, a frame and arrow that follow the fish on screen,
 * the fish state sprite and floating damage numbers. Callers control visibility through
 * SetFishingInfoState. Dismiss takes effect at once, while BringIn and ScaleDown are carried out
 * by Update on later frames. SetLineDistEffect selects a text effect that then advances through
 * its own stages. Init, run from Start, builds the damage slots and the effect table that Update
 * depends on, and nothing updates while the state is Dismiss.
 */
using System.Collections;
using UnityEngine;

public class InGameFishingInfo : MonoBehaviour
{
	public UIPanel m_panelFishingInfo;

	public UIProgressBar m_barHP;
	public SpriteText m_textLineDist;
	public SpriteText m_textLineMax;
	public SpriteText[] m_textDamage;
	public SpriteText m_textLineDistGuide;
	public SpriteRoot m_textLineDist_bar;
	public SpriteText m_textLineMaxGuide;
	public SpriteRoot m_textLineMax_bar;
	float m_fSumMoveDist;
	float m_fOldMoveDist;
	/// <summary>
	/// Lets only one PlayBarAnimation run do work. ResetLineText clears it again.
	/// </summary>
	bool m_bBarActive;
	public PackedSprite m_spritePoint;
	public PackedSprite m_spriteInfoFrame;
	public PackedSprite m_spriteFishState;
	public PackedSprite m_spriteWarning;
	/// <summary>
	/// Horizontal clamp bounds in screen pixels for the tracking frame. Only x is used.
	/// </summary>
	private Vector2 m_vScrPosMin;
	private Vector2 m_vScrPosMax;

	/// <summary>
	/// Last arrow direction applied, so the arrow sprite changes only on a transition. Invalid
	/// forces the first update to apply one.
	/// </summary>
	private ARROW_DIR_STATE m_eArrowDirState = ARROW_DIR_STATE.Invalid;
	/// <summary>
	/// Last fish state shown in the normal, non-tutorial path of UpdateTargetFishState.
	/// </summary>
	private FIGHTING_CYCLE_STATE m_ePrevCycleState;
	private Transform m_tmFishingInfo;

	private float m_fVibAngleX = 0f;
	private float m_fVibAngleY = 0f;
	/// <summary>
	/// Rest position of the line distance text, captured in Init before any effect moves it.
	/// </summary>
	private Vector3 m_vOrgTextPos = Vector3.zero;
	private bool m_bTextScaleUp = false;

	private Transform m_tmLineText;

	/// <summary>
	/// Flicker bookkeeping: m_fFlickerFreq is the wait before a burst, m_fFlickerTime is the time
	/// since the last toggle, and m_iFlickerCnt counts toggles in the current burst.
	/// </summary>
	private int m_iFlickerCnt;
	private bool m_bFlickering;
	private float m_fFlickerTime;
	private float m_fFlickerFreq;

	/// <summary>
	/// Set once the warning visuals are restored, so the reset does not repeat every safe frame.
	/// Cleared while the warning is active.
	/// </summary>
	private bool m_bResetLineWarning;

	private int m_iDamageNum = 0;
	private float m_fDamageTime = 0f;
	private float m_fNextDmgTime = 0f;

	private enum ARROW_DIR_STATE
	{
		Invalid = 0,
		DownDir = 1,
		LeftDir = 2,
		RightDir = 3,
	}

	/// <summary>
	/// One floating damage number slot. m_tmDamage is the transform of the m_textDamage entry with
	/// the same index.
	/// </summary>
	struct REEL_DAMAGE
	{
		public bool m_bAlive;
		public float m_fAlpha;
		public float m_fTime;
		public float m_fLifeTime;
		public Vector3 m_vPosition;
		public Transform m_tmDamage;
	}

	REEL_DAMAGE[] m_Damage;
	private bool m_bPlaySound;
	private Camera m_OrthoCamera;
	private Transform m_tmInfoFrame;
	private InGameProc m_InGameProc;

	FISHING_INFO_STATE m_eFishingInfoState;
	LINE_DIST_EFFECT m_eLineDistEffect;
	LineDistEffectFunc[] m_delLineDistEffectFunc;

	/// <summary>
	/// Tutorial hook. While set, UpdateTargetFishState runs tutorial logic and calls it every frame
	/// instead of using the normal state-to-animation mapping.
	/// </summary>
	public delegate void DelegateChangeFishStateUI(FIGHTING_CYCLE_STATE eState, PackedSprite fishSprite);
	public DelegateChangeFishStateUI m_delChangeTutFishStateUI;

	// Use this for initialization
	void Start()
	{
		Init();
	}

	void Update()
	{
		// While dismissed, the arrow, HP bar, line text and damage timers all stay frozen.
		if (m_eFishingInfoState == FISHING_INFO_STATE.Dismiss)
		{
			return;
		}

		// The panel state runs first, so on a BringIn frame ResetLineText runs before
		// UpdateLineDist writes the new distance.
		UpdateFishingInfoPanel();
		UpdateTargetFishState();
		UpdateArrowDirState();
		UpdateFishHP();
		UpdateLineDist();
		UpdateDamage();
	}

	void Init()
	{
		m_InGameProc = Singleton<InGameProc>.Instance;

		m_barHP.Value = 1f;

		m_bResetLineWarning = false;

		m_tmInfoFrame = m_spriteInfoFrame.transform;
		// An object tagged OrthoCamera must exist. The info frame is positioned through its
		// camera.
		m_OrthoCamera = GameObject.FindWithTag("OrthoCamera").camera;

		m_tmFishingInfo = m_panelFishingInfo.transform;

		// White fill with a dark outline. The distance warning later recolors only _Color.
		m_textLineDist.renderer.material.SetColor("_Color", Color.white);
		m_textLineDist.renderer.material.SetColor("_OutlineColor", new Color(0.15f, 0.15f, 0.15f));

		m_tmLineText = m_textLineDist.transform;
		m_vOrgTextPos = m_tmLineText.localPosition;

		m_textLineMax.renderer.material.SetColor("_Color", Color.white);
		m_textLineMax.renderer.material.SetColor("_OutlineColor", new Color(0.007f, 0.368f, 0.513f));

		// Three damage slots, so m_textDamage needs at least three entries. Each slot lives 1
		// second, and spawns are at least 1 second apart.
		m_iDamageNum = 3;
		m_fDamageTime = 0f;
		m_fNextDmgTime = 1f;
		m_Damage = new REEL_DAMAGE[m_iDamageNum];

		for (int i = 0; i < m_iDamageNum; i++)
		{
			m_Damage[i].m_bAlive = false;
			m_Damage[i].m_fLifeTime = 1f;
			m_Damage[i].m_tmDamage = m_textDamage[i].transform;
			m_textDamage[i].Hide(true);
		}

		// Keeps the frame 30 px inside each screen edge. Screen.width is read only here.
		m_vScrPosMax = m_vScrPosMin = Vector3.zero;
		m_vScrPosMin.x = 30f;
		m_vScrPosMax.x = Screen.width - 30f;

		m_eArrowDirState = ARROW_DIR_STATE.Invalid;
		m_ePrevCycleState = FIGHTING_CYCLE_STATE.Invalid;

		// Starts hidden. A caller must set another state to show the panel.
		m_panelFishingInfo.Dismiss();

		m_eFishingInfoState = FISHING_INFO_STATE.Dismiss;
		m_eLineDistEffect = LINE_DIST_EFFECT.Idle;

		// Indexed by (int)LINE_DIST_EFFECT. Any new effect value needs an entry here, or
		// UpdateLineDist would invoke an empty slot.
		m_delLineDistEffectFunc = new LineDistEffectFunc[(int)LINE_DIST_EFFECT.Count];
		m_delLineDistEffectFunc[(int)LINE_DIST_EFFECT.Idle] = UpdateLineDistIdle;
		m_delLineDistEffectFunc[(int)LINE_DIST_EFFECT.ScaleUp] = UpdateLineDistScaleUp;
		m_delLineDistEffectFunc[(int)LINE_DIST_EFFECT.ScaleDown] = UpdateLineDistScaleDown;
		m_delLineDistEffectFunc[(int)LINE_DIST_EFFECT.Vibrate] = UpdateLineDistVibrate;
		m_delLineDistEffectFunc[(int)LINE_DIST_EFFECT.End] = UpdateLineDistEnd;

		m_fSumMoveDist = 0f;
		m_fOldMoveDist = 0f;
	}

	/// <summary>
	/// A repeated state is ignored. Dismiss is applied immediately, and other states are only
	/// stored for UpdateFishingInfoPanel to act on next frame. For example, setting BringIn shows
	/// the panel on the next Update, which then switches to Idle.
	/// </summary>
	public void SetFishingInfoState(FISHING_INFO_STATE eState)
	{
		if (m_eFishingInfoState == eState)
		{
			return;
		}

		switch (eState)
		{
			case FISHING_INFO_STATE.Dismiss:
				UpdateFishingInfoDismiss();
				break;
		}
		m_eFishingInfoState = eState;
	}

	void UpdateFishingInfoPanel()
	{
		switch (m_eFishingInfoState)
		{
			case FISHING_INFO_STATE.Idle:
				UpdateFishingInfoIdle();
				break;
			case FISHING_INFO_STATE.BringIn:
				UpdateFishingInfoBringIn();
				break;
			case FISHING_INFO_STATE.Dismiss:
				UpdateFishingInfoDismiss();
				break;
			case FISHING_INFO_STATE.ScaleDown:
				UpdateFishingInfoScaleDown();
				break;
		}
	}

	void UpdateFishingInfoIdle()
	{
	}

	/// <summary>
	/// Runs once: resets scale left over from ScaleDown, re-arms the BigNumber sound, shows the
	/// panel, resets the texts, then moves to Idle.
	/// </summary>
	void UpdateFishingInfoBringIn()
	{
		m_bPlaySound = true;
		m_tmFishingInfo.localScale = Vector3.one;
		m_panelFishingInfo.BringIn();

		ResetLineText();

		SetFishingInfoState(FISHING_INFO_STATE.Idle);
	}

	/// <summary>
	/// Restores the distance text's transform, fills both texts from the lure distance and the
	/// equipped line length, and hides the warning. It also re-localizes the guide labels, sizes
	/// the bars to them, hides them and clears m_bBarActive so the bar animation can run again.
	/// </summary>
	void ResetLineText()
	{
		m_fVibAngleX = m_fVibAngleY = 0f;
		m_tmLineText.localScale = Vector3.one;
		m_tmLineText.localPosition = m_vOrgTextPos;
		m_textLineDist.Text = Localization.GetLengthOfLineDistance(m_InGameProc.m_LureObject.GetVirtualDist());
		m_textLineMax.Text = Localization.GetLengthOfLineDistance(EquipInfo.currentLine.m_fLength);
		m_spriteWarning.Hide(true);
		m_eLineDistEffect = LINE_DIST_EFFECT.Idle;

		m_textLineDistGuide.LocalizedText = Localization.Get("#IngameCurLineDistGuide");
		m_textLineMaxGuide.LocalizedText = Localization.Get("#IngameMaxLineDistGuide");

		// Each bar is sized to its guide text width plus a small margin of 9 or 7 units.
		m_textLineDist_bar.width = m_textLineDistGuide.TotalWidth + 9.0f;
		m_textLineDist_bar.SetCustomMeshResize3x3();
		m_textLineMax_bar.width = m_textLineMaxGuide.TotalWidth + 7.0f;
		m_textLineMax_bar.SetCustomMeshResize3x3();

		m_fSumMoveDist = 0f;
		m_fOldMoveDist = 0f;

		m_textLineDist_bar.Hide(true);
		m_textLineMax_bar.Hide(true);
		m_textLineDistGuide.Hide(true);
		m_textLineMaxGuide.Hide(true);
		m_bBarActive = false;
	}

	void UpdateFishingInfoDismiss()
	{
		// Stops the sound in case a ScaleUp effect is still playing it.
		m_InGameProc.StopEffectSound(INGAME_EFFECT_SOUND.BigNumber);
		m_panelFishingInfo.Dismiss();
	}

	/// <summary>
	/// Shrinks at 2.5 per second, so from scale 1 it takes about 0.4 s. It clamps at 0 and
	/// dismisses. y follows x, and z is untouched.
	/// </summary>
	void UpdateFishingInfoScaleDown()
	{
		Vector3 scale = m_tmFishingInfo.localScale;
		scale.x -= Time.deltaTime * 2.5f;
		if (scale.x < 0f)
		{
			scale.x = 0f;
			SetFishingInfoState(FISHING_INFO_STATE.Dismiss);
		}
		scale.y = scale.x;
		m_tmFishingInfo.localScale = scale;
	}

	/// <summary>
	/// Runs only during hooking, braking and fighting, including their tutorial variants. It
	/// projects the fish, or the line's intersection point, to the screen, clamps x to the margins
	/// and picks an arrow direction. Then it maps the point back through the ortho camera to place
	/// the info frame every frame.
	/// </summary>
	void UpdateArrowDirState()
	{
		Vector3 s_vFishScrPos;
		ARROW_DIR_STATE eDir = m_eArrowDirState;

		switch (m_InGameProc.m_eFishingState)
		{
			case FISHING_STATE.Hooking:
			case FISHING_STATE.TutBraking:
			case FISHING_STATE.Braking:
			case FISHING_STATE.TutFighting:
			case FISHING_STATE.Fighting:
				// Beyond 10.5 virtual distance, the line intersection point is tracked unless the
				// fish is jumping. Closer than that, the fish itself is tracked.
				if (TargetFishInfo.m_fVirtualDist > 10.5f)
				{
					if (TargetFishInfo.m_bJump)
					{
						s_vFishScrPos = m_InGameProc.m_FishObject.GetPosition();
					}
					else
					{
						s_vFishScrPos = m_InGameProc.m_FishLineObject.GetIntersectPt();
					}
				}
				else
				{
					s_vFishScrPos = m_InGameProc.m_FishObject.GetPosition();
				}
				break;
			default:
				return;
		}

		Vector3 newScrPos = Camera.main.WorldToScreenPoint(s_vFishScrPos);
		if (newScrPos.x < m_vScrPosMin.x)
		{
			newScrPos.x = m_vScrPosMin.x;
			eDir = ARROW_DIR_STATE.LeftDir;
		}
		else if (newScrPos.x > m_vScrPosMax.x)
		{
			newScrPos.x = m_vScrPosMax.x;
			eDir = ARROW_DIR_STATE.RightDir;
		}
		else
		{
			eDir = ARROW_DIR_STATE.DownDir;
		}

		// Converted into the ortho camera's world, offset so the frame sits above and left of the
		// point, with z forced to 83.
		Vector3 pos = m_OrthoCamera.ScreenToWorldPoint(newScrPos);
		pos.x -= 6f;
		pos.y += 13.5f;
		pos.z = 83f;
		m_tmInfoFrame.position = pos;

		if (m_eArrowDirState == eDir)
		{
			return;
		}

		// Animation 0 is started at a direction-specific position (0 down, 1 left, 2 right) and
		// paused, so the arrow shows a still image.
		switch (eDir)
		{
			case ARROW_DIR_STATE.DownDir:
				m_spritePoint.PlayAnim(0, 0);
				m_spritePoint.PauseAnim();
				break;
			case ARROW_DIR_STATE.LeftDir:
				m_spritePoint.PlayAnim(0, 1);
				m_spritePoint.PauseAnim();
				break;
			case ARROW_DIR_STATE.RightDir:
				m_spritePoint.PlayAnim(0, 2);
				m_spritePoint.PauseAnim();
				break;
		}

		m_eArrowDirState = eDir;
	}

	void UpdateTargetFishState()
	{
		// Read before any tutorial override, so the hook receives the fish's own state.
		FIGHTING_CYCLE_STATE state = TargetFishInfo.m_eCycleState;

		if (m_delChangeTutFishStateUI != null)
		{
			if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.PostAppear)
			{
				// Tutorial steps force the fish into a fixed cycle state, for example the 3-step
				// cycle while the power zone is shown.
				TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting3StepCycle;
				m_spriteFishState.PlayAnim(2);

				m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
			}
			else if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.PostSummary)
			{
				TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting1StepCycle;
				m_spriteFishState.PlayAnim(0);

				m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
			}
			else if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.PreExPowerZone1)
			{
				TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting1StepCycle;
				m_spriteFishState.PlayAnim(0);

				m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
			}
			else if (UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.PreExPowerZone2 ||
			         UserInfo.eCurrInGamePowerZoneTut == UserInfo.InGamePowerZoneTutorial.ExPowerZone)
			{
				TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting3StepCycle;
				m_spriteFishState.PlayAnim(2);

				m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
			}
			else
			{
				if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ComboSummary)
				{
					TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting1StepCycle;
					m_spriteFishState.PlayAnim(0);

					m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
				}
				else if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.FirstExConsecutiveSpins ||
				         UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.ExConsecutiveSpins ||
				         UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.InduceConsecutiveSpins)
				{
					TargetFishInfo.m_eCycleState = FIGHTING_CYCLE_STATE.Fighting1StepCycle;
					m_spriteFishState.PlayAnim(0);

					m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
				}
				else if (UserInfo.eCurrInGameStunTut == UserInfo.InGameStunTutorial.PreRealFighting)
				{
					m_spriteFishState.PlayAnim(2);

					m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
				}
				else
				{
					m_delChangeTutFishStateUI.Invoke(state, m_spriteFishState);
				}
			}

			// The tutorial path never records m_ePrevCycleState. Once the hook is cleared,
			// comparison resumes from the last state recorded before.
			return;
		}

		if (m_ePrevCycleState == state)
		{
			return;
		}

		// Animation indices: 0, 1 and 2 for the 1-, 2- and 3-step cycles, 3 for groggy or stun, 4
		// for jerk fail or run-away, and 5 paused for a directional jump. Unlisted states leave
		// the sprite as it is but are still recorded.
		switch (state)
		{
			case FIGHTING_CYCLE_STATE.Fighting1StepCycle:
				m_spriteFishState.PlayAnim(0);
				break;
			case FIGHTING_CYCLE_STATE.Fighting2StepCycle:
				m_spriteFishState.PlayAnim(1);
				break;
			case FIGHTING_CYCLE_STATE.Fighting3StepCycle:
				m_spriteFishState.PlayAnim(2);
				break;
			case FIGHTING_CYCLE_STATE.GroggyCycle:
			case FIGHTING_CYCLE_STATE.TempGroggyCycle:
			case FIGHTING_CYCLE_STATE.StunCycle:
				m_spriteFishState.PlayAnim(3);
				break;
			case FIGHTING_CYCLE_STATE.JerkingFail1Cycle:
			case FIGHTING_CYCLE_STATE.JerkingFail2Cycle:
			case FIGHTING_CYCLE_STATE.RunAwayCycle:
				m_spriteFishState.PlayAnim(4);
				break;
			case FIGHTING_CYCLE_STATE.DirectionalJumpCycle:
				m_spriteFishState.PlayAnim(5);
				m_spriteFishState.PauseAnim();
				break;
		}

		m_ePrevCycleState = state;
	}

	void UpdateFishHP()
	{
		// Fraction of HP remaining. For example, 30 of 120 gives a bar value of 0.25.
		m_barHP.Value = TargetFishInfo.m_fCurrHP / TargetFishInfo.m_fHP;
	}

	/// <summary>
	/// UpdateLineDist runs the chosen handler each frame. ScaleUp advances to ScaleDown and then
	/// Vibrate by itself. Vibrate lasts until End is set, and End returns to Idle.
	/// </summary>
	public void SetLineDistEffect(LINE_DIST_EFFECT eEffect)
	{
		m_eLineDistEffect = eEffect;
	}

	/// <summary>
	/// UpdateLineDist starts this every frame while guides are on, but only the first run after
	/// ResetLineText passes the guard. Later runs end after one frame. The working run waits out
	/// braking, shows the bars and guides, holds them for 2 s, pulses their alpha, then fades them
	/// out.
	/// </summary>
	IEnumerator PlayBarAnimation()
	{
		if (m_bBarActive == false)
		{
			m_bBarActive = true;
			bool fadeIn = true;
			int iFadeCnt = 0;

			while (FishingManager.eFishingState == FISHING_STATE.Braking)
			{
				yield return null;
			}

			m_textLineDist_bar.Hide(false);
			m_textLineMax_bar.Hide(false);
			m_textLineMaxGuide.Hide(false);
			m_textLineDistGuide.Hide(false);

			yield return new WaitForSeconds(2.0f);

			// Alpha moves at 2 per second, so each half-pulse takes about 0.5 s. iFadeCnt counts
			// passes above full alpha. Starting from full opacity, the first frame already counts
			// one, giving two visible dips before the final fade.
			while (iFadeCnt < 3)
			{
				if (!fadeIn)
				{
					Color color = m_textLineDist_bar.Color;
					color.a -= Time.deltaTime * 2.0f;
					m_textLineDist_bar.Color = m_textLineMax_bar.Color = m_textLineDistGuide.Color = m_textLineMaxGuide.Color = color;
					if (color.a < 0.0f)
					{
						fadeIn = true;
					}
				}
				else if (fadeIn)
				{
					Color color = m_textLineDist_bar.Color;
					color.a += Time.deltaTime * 2.0f;
					m_textLineDist_bar.Color = m_textLineMax_bar.Color = m_textLineDistGuide.Color = m_textLineMaxGuide.Color = color;
					if (color.a > 1.0f)
					{
						fadeIn = false;
						iFadeCnt++;
					}
				}
				yield return null;
			}

			while (m_textLineDist_bar.Color.a > 0.0f)
			{
				Color color = m_textLineDist_bar.Color;
				color.a -= Time.deltaTime * 2.0f;
				m_textLineDist_bar.Color = m_textLineMax_bar.Color = m_textLineDistGuide.Color = m_textLineMaxGuide.Color = color;
				yield return null;
			}
		}

		yield return null;
	}

	/// <summary>
	/// Writes the fish's current virtual distance. It then handles the guide labels, the near-limit
	/// warning and, last, the active text effect.
	/// </summary>
	void UpdateLineDist()
	{
		m_textLineDist.Text = Localization.GetLengthOfLineDistance(TargetFishInfo.m_fVirtualDist);

		if (OptionInfo.i_IngameGuide < 8)
		{
			m_fSumMoveDist += Mathf.Abs(m_fOldMoveDist - TargetFishInfo.m_fVirtualDist);
		
			Vector3 localPosition = m_textLineDistGuide.transform.localPosition;
			Vector3 localScale = m_tmLineText.localScale;

			// The guide label sits above the distance text. Up to scale 1.2 it uses 1.2 ×
			// BaseHeight, and beyond that BaseHeight × scale, so it clears the enlarged text. At
			// scale 3.5 it sits 3.5 × BaseHeight above the rest y. Effects scale x and y together.
			if (localScale.y <= 1.2f)
			{
				localPosition.y = m_vOrgTextPos.y + m_textLineDist.BaseHeight * 1.2f;
			}
			else
			{
				localPosition.y = m_vOrgTextPos.y + (m_textLineDist.BaseHeight*m_tmLineText.localScale.x);
			}
			m_textLineDistGuide.transform.localPosition = localPosition;

			StartCoroutine("PlayBarAnimation");
		}
		else
		{
			// With the guide option at 8 or more, the bars are hidden and the guide labels are
			// emptied instead.
			m_textLineDist_bar.Hide(true);
			m_textLineMax_bar.Hide(true);
			m_textLineMaxGuide.Text = m_textLineDistGuide.Text = string.Empty;
		}

		UpdateLineDistWarning();
		m_delLineDistEffectFunc[(int)m_eLineDistEffect]();
	}

	void UpdateLineDistIdle()
	{
	}

	/// <summary>
	/// Pauses while the fish jumps. The BigNumber sound plays once per arming of m_bPlaySound.
	/// Growing at 53 per second, the text goes from scale 1 to the cap of 7 in about 0.11 s, then
	/// switches to ScaleDown.
	/// </summary>
	void UpdateLineDistScaleUp()
	{
		if (TargetFishInfo.m_bJump)
		{
			return;
		}

		if (m_bPlaySound)
		{
			m_bPlaySound = false;
			m_InGameProc.PlayEffectSound(INGAME_EFFECT_SOUND.BigNumber);
		}
		
		Vector3 localScale = m_tmLineText.localScale;
		localScale += Vector3.one * (Time.deltaTime * 53f);
		if (localScale.x > 7f)
		{
			localScale = new Vector3(7f, 7f, 1f);
			m_eLineDistEffect = LINE_DIST_EFFECT.ScaleDown;
		}
		m_tmLineText.localScale = localScale;

		Vector3 localPos = m_tmLineText.localPosition;
		m_tmLineText.localPosition = MathUtil.SimpleFeedback(localPos, m_vOrgTextPos, 13f, Time.deltaTime);
	}

	/// <summary>
	/// At 45 per second, going from 7 to 3.5 takes about 0.08 s. At 3.5 it resets the shake angles
	/// and starts Vibrate.
	/// </summary>
	void UpdateLineDistScaleDown()
	{
		Vector3 localScale = m_tmLineText.localScale;
		localScale -= Vector3.one * (Time.deltaTime * 45f);
		if (localScale.x < 3.5f)
		{
			m_fVibAngleX = m_fVibAngleY = 0f;
			localScale = new Vector3(3.5f, 3.5f, 1f);
			m_eLineDistEffect = LINE_DIST_EFFECT.Vibrate;
		}
		m_tmLineText.localScale = localScale;
	}

	/// <summary>
	/// Only z comes from the rest position. x swings within ±2.1 and y within ±0.5, at 43 and 17
	/// radians per second, while the scale stays at 3.5.
	/// </summary>
	void UpdateLineDistVibrate()
	{
		Vector3 vibPos = m_vOrgTextPos;
		m_fVibAngleX += Time.deltaTime * 43f;
		m_fVibAngleY += Time.deltaTime * 17f;
		vibPos.x = Mathf.Sin(m_fVibAngleX) * 2.1f;
		vibPos.y = Mathf.Cos(m_fVibAngleY) * 0.50f;
		m_tmLineText.localPosition = vibPos;
	}

	/// <summary>
	/// At 10 per second, going from 3.5 to 1 takes 0.25 s. It then snaps the text back to rest,
	/// re-arms and stops the sound, and returns to Idle.
	/// </summary>
	void UpdateLineDistEnd()
	{
		Vector3 localScale = m_tmLineText.localScale;
		localScale -= Vector3.one * (Time.deltaTime * 10f);
		if (localScale.x < 1f)
		{
			m_fVibAngleX = m_fVibAngleY = 0f;
			localScale = Vector3.one;
			m_tmLineText.localPosition = m_vOrgTextPos;
			m_bPlaySound = true;
			m_InGameProc.StopEffectSound(INGAME_EFFECT_SOUND.BigNumber);
			m_eLineDistEffect = LINE_DIST_EFFECT.Idle;
		}
		m_tmLineText.localScale = localScale;

		Vector3 localPos = m_tmLineText.localPosition;
		m_tmLineText.localPosition = MathUtil.SimpleFeedback(localPos, m_vOrgTextPos, 13f, Time.deltaTime);
	}

	void UpdateLineDistWarning()
	{
		if (EquipInfo.currentLine == null)
		{
			if (D.L)
			{
				Debug.LogWarning("UpdateLineDistWarning: EquipInfo.currentLine == null");
			}
			return;
		}

		// Fraction of line still unused. With a length of 100 and a distance of 85, 0.15 turns the
		// text yellow, and a distance of 95 gives 0.05, which turns it red. Above 0.2 everything
		// resets. A non-positive length keeps the fraction at 1, so no warning shows.
		float fDist = EquipInfo.currentLine.m_fLength - TargetFishInfo.m_fVirtualDist;
		float fWarningLine = 1f;
		if (EquipInfo.currentLine.m_fLength > 0f)
		{
			fWarningLine = fDist / EquipInfo.currentLine.m_fLength;
		}

		if (fWarningLine > 0.2f)
		{
			ResetLineDistWarning();
			return;
		}

		// Bursts are spaced by fDist × 0.01 seconds, so with 15 units left they come every 0.15 s
		// and grow more frequent near the limit. A negative fDist starts them at once.
		if (m_bFlickering == false)
		{
			m_fFlickerFreq += Time.deltaTime;
			if (m_fFlickerFreq > fDist*0.01f)
			{
				m_bFlickering = true;
			}
		}
		else
		{
			LineTextFlickering();
		}
		m_bResetLineWarning = false;

		if (fWarningLine < 0.2f && fWarningLine > 0.1f)
		{
			m_textLineDist.renderer.material.SetColor("_Color", Color.yellow);
		}

		if (fWarningLine <= 0.1f)
		{
			m_textLineDist.renderer.material.SetColor("_Color", Color.red);
		}
	}

	/// <summary>
	/// Toggles the text and the warning sprite every 0.15 s. After two toggles, hide then show, the
	/// burst ends and the wait before the next one restarts.
	/// </summary>
	void LineTextFlickering()
	{
		m_fFlickerTime += Time.deltaTime;
		if (m_fFlickerTime > 0.15f)
		{
			m_fFlickerTime = 0f;
			bool bHide = !m_textLineDist.IsHidden();
			m_textLineDist.Hide(bHide);
			m_spriteWarning.Hide(bHide);

			m_iFlickerCnt++;
		}

		if (m_iFlickerCnt > 1)
		{
			m_iFlickerCnt = 0;
			m_fFlickerTime = 0f;
			m_fFlickerFreq = 0f;
			m_bFlickering = false;
		}
	}

	/// <summary>
	/// Runs its body once per entry into the safe range. It restores a white, visible text and
	/// hides the warning sprite.
	/// </summary>
	void ResetLineDistWarning()
	{
		if (m_bResetLineWarning)
		{
			return;
		}

		m_bResetLineWarning = true;
		m_iFlickerCnt = 0;
		m_fFlickerTime = 0f;
		m_fFlickerFreq = 0f;

		m_bFlickering = false;
		m_textLineDist.renderer.material.SetColor("_Color", Color.white);
		m_textLineDist.Hide(false);
		m_spriteWarning.Hide(true);
	}

	void ResetDamage(int nIndex)
	{
		m_Damage[nIndex].m_bAlive = true;
		m_Damage[nIndex].m_fAlpha = 1f;
		m_Damage[nIndex].m_fTime = 0f;
		// Every number spawns at the same fixed local position, fully opaque.
		m_Damage[nIndex].m_vPosition = new Vector3(3.8f, 8.5f, 2f);
		m_Damage[nIndex].m_tmDamage.localPosition = m_Damage[nIndex].m_vPosition;
		m_textDamage[nIndex].Hide(false);
	}

	void UpdateDamage()
	{
		// Damage numbers appear only after the in-game tutorial has ended. They pause during
		// GroggyCycle, including their timers.
		if (UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			return;
		}

		if (TargetFishInfo.m_eCycleState == FIGHTING_CYCLE_STATE.GroggyCycle)
		{
			return;
		}

		GenerateDamage();
		DisplayDamage();
	}

	/// <summary>
	/// After at least m_fNextDmgTime seconds, the accumulated FightingProcData.fDamage is truncated
	/// and shown, for example 12.7 as "-12", and then cleared. Values below 1 truncate to 0 and are
	/// left untouched. With no free slot, the timer keeps running, so a spawn happens as soon as
	/// one frees.
	/// </summary>
	void GenerateDamage()
	{
		m_fDamageTime += Time.deltaTime;
	
		if (m_fDamageTime < m_fNextDmgTime)
		{
			return;
		}

		int iDamage = (int)FightingProcData.fDamage;
		if (iDamage <= 0)
		{
			return;
		}

		for (int i = 0; i < m_iDamageNum; i++)
		{
			if (m_Damage[i].m_bAlive)
			{
				continue;
			}

			m_fDamageTime = 0f;

			ResetDamage(i);
			m_textDamage[i].Text = "-" + iDamage.ToString();
			FightingProcData.fDamage = 0f;
		}
	}

	/// <summary>
	/// Each live number rises 10 units per second and fades 2.5 alpha per second, clamped at 0,
	/// until its lifetime elapses and it is hidden.
	/// </summary>
	void DisplayDamage()
	{
		for (int i = 0; i < m_iDamageNum; i++)
		{
			if (m_Damage[i].m_bAlive)
			{
				m_Damage[i].m_fTime += Time.deltaTime;
				if (m_Damage[i].m_fTime > m_Damage[i].m_fLifeTime)
				{
					m_Damage[i].m_bAlive = false;
					m_textDamage[i].Hide(true);
					continue;
				}
				m_Damage[i].m_fTime += Time.deltaTime;
				m_Damage[i].m_fAlpha -= Time.deltaTime*2.5f;
				if (m_Damage[i].m_fAlpha < 0f)
				{
					m_Damage[i].m_fAlpha = 0f;
				}
				m_Damage[i].m_vPosition.y += Time.deltaTime*10f;
				m_Damage[i].m_tmDamage.localPosition = m_Damage[i].m_vPosition;

				Color color = m_textDamage[i].Color;
				color.a = m_Damage[i].m_fAlpha;
				m_textDamage[i].SetColor(color);
			}
		}
	}
}
