/*
 * Drives the 3D gacha box carousel: three boxes sit on an axis that the player drags sideways to
 * spin in 120-degree steps, and the box at list index 0 is treated as the front box. Pointer
 * events from a block-area button go through a handler table keyed by input state. Update advances
 * any pending snap turn and then runs one step of a small animation state machine (Play, Bomb,
 * Reward, End). Callers set the reward with SetRewardItemInfo and then call PlayAnimation, and the
 * sequence ends in a white-out, an item popup and the reward-complete callback. StopModelAnimation
 * must have run first (Init calls it), since it caches the Animation components and clip lengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gacha3dBoxCamera : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null outside this component's lifetime.
	/// </summary>
	public static Gacha3dBoxCamera	Instance;
	
	public GachaV2UICamera			m_gachaV2UICamera		= null;
	
	/// <summary>
	/// Position and rotation anchors for each box, paired into GachaBoxInfo slots by InitBoxTM; the
	/// Rot transforms get their euler angles overwritten while the carousel turns.
	/// </summary>
	public Transform				m_tmTicketBoxPos		= null;
	public Transform				m_tmGoldBoxPos			= null;
	public Transform				m_tmCashBoxPos			= null;

	public Transform				m_tmTicketBoxRot		= null;
	public Transform				m_tmGoldBoxRot			= null;
	public Transform				m_tmCashBoxRot			= null;

	/// <summary>
	/// Model roots whose first child carries the Animation component read by StopModelAnimation.
	/// </summary>
	public Transform				m_tmTicketBox			= null;
	public Transform				m_tmGoldBox				= null;
	public Transform				m_tmCashBox				= null;


	/// <summary>
	/// Spun about its local Y axis; all three boxes turn with it.
	/// </summary>
	public Transform				m_tmBoxAxis				= null;
	public UIButton					m_btnBlockArea			= null;
	/// <summary>
	/// Chosen by InitBoxTM and refreshed from list index 0 by UpdateFrontBox after each completed
	/// turn; PlayAnimation uses it to pick the clips.
	/// </summary>
	public GachaBoxName				m_eFrontBox				= GachaBoxName.Cash;

	/// <summary>
	/// Added per second to the turn's 0..1 interpolation factor, so a snap turn takes about 1/5.5 ≈
	/// 0.18 s.
	/// </summary>
	private float					m_fBoxAniSpeed			= 5.5f;
	/// <summary>
	/// Taken from the cash box and gold key "ani_open" clips in StopModelAnimationAfter; PlayGacha
	/// times its sounds from the box length and SkipAnimation jumps to these times.
	/// </summary>
	public float					m_fBoxAniLength			= 0.0f;
	public float					m_fKeyAniLength			= 0.0f;
	
	/// <summary>
	/// Parked at local x 3000 by Init and moved to x 0 only when PlayBomb fires it.
	/// </summary>
	public ParticleSystem			m_particleBomb			= null;

	/// <summary>
	/// Box slots in carousel order: index 0 is the front, and each finished turn rotates the list
	/// by one so this stays true.
	/// </summary>
	List<GachaBoxInfo>				m_listBoxTm				= null;

	// sound
	SoundObject						m_SoundObject			= null;

	/// <summary>
	/// Must be set through SetRewardItemInfo before the sequence reaches ShowItemInfo.
	/// </summary>
	private string					m_strRewardId			= null;
	private string					m_strRewardAttr			= null;
	private int						m_iRewardCnt			= 0;

	private Vector3					m_vPressPtr				= Vector3.zero;
	private Vector3					m_vPtr					= Vector3.zero;
	/// <summary>
	/// Y angles of the axis in degrees: multiples of 120 between turns (wrapped to 0 at ±360),
	/// while the target also tracks the live drag angle.
	/// </summary>
	private Vector3					m_vCurrAngle			= Vector3.zero;
	private Vector3					m_vTargetAngle			= Vector3.zero;
	/// <summary>
	/// Each box's resting yaw; during a turn two boxes move away from it by up to the 45 degrees in
	/// m_vLocalTargetAngle.
	/// </summary>
	private Vector3					m_vDefaultBoxAngle		= new Vector3(0.0f, 180.0f, 0.0f);
	private Vector3					m_vLocalTargetAngle		= new Vector3(0.0f, 45.0f, 0.0f);

	/// <summary>
	/// The 120-degree sector the axis was in when the press began; PlayBoxRotation steps one sector
	/// away from it.
	/// </summary>
	private int						m_iDiv					= 0;

	/// <summary>
	/// Indexed by the enum value, so both arrays hold Total entries and every state needs a
	/// handler.
	/// </summary>
	private DelegateInput[]			m_delInput				= null;
	private InputState				m_eCurrInputState		= InputState.Invalid;
	private InputState				m_ePrevInputState		= InputState.Invalid;

	private Animation				m_aniCashBox			= null;
	private Animation				m_aniTicketBox			= null;
	private Animation				m_aniGoldBox			= null;
	private Animation				m_aniCurrBox			= null;
	public Animation				m_aniKeyHalo			= null;

	private Animation				m_aniBasicKey			= null;
	private Animation				m_aniGoldKey			= null;
	private Animation				m_aniCashKey			= null;
	private Animation				m_aniCurrKey			= null;

	public Transform				m_tmBasicKey			= null;
	public Transform				m_tmGoldKey				= null;
	public Transform				m_tmCashKey				= null;

	/// <summary>
	/// While either flag is set, Update advances the matching turn and press, drag and release are
	/// ignored.
	/// </summary>
	private bool					m_bLeftAni				= false;
	private bool					m_bRightAni				= false;

	private float					m_fBoxAniElapsedTime	= 0.0f;

	private GachaAniState			m_eAniState				= GachaAniState.Invalid;
	private DelegateGachaAni[]		m_delGachaAni			= null;
	public DelegateRewardComplete	m_delRewardComplete		= null;

	private float					m_fElapsedTime			= 0.0f;

	/// <summary>
	/// True from a press until the drag commits to a turn or the pointer is released; a drag while
	/// it is cleared is not dispatched.
	/// </summary>
	private bool					m_bDragMode				= false;
	private float					m_fDragDist				= 0.0f;

	/// <summary>
	/// Limits the shake sound to one play per gacha; cleared in EndGacha.
	/// </summary>
	private bool					m_bPlayShakeSound		= false;
	
	private void Awake()
    {
		Instance = this;
    }
	
	private void OnDestroy()
    {
		Instance = null;
    }

	private void Start()
	{
		PluginManager.Instance.HideLoading();

		Init();
	}

	private void InitBoxTM()
	{
		m_listBoxTm = new List<GachaBoxInfo>();

		GachaBoxInfo boxInfo = null;
		List<GachaBoxTmData> tmDatas = new List<GachaBoxTmData>();
		GachaBoxTmData tmData = null;

		// Three fixed slots: front at z -1.1 facing 180 degrees, left and right at x ∓0.9, z 0.5,
		// turned 45 degrees inward (135 and 225).
		tmData = new GachaBoxTmData("Front", new Vector3(0.0f, 0.0f, -1.1f), Quaternion.Euler(0.0f, 180.0f, 0.0f));
		tmDatas.Add(tmData);
		tmData = new GachaBoxTmData("Left", new Vector3(-0.9f, 0.0f, 0.5f), Quaternion.Euler(0.0f, 135.0f, 0.0f));
		tmDatas.Add(tmData);
		tmData = new GachaBoxTmData("Right", new Vector3(0.9f, 0.0f, 0.5f), Quaternion.Euler(0.0f, 225.0f, 0.0f));
		tmDatas.Add(tmData);

		// While a quest in the "gacha" category is in progress, the ticket box starts in front;
		// otherwise the cash box does, and the other two fill the left and right slots in order.
		bool bIsAdv = QuestInfo.Instance.CheckDoingQuestCategory("gacha");
		if (bIsAdv)
		{
			m_eFrontBox = GachaBoxName.Ticket;
			boxInfo = new GachaBoxInfo("Ticket", m_tmTicketBoxPos, m_tmTicketBoxRot, tmDatas[0]); 
			m_listBoxTm.Add(boxInfo);
			boxInfo = new GachaBoxInfo("Gold", m_tmGoldBoxPos, m_tmGoldBoxRot, tmDatas[1]); 
			m_listBoxTm.Add(boxInfo);
			boxInfo = new GachaBoxInfo("Cash", m_tmCashBoxPos, m_tmCashBoxRot, tmDatas[2]); 
			m_listBoxTm.Add(boxInfo);
		}
		else
		{
			m_eFrontBox = GachaBoxName.Cash;
			boxInfo = new GachaBoxInfo("Cash", m_tmCashBoxPos, m_tmCashBoxRot, tmDatas[0]); 
			m_listBoxTm.Add(boxInfo);
			boxInfo = new GachaBoxInfo("Ticket", m_tmTicketBoxPos, m_tmTicketBoxRot, tmDatas[1]); 
			m_listBoxTm.Add(boxInfo);
			boxInfo = new GachaBoxInfo("Gold", m_tmGoldBoxPos, m_tmGoldBoxRot, tmDatas[2]); 
			m_listBoxTm.Add(boxInfo);
		}
	}

	private void Init()
	{
		// Moves the bomb particle far to the side so it stays out of view until PlayBomb brings it
		// back.
		Vector3 v = m_particleBomb.transform.localPosition;
		v.x = 3000.0f;
		m_particleBomb.transform.localPosition = v;

		InitBoxTM();

		m_gachaV2UICamera.UpdateUI();

		// Starting with the previous state at Release means a release arriving before any press is
		// dropped by DelegateBoxArea.
		m_ePrevInputState = m_eCurrInputState = InputState.Release;

		// Caches the Animation components and clip lengths that PlayAnimation and SkipAnimation
		// rely on, and poses every model at its first frame.
		StopModelAnimation();

		m_btnBlockArea.AddInputDelegate(DelegateBoxArea);

		m_eAniState = GachaAniState.Invalid;
		// Update and DelegateBoxArea index these tables directly with the current state.
		m_delGachaAni = new DelegateGachaAni[(int)(GachaAniState.Total)];
		m_delGachaAni[(int)(GachaAniState.Invalid)] = Invalid;
		m_delGachaAni[(int)(GachaAniState.Play)] = PlayGacha;
		m_delGachaAni[(int)(GachaAniState.Bomb)] = PlayBomb;
		m_delGachaAni[(int)(GachaAniState.Reward)] = PlayReward;
		m_delGachaAni[(int)(GachaAniState.End)] = EndGacha;

		m_delInput = new DelegateInput[(int)(InputState.Total)];
		m_delInput[(int)(InputState.Invalid)] = InputInvalid;
		m_delInput[(int)(InputState.Press)] = InputPress;
		m_delInput[(int)(InputState.Drag)] = InputDrag;
		m_delInput[(int)(InputState.Release)] = InputRelease;

		// sound obj
		GameObject soundDummyObj = new GameObject();
		// A separate host object for this scene's effect sounds.
		soundDummyObj.name = "SoundDummyObject";
		UnityUtil.SetTag(soundDummyObj.transform, soundDummyObj.name, "Sound");
		m_SoundObject = soundDummyObj.AddComponent<SoundObject>();
		m_SoundObject.Init(SCENE_PROC.Gacha);
	}
	
	private void Update()
	{
		// Left takes precedence; only one turn runs at a time because new gestures are blocked
		// while either flag is set.
		if (m_bLeftAni == true)
		{
			RotateLeft(true);
		}
		else if (m_bRightAni == true)
		{
			RotateRight(true);
		}
		// One step of the animation state machine; in Invalid this does nothing.
		m_delGachaAni[(int)m_eAniState]();
	}
	
	/// <summary>
	/// Turns raw pointer events into input states and dispatches through m_delInput. Events are
	/// dropped while more than one touch is down, and press, drag and release are ignored while the
	/// gacha animation runs or a turn is in progress.
	/// </summary>
	void DelegateBoxArea(ref POINTER_INFO ptr)	
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		if (ptr.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE)
		{
			return;
		}

		// A tap during the gacha animation skips straight to the bomb step; both states are reset,
		// so the dispatch below goes to the empty handler.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (m_bLeftAni == true || m_bRightAni == true)
			{
				return;
			}

			m_vPressPtr = ptr.devicePos;
			if (m_eAniState != GachaAniState.Invalid)
			{
				SkipAnimation();
			}

			m_eCurrInputState = InputState.Invalid;
	        m_ePrevInputState = InputState.Invalid;
		}
	    else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
	    {
		}
	    else if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS)
	    {
			if (m_eAniState != GachaAniState.Invalid)
			{
				return;
			}
			if (m_bLeftAni == true || m_bRightAni == true)
			{
				return;
			}

	        m_eCurrInputState = InputState.Press;
			m_bDragMode = true;
	    }
	    else if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
	    {
			if (m_eAniState != GachaAniState.Invalid)
			{
				return;
			}
			if (m_bLeftAni == true || m_bRightAni == true)
			{
				return;
			}
			// The state is set even with drag mode off, but the handler only runs while the press
			// is still in drag mode.
			m_eCurrInputState = InputState.Drag;

			if (m_bDragMode == false)
			{
				return;
			}
	    }
	    else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE ||
	             ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
	    {
			if (m_eAniState != GachaAniState.Invalid)
			{
				return;
			}
			if (m_bLeftAni == true || m_bRightAni == true)
			{
				return;
			}
			m_eCurrInputState = InputState.Release;

			// A release right after another release is dropped, so the snap turn starts only once
			// per gesture.
			if (m_ePrevInputState == InputState.Release)
			{
				return;
			}
	    }

		// The state is cleared after dispatch; the early returns above skip both the dispatch and
		// this reset.
		m_delInput[(int)m_eCurrInputState](ref ptr);
	    m_eCurrInputState = InputState.Invalid;
	}
	
	private void InputInvalid(ref POINTER_INFO ptr)
	{

	}

	private void InputPress(ref POINTER_INFO ptr)
	{
	    m_vPressPtr = ptr.devicePos;
        m_vPtr = m_vPressPtr;
		m_fDragDist = 0.0f;
		
		m_ePrevInputState = InputState.Press;
		
		// The cast truncates toward zero: 240 gives sector 2, -240 gives -2, and an angle of 130
		// gives 1.
		m_iDiv = (int)(m_vCurrAngle.y / 120.0f);
		
		if (D.L)
		{
			Debug.Log("input curr angle y : " + m_vCurrAngle.y + ", div : " + m_iDiv);
		}
	}
	private void InputDrag(ref POINTER_INFO ptr)
	{
		// Accumulated horizontal travel since the press; the axis turns 0.2 degrees per pixel
		// against the finger, e.g. 50 px right from 120 degrees targets 110.
		m_fDragDist += ptr.devicePos.x - m_vPtr.x;
		m_vTargetAngle.y = -m_fDragDist * 0.2f + m_vCurrAngle.y;
		m_ePrevInputState = InputState.Drag;
		m_vPtr = ptr.devicePos;

		// Past 60 px (12 degrees) the drag commits: drag mode ends, so the rest of this gesture
		// does nothing, and the snap turn starts.
		if (Mathf.Abs(m_fDragDist) > 60.0f)
		{
			if (D.L)
			{
				Debug.Log("m_bDragMode false");
			}
			m_SoundObject.PlayEffectSound(GACHA_EFFECT_SOUND.Turn);
			m_bDragMode = false;
			PlayBoxRotation();
		}
		else
		{
			UpdateDragBox();
		}
		m_gachaV2UICamera.HideGuideArrow();
	}

	private void InputRelease(ref POINTER_INFO ptr)
	{
		// A drag that already committed to a turn leaves nothing for release to do.
		if (m_bDragMode == false)
		{
			if (D.L)
			{
				Debug.Log("Aready ani");
			}
			return;
		}

		// A release before the 60 px threshold still snaps a full sector in the drag's direction;
		// zero distance takes the right-turn branch.
		PlayBoxRotation();
		m_fDragDist = 0.0f;
		m_ePrevInputState = InputState.Release;
		m_eCurrInputState = InputState.Invalid;
		m_vPressPtr = ptr.devicePos;
		m_bDragMode = false;
	}

	/// <summary>
	/// Turns the drag into a 120-degree snap: a leftward drag (negative distance) targets the next
	/// sector up, otherwise the next sector down, and the turn starts from the angle the drag had
	/// reached. Example: at 0 degrees (sector 0) a -70 px drag leaves the target at 14, so the turn
	/// runs from 14 to 120. Input stays locked until the turn finishes.
	/// </summary>
	private void PlayBoxRotation()
	{
		SoundManager.Instance.PlayUISound(UI_SOUND.ButtonSlide);
		
		if (m_fDragDist < 0.0f) 
		{
			float tx = m_vTargetAngle.y;
			m_vTargetAngle.y = m_iDiv * 120.0f + 120.0f;
			if (D.L)
			{
				Debug.Log("CurrY : " + m_vCurrAngle.y + ", TargetY : " + m_vTargetAngle.y);
			}
			m_vCurrAngle.y = tx;
			
			m_bLeftAni = true;

		    UIManager.SafeLockInput();
		}
	    else
		{
			float tx2 = m_vTargetAngle.y;
			m_vTargetAngle.y = m_iDiv * 120.0f - 120.0f;
			if (D.L)
			{
				Debug.Log("CurrY : " + m_vCurrAngle.y + ", TargetY : " + m_vTargetAngle.y);
			}
			m_vCurrAngle.y = tx2;

			m_bRightAni = true;

		    UIManager.SafeLockInput();
		}
	}

    private void UpdateDragBox()
    {
		// A factor of 1 makes the Lerp return the target, so the axis follows the drag with no
		// smoothing.
		m_tmBoxAxis.localRotation = Quaternion.Euler(Vector3.Lerp(m_vCurrAngle, m_vTargetAngle, 1.0f));
	}

    private void UpdateFrontBox()
    {
		GachaBoxInfo boxInfo = m_listBoxTm[0];
		// Compared case-insensitively; a name matching none of the three leaves m_eFrontBox
		// unchanged.
		if (string.Compare(boxInfo.m_strGachaBoxName, "ticket", true) == 0)
		{
			m_eFrontBox = GachaBoxName.Ticket;
		}
		else if (string.Compare(boxInfo.m_strGachaBoxName, "gold", true) == 0)
		{
			m_eFrontBox = GachaBoxName.Gold;
		}
		else if (string.Compare(boxInfo.m_strGachaBoxName, "cash", true) == 0)
		{
			m_eFrontBox = GachaBoxName.Cash;
		}
	}

    /// <summary>
    /// With bAuto it advances a leftward turn by one frame; without it, it snaps the axis to the
    /// target and returns without finishing. While turning, list index 0 gets the default yaw minus
    /// an offset growing to 45 degrees and index 1 the default plus it, while index 2 stays at the
    /// default. On the last frame it unlocks input; unless start and target are within 10 degrees,
    /// it settles on the target, wraps 360 to 0 and moves the last entry to the front.
    /// </summary>
    public void RotateLeft(bool bAuto)
    {
		if (m_tmBoxAxis == null)
		{
			return;
		}

		Vector3 vAxisAngle = Vector3.zero;

		if (bAuto == true)
		{
			m_fBoxAniElapsedTime += m_fBoxAniSpeed * Time.deltaTime;
			// Vector3.Lerp clamps its factor to 0..1, so overshooting 1 in this frame still lands
			// exactly on the target.
			m_tmBoxAxis.localRotation = Quaternion.Euler (Vector3.Lerp (m_vCurrAngle, m_vTargetAngle, m_fBoxAniElapsedTime));
			
			vAxisAngle = Vector3.Lerp(Vector3.zero, m_vLocalTargetAngle, m_fBoxAniElapsedTime);

			m_listBoxTm[0].GetRotTM().eulerAngles = m_vDefaultBoxAngle - vAxisAngle;
			m_listBoxTm[1].GetRotTM().eulerAngles = m_vDefaultBoxAngle + vAxisAngle;
			m_listBoxTm[2].GetRotTM().eulerAngles = m_vDefaultBoxAngle;
		}
		else
		{
			m_tmBoxAxis.localRotation = Quaternion.Euler(Vector3.Lerp(m_vCurrAngle, m_vTargetAngle, 1.0f));
			return;
		}
  
		// Clamping to exactly 1 is what lets the equality check below find the last frame.
		if (m_fBoxAniElapsedTime > 1.0f)
		{
			m_fBoxAniElapsedTime = 1.0f;
		}
		if (m_fBoxAniElapsedTime == 1.0f)
		{
			PluginManager.LockInputTimer(0.05f);
		    m_bLeftAni = false;
		    UIManager.SafeUnlockInput();
			m_fBoxAniElapsedTime = 0.0f;

			m_gachaV2UICamera.ShowGuideArrow();
			// A turn under 10 degrees ends without changing the slots or m_vCurrAngle.
			if (Mathf.Abs(m_vCurrAngle.y - m_vTargetAngle.y) < 10.0f)
			{
				return;
			}

			m_tmBoxAxis.localRotation = Quaternion.Euler(m_vTargetAngle);
			// The transform is set before wrapping, and 360 and 0 give the same pose; the reset
			// keeps the angles bounded.
			if (m_vTargetAngle.y >= 360.0f)
			{
				m_vTargetAngle = Vector3.zero;
			}
			m_vCurrAngle = m_vTargetAngle;
			
			GachaBoxInfo boxInfo = m_listBoxTm[2];
			m_listBoxTm.RemoveAt(2);
			m_listBoxTm.Insert(0, boxInfo);
			
			UpdateFrontBox();

            m_gachaV2UICamera.UpdateUI();
		}
	}

    /// <summary>
    /// Mirror of RotateLeft for a rightward turn: index 0 gets the default yaw plus the offset and
    /// index 2 the default minus it, completion wraps at -360, and the first entry moves to the
    /// end. Here the path without bAuto does not return early, and the axis is set to the target
    /// before the 10-degree check.
    /// </summary>
    public void RotateRight(bool bAuto)
    {
		if (m_tmBoxAxis == null)
		{
			return;
		}

		Vector3 vAxisAngle = Vector3.zero;

		if (bAuto == true)
		{
			m_fBoxAniElapsedTime += m_fBoxAniSpeed * Time.deltaTime;
			m_tmBoxAxis.localRotation = Quaternion.Euler (Vector3.Lerp (m_vCurrAngle, m_vTargetAngle, m_fBoxAniElapsedTime));
			
			vAxisAngle = Vector3.Lerp(Vector3.zero, m_vLocalTargetAngle, m_fBoxAniElapsedTime);

			m_listBoxTm[0].GetRotTM().eulerAngles = m_vDefaultBoxAngle + vAxisAngle;
			m_listBoxTm[1].GetRotTM().eulerAngles = m_vDefaultBoxAngle;
			m_listBoxTm[2].GetRotTM().eulerAngles = m_vDefaultBoxAngle - vAxisAngle;
		}
		else
		{
			m_tmBoxAxis.localRotation = Quaternion.Euler(Vector3.Lerp(m_vCurrAngle, m_vTargetAngle, 1.0f));
		}

		if (m_fBoxAniElapsedTime > 1.0f)
		{
			m_fBoxAniElapsedTime = 1.0f;
		}
		if (m_fBoxAniElapsedTime == 1.0f)
		{
			PluginManager.LockInputTimer(0.1f);
		    m_bRightAni = false;
		    UIManager.SafeUnlockInput();
			m_fBoxAniElapsedTime = 0.0f;

			m_gachaV2UICamera.ShowGuideArrow();
				
			m_tmBoxAxis.localRotation = Quaternion.Euler(m_vTargetAngle);
			if (Mathf.Abs(m_vCurrAngle.y - m_vTargetAngle.y) < 10.0f)
			{
				return;
			}

			if (m_vTargetAngle.y <= -360.0f)
			{
				m_vTargetAngle = Vector3.zero;
			}
			m_vCurrAngle = m_vTargetAngle;
			
			GachaBoxInfo boxInfo = m_listBoxTm[0];
			m_listBoxTm.RemoveAt(0);
			m_listBoxTm.Add(boxInfo);

			UpdateFrontBox();

            m_gachaV2UICamera.UpdateUI();
		}
	}

	/// <summary>
	/// Jumps the open clips of the current box, key and halo to their end by setting the time,
	/// sampling once and disabling the state, then goes straight to Bomb. It relies on
	/// PlayAnimation having chosen m_aniCurrBox and m_aniCurrKey, which holds because taps only
	/// skip while the state is not Invalid.
	/// </summary>
	private void SkipAnimation()
	{
		string aniName = "ani_open";
		string keyAniName = "ani_scamper";

		m_aniCurrBox[aniName].time = m_fBoxAniLength;
		m_aniCurrBox[aniName].enabled = true;
		m_aniCurrBox.Sample();
		m_aniCurrBox[aniName].enabled = false;

		m_aniCurrKey.Play(aniName);
		m_aniCurrKey[aniName].time = m_fKeyAniLength;
		m_aniCurrKey[aniName].enabled = true;
		m_aniCurrKey.Sample();
		m_aniCurrKey[aniName].enabled = false;

		m_aniKeyHalo[keyAniName].time = m_fKeyAniLength;
		m_aniKeyHalo[keyAniName].enabled = true;
		m_aniKeyHalo.Sample();
		m_aniKeyHalo[keyAniName].enabled = false;

		m_SoundObject.PlayEffectSound(GACHA_EFFECT_SOUND.Shine);

		m_eAniState = GachaAniState.Bomb;
	}

    #region UPDATE_ANIMATION
    private void Invalid()
	{
		
	}

    /// <summary>
    /// With a 3 s box clip, the shake sound plays once after 1.98 s, and after 2.55 s the shine
    /// sound plays and the bomb step starts.
    /// </summary>
    private void PlayGacha()
    {
        m_fElapsedTime += Time.deltaTime;

		if (m_bPlayShakeSound == false)
		{
			if (m_fElapsedTime > m_fBoxAniLength * 0.66f)
			{
				PlayShakeBoxSound();
			}
		}

        if (m_fElapsedTime > m_fBoxAniLength * 0.85f)
        {
			m_SoundObject.PlayEffectSound(GACHA_EFFECT_SOUND.Shine);

			m_eAniState = GachaAniState.Bomb;
        }
    }

	private void PlayShakeBoxSound()
	{
		m_bPlayShakeSound = true;
		m_SoundObject.PlayEffectSound(GACHA_EFFECT_SOUND.ShakeBox);
	}

    /// <summary>
    /// Lasts one frame: brings the particle into view at x 0 and plays it.
    /// </summary>
    private void PlayBomb()
    {
		Vector3 v = m_particleBomb.transform.localPosition;
		v.x = 0.0f;
		m_particleBomb.transform.localPosition = v;
		m_particleBomb.Play();

        m_eAniState = GachaAniState.Reward;
    }

    private void PlayReward()
    {
        // The state moves to End at once; the state machine does not wait for the coroutine.
        StartCoroutine(PlayRewardAfter());

		m_eAniState = GachaAniState.End;
    }

    /// <summary>
    /// After 0.1 s the white-out comes in, 0.3 s later the item popup opens behind it, and after
    /// another 0.1 s the white-out is dismissed and the completion callback runs if one is set.
    /// </summary>
    System.Collections.IEnumerator PlayRewardAfter()
    {
        yield return new WaitForSeconds(0.1f);
        m_gachaV2UICamera.m_whiteOutPanel.BringIn();
        yield return new WaitForSeconds(0.3f);
        ShowItemInfo();
        yield return new WaitForSeconds(0.1f);
        m_gachaV2UICamera.m_whiteOutPanel.Dismiss();

		if (m_delRewardComplete != null)
		{
		    m_delRewardComplete();
		}
    }

    /// <summary>
    /// Resets for the next gacha; the elapsed time is cleared here, not when Play starts.
    /// </summary>
    private void EndGacha()
    {
        m_fElapsedTime = 0.0f;
		m_eAniState = GachaAniState.Invalid;
		m_bPlayShakeSound = false;
    }
    #endregion

    #region PLAY SEQUENCE
    public void SetRewardItemInfo(string strId, int iCount, string strAttr)
    {
		if (D.L)
		{
			Debug.Log("item id : " + strId);
		}
		m_strRewardId = strId;
        m_iRewardCnt = iCount;
        m_strRewardAttr = strAttr;
    }

    /// <summary>
    /// Rods and reels get the option popup and other items the detail popup; both close handlers
    /// put the models back at their first frame, refresh and show the key info, lock input for 0.3
    /// s and check quest completion. The 1 s lock covers the popup opening.
    /// </summary>
    void ShowItemInfo()
    {
        if (GameData.IsRod(m_strRewardId)||
            GameData.IsReel(m_strRewardId))
        {
            // show popup
            PopupRodOptionCamera popup = PopupRodOptionCamera.Show(delegate(bool select)
                {
					StopModelAnimation();

                    m_gachaV2UICamera.UpdateKeyInfoUI();
                    m_gachaV2UICamera.ShowKeyInfoUI();

                    PluginManager.LockInputTimer(0.3f);
                    UserInfo.CheckQuestCompleteAndShow();
                });

            popup.m_uitype = PopupRodOptionCamera.UIType.Gacha;
            popup.m_item_id = m_strRewardId;
            popup.m_rodoption = m_strRewardAttr;
        }
        else
        {
            PopupItemDetailCamera popup = PopupItemDetailCamera.Instantiate();
            popup.m_delHide = delegate(PopupItemDetailCamera p)
            {
				StopModelAnimation();

                m_gachaV2UICamera.UpdateKeyInfoUI();
                m_gachaV2UICamera.ShowKeyInfoUI();

                PluginManager.LockInputTimer(0.3f);

                UserInfo.CheckQuestCompleteAndShow();
            };
            popup.Show(m_strRewardId, m_iRewardCnt, -1, m_strRewardAttr, Box.MyKit);
            popup.ShowParticle();
        }
        PluginManager.LockInputTimer(1.0f);
    }

	/// <summary>
	/// Starts the open sequence for the current front box, with the ticket box paired to the basic
	/// key; clips come from StopModelAnimation's cache, and PlayGacha times the rest.
	/// </summary>
	public void PlayAnimation()
	{
		m_eAniState = GachaAniState.Play;

		if (D.L)
		{
			Debug.Log("PlayAnimation : " + m_eFrontBox);
		}
		switch (m_eFrontBox)
		{
		case GachaBoxName.Ticket:
			m_aniCurrBox = m_aniTicketBox;
			m_aniCurrKey = m_aniBasicKey;
			break;
		case GachaBoxName.Gold:
			m_aniCurrBox = m_aniGoldBox;
			m_aniCurrKey = m_aniGoldKey;
			break;
		case GachaBoxName.Cash:
			m_aniCurrBox = m_aniCashBox;
			m_aniCurrKey = m_aniCashKey;
			break;
		}

		m_SoundObject.PlayEffectSound(GACHA_EFFECT_SOUND.Open);

		m_aniCurrBox.Play();
		m_aniCurrKey.Play("ani_open");
		m_aniKeyHalo.Play();
	}

	/// <summary>
	/// Reads the Animation components again from the first child of each model root on every call.
	/// </summary>
	private void StopModelAnimation()
	{
		m_aniCashBox	= m_tmCashBox.GetChild(0).animation;
		m_aniTicketBox	= m_tmTicketBox.GetChild(0).animation;
		m_aniGoldBox	= m_tmGoldBox.GetChild(0).animation;

		m_aniCashKey	= m_tmCashKey.GetChild(0).animation;
		m_aniGoldKey	= m_tmGoldKey.GetChild(0).animation;
		m_aniBasicKey	= m_tmBasicKey.GetChild(0).animation;

		StartCoroutine(StopModelAnimationAfter());
	}

	/// <summary>
	/// StartCoroutine runs this body at once up to the yield, so poses and clip lengths are set
	/// before StopModelAnimation returns. Each clip is played, set to normalized time 0, sampled
	/// and disabled, leaving every box and key frozen at its first frame.
	/// </summary>
	System.Collections.IEnumerator StopModelAnimationAfter()
	{
		m_aniKeyHalo.Stop();

		string strAni = "ani_open";
		m_aniCashBox.Play(strAni);
		m_aniTicketBox.Play(strAni);
		m_aniGoldBox.Play(strAni);
		m_aniCashKey.Play(strAni);
		m_aniBasicKey.Play(strAni);
		m_aniGoldKey.Play(strAni);

		m_aniCashBox[strAni].normalizedTime = 0.0f;
		m_aniCashBox[strAni].enabled = true;
		m_aniCashBox.Sample();
		m_aniCashBox[strAni].enabled = false;

		m_aniGoldBox[strAni].normalizedTime = 0.0f;
		m_aniGoldBox[strAni].enabled = true;
		m_aniGoldBox.Sample();
		m_aniGoldBox[strAni].enabled = false;

		m_aniTicketBox[strAni].normalizedTime = 0.0f;
		m_aniTicketBox[strAni].enabled = true;
		m_aniTicketBox.Sample();
		m_aniTicketBox[strAni].enabled = false;

		m_aniCashKey[strAni].normalizedTime = 0.0f;
		m_aniCashKey[strAni].enabled = true;
		m_aniCashKey.Sample();
		m_aniCashKey[strAni].enabled = false;

		m_aniGoldKey[strAni].normalizedTime = 0.0f;
		m_aniGoldKey[strAni].enabled = true;
		m_aniGoldKey.Sample();
		m_aniGoldKey[strAni].enabled = false;

		m_aniBasicKey[strAni].normalizedTime = 0.0f;
		m_aniBasicKey[strAni].enabled = true;
		m_aniBasicKey.Sample();
		m_aniBasicKey[strAni].enabled = false;

		m_fBoxAniLength = m_aniCashBox[strAni].length;
		m_fKeyAniLength = m_aniGoldKey[strAni].length;

		yield return null;
	}
	#endregion


	private delegate void DelegateInput(ref POINTER_INFO ptr);
	/// <summary>
	/// Total counts the real states and sizes the handler arrays.
	/// </summary>
	private enum InputState			{Invalid = 0, Press, Drag, Release,	 Total,};

	private delegate void DelegateGachaAni();
	private enum GachaAniState		{Invalid = 0, Play, Bomb, Reward, End,	 Total};

	public delegate void DelegateRewardComplete();

	/// <summary>
	/// Holds a named slot with its position and rotation.
	/// </summary>
	private class BoxTmData
	{
		string			m_strBoxPos = "";
		Vector3			m_vPos = Vector3.zero;
		Quaternion		m_qtRot = Quaternion.Euler(0.0f, 0.0f, 0.0f);

		public BoxTmData()
		{
			
		}
		
		public BoxTmData(string strBoxPos, Vector3 vPos, Quaternion qtRot)
		{
			m_strBoxPos = strBoxPos;
			m_vPos = vPos;
			m_qtRot = qtRot;
		}

		public Vector3 GetPos()
		{
			return m_vPos;
		}
		public Quaternion GetRot()
		{
			return m_qtRot;
		}
	}
}
