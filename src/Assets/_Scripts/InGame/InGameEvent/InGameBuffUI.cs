/*
 * Runs the in-game buff meter: pickup objects from a fixed pool fly along a cubic Bezier curve to
 * an end point, and each arrival adds one buff unit. Reaching the maximum starts a timed buff
 * whose end time is kept in m_dateBuffEnd. Each frame, Update moves live pickups, runs the flash
 * step for the current flash state and refreshes the counter text and bar. When a buff is active,
 * the text shows a countdown; otherwise it shows collected units against the maximum.
 */
using UnityEngine;

public class InGameBuffUI : MonoBehaviour
{
	public UIProgressBar m_barBuff;
	public GameObject m_objEndPos;
	public GameObject m_objCtrlPt01;
	public GameObject m_objCtrlPt02;
	public GameObject m_objBuffMaterial;
	
	public SpriteText	m_textBuffA;
	public SpriteText	m_textBuffB;
	public SpriteText	m_textBuffC;
	
	public GameObject m_objBuffFlash01;
	public GameObject m_objBuffFlash02;
	
	
	private int m_iBuffMax;
	private BUFF_OBJECT[]	m_BuffObject;
	private Vector3[]		m_vBuffCtrlPt;
	private System.DateTime m_dateBuffEnd;
	
	private GameObject	m_objInGameBuffUI;
	private float		m_fBuffFlashTime;
	private BUFF_FLASH_STATE	m_eBuffFlashState;
	private BuffFlashFunc[]		m_delBuffFlashFunc;
	
	
	/// <summary>
	/// Init runs before the delegate table is built; Update indexes that table by the numeric value
	/// of m_eBuffFlashState, so every flash state must map to one of the three slots.
	/// </summary>
	void Start()
	{
		Init();
		m_eBuffFlashState = BUFF_FLASH_STATE.Idle;
		
		m_delBuffFlashFunc = new BuffFlashFunc[3];
		m_delBuffFlashFunc[(int)BUFF_FLASH_STATE.Idle]		= UpdateBuffFlashIdle;
		m_delBuffFlashFunc[(int)BUFF_FLASH_STATE.FlashStart]= UpdateBuffFlashStart;
		m_delBuffFlashFunc[(int)BUFF_FLASH_STATE.FlashEnd]	= UpdateBuffFlashEnd;
	}
	
	
	void Update()
	{
		UpdateBuff();
	}
	
	
	/// <summary>
	/// Builds a pool of ten hidden pickup copies under the InGameBuffUI child; if that child is not
	/// found, no copies are made and m_objInGameBuffUI stays null.
	/// </summary>
	void Init()
	{
		m_iBuffMax = 10;
		
		m_vBuffCtrlPt	= new Vector3[4];
		m_BuffObject	= new BUFF_OBJECT[m_iBuffMax];
		Transform  BuffUI;
		GameObject MainPanelManager		= GameObject.FindWithTag("MainPanelManager");
		Transform  MainPanelManagerT	= MainPanelManager.transform;
		if (UnityUtil.GetChild(MainPanelManagerT, "InGameBuffUI", out BuffUI))
		{
			for (int i = 0; i < m_iBuffMax; i++)
			{
				m_BuffObject[i].objBuffMtrl  = Instantiate(m_objBuffMaterial) as GameObject;
				m_BuffObject[i].tmBuffMtrl   = m_BuffObject[i].objBuffMtrl.transform;
				m_BuffObject[i].tmBuffMtrl.parent = BuffUI.transform;
				m_BuffObject[i].tmBuffMtrl.position = m_objBuffMaterial.transform.position;
				
				m_BuffObject[i].bAlive		 = false;
				m_BuffObject[i].fLerpTime	 = 0;
				m_BuffObject[i].objBuffMtrl.active = false;
			}
			
			m_vBuffCtrlPt[0] = m_objBuffMaterial.transform.position;
			m_objInGameBuffUI = BuffUI.gameObject;
		}
		
		m_vBuffCtrlPt[1] = m_objCtrlPt01.transform.position;
		m_vBuffCtrlPt[2] = m_objCtrlPt02.transform.position;
		m_vBuffCtrlPt[3] = m_objEndPos.transform.position;

		if (m_objInGameBuffUI != null)
			m_objInGameBuffUI.SetActive(false);
		
		// If the saved end date cannot be parsed, the end time becomes now, so the gap below is
		// not positive and the buff starts inactive.
		try
		{
			m_dateBuffEnd = System.DateTime.Parse(UserInfo.Data.m_strBuffEndDate);
		}
		catch(System.Exception)
		{
			m_dateBuffEnd = System.DateTime.Now;
		}
		System.TimeSpan dateDiff = m_dateBuffEnd - System.DateTime.Now;
		float fBuffEndGap = (float)dateDiff.TotalSeconds;
		// The buff resumes only if the time left is positive and at most the full duration plus
		// one second; with a maximum of 10 and 60 seconds per unit, that limit is 601 seconds.
		if (fBuffEndGap > 0.0f && fBuffEndGap < InGameData.fBuffMax * InGameData.fSecPerBuff + 1.0f)//1 sec delay
			InGameData.bBuffActive = true;
		else
			InGameData.bBuffActive = false;
		
		m_fBuffFlashTime = 0.0f;
		m_objBuffFlash01.active = false;
		m_objBuffFlash02.active = false;
	}
	
	/// <summary>
	/// Reuses the first free pool slot; when all ten are in flight, no pickup is spawned.
	/// </summary>
	public void GenerateBuffMaterial()
	{
		for (int i = 0; i < m_iBuffMax; i++)
		{
			if (m_BuffObject[i].bAlive == false)
			{
				m_BuffObject[i].objBuffMtrl.active = true;
				m_BuffObject[i].bAlive		= true;
				m_BuffObject[i].fLerpTime	= 0.0f;
				m_BuffObject[i].tmBuffMtrl.position = m_vBuffCtrlPt[0];
				return;
			}
		}	
	}
	
	/// <summary>
	/// Returns true once the pickup is within 0.1 of the end point; otherwise advances the curve
	/// parameter at 2 per second, which gives about half a second of travel, capped at 1.
	/// </summary>
	bool CollectBuffMaterial(int nIdx)
	{
		Vector3 vMtrlPos = m_BuffObject[nIdx].tmBuffMtrl.position;
		if (MathUtil.IsVector3ValueEqual(vMtrlPos, m_vBuffCtrlPt[3], 0.1f) == true)
		{
			m_BuffObject[nIdx].bAlive = false;
			m_BuffObject[nIdx].objBuffMtrl.active = false;
			UserInfo.Data.m_fBuffAmount++;
			if (InGameData.bBuffActive == true)
				m_dateBuffEnd = m_dateBuffEnd.AddSeconds(InGameData.fSecPerBuff);
			// Reaching the maximum starts or restarts the buff, clamps the amount and sets the end
			// time to a full duration from now.
			if (UserInfo.Data.m_fBuffAmount >= InGameData.fBuffMax)
			{
				if (InGameData.bBuffActive == false)
					InGameData.bBuffActive = true;
				UserInfo.Data.m_fBuffAmount = InGameData.fBuffMax;
				
				m_dateBuffEnd = System.DateTime.Now.AddSeconds(InGameData.fBuffMax * InGameData.fSecPerBuff);
			}
			
			m_fBuffFlashTime = 0.0f;
			
			// The flash runs only while the buff UI is visible.
			if (m_objInGameBuffUI.active == true)
				m_eBuffFlashState = BUFF_FLASH_STATE.FlashStart;
			else
				m_eBuffFlashState = BUFF_FLASH_STATE.Idle;

			return true;
		}
		
		m_BuffObject[nIdx].fLerpTime += Time.deltaTime * 2.0f;
		if (m_BuffObject[nIdx].fLerpTime > 1.0f)
			m_BuffObject[nIdx].fLerpTime = 1.0f;
			
		m_BuffObject[nIdx].tmBuffMtrl.position = MathUtil.LeBezierCurve(m_vBuffCtrlPt, m_BuffObject[nIdx].fLerpTime, 3);
		return false;
	}
	
	void UpdateBuff()
	{
		for (int i = 0; i < m_iBuffMax; i++)
		{
			if (m_BuffObject[i].bAlive == false)
				continue;
				
			CollectBuffMaterial(i);
		}
		
		// Calls the handler for the current flash state: Start shows the first flash for about
		// 0.05 seconds, End shows the second, then the state returns to Idle.
		m_delBuffFlashFunc[(int)m_eBuffFlashState]();
		
		if (InGameData.bBuffActive == true)
		{
			System.TimeSpan dateDiff = m_dateBuffEnd - System.DateTime.Now;
			float fLeftSecond = (float)dateDiff.TotalSeconds;
			// On expiry, the amount is zeroed and the return skips this frame's text and bar
			// refresh.
			if (fLeftSecond < 0.0f)
			{
				InGameData.bBuffActive = false;
				UserInfo.Data.m_fBuffAmount = 0;
				return;
			}
			else
				UserInfo.Data.m_fBuffAmount = (fLeftSecond / InGameData.fSecPerBuff);
			
			m_textBuffA.Text = dateDiff.Minutes.ToString();
			m_textBuffB.Text = ":";
			m_textBuffC.Text = string.Format("{0:00}", dateDiff.Seconds);
		}
		else
		{
			m_textBuffA.Text = string.Format("{0}", (int)UserInfo.Data.m_fBuffAmount);
			m_textBuffB.Text = "/";
			m_textBuffC.Text = InGameData.fBuffMax.ToString();
		}
		m_barBuff.Value = UserInfo.Data.m_fBuffAmount / InGameData.fBuffMax;
	}
	
	void UpdateBuffFlashIdle()
	{
		m_objBuffFlash01.active = false;
		m_objBuffFlash02.active = false;
	}
	
	void UpdateBuffFlashStart()
	{
		m_fBuffFlashTime += Time.deltaTime;
		if (m_fBuffFlashTime > 0.05f)
		{
			m_fBuffFlashTime = 0.0f;
			m_eBuffFlashState = BUFF_FLASH_STATE.FlashEnd;
		}
		
		m_objBuffFlash01.active = true;
		m_objBuffFlash02.active = false;
	}
	
	void UpdateBuffFlashEnd()
	{
		m_fBuffFlashTime += Time.deltaTime;
		if (m_fBuffFlashTime > 0.05f)
		{
			m_fBuffFlashTime = 0.0f;
			m_objBuffFlash01.active = false;
			m_objBuffFlash02.active = false;
			m_eBuffFlashState = BUFF_FLASH_STATE.Idle;
		}
		
		m_objBuffFlash01.active = false;
		m_objBuffFlash02.active = true;
	}
	
	/// <summary>
	/// Requests to show the UI are ignored during the listed fishing states, but hiding always goes
	/// ahead; showing also hides the template and path markers and cancels every pickup in flight.
	/// </summary>
	public void Show(bool bShow)
	{
		if (m_objInGameBuffUI == null)
			return;
		
		switch(FishingManager.eFishingState)
		{
		case FISHING_STATE.TutReady:
		case FISHING_STATE.Ready:
		case FISHING_STATE.Casting:
		case FISHING_STATE.TutWaiting:
		case FISHING_STATE.Waiting:
		case FISHING_STATE.TutLanding:
		case FISHING_STATE.Landing:
		case FISHING_STATE.PostLanding:
		case FISHING_STATE.LineBreaking:
		{
			if (bShow == true)
				return;
		}
		break;
		}
		
		if (bShow == true)
		{
			m_objInGameBuffUI.SetActive(true);
			
			m_objBuffMaterial.active = false;
			m_objCtrlPt01.active = false;
			m_objCtrlPt02.active = false;
			m_objEndPos.active = false;
			
			for (int i = 0; i < m_iBuffMax; i++)
			{
				m_BuffObject[i].bAlive		 = false;
				m_BuffObject[i].objBuffMtrl.active = false;
			}
		}
		else
			m_objInGameBuffUI.SetActive(false);
	}
				
	/// <summary>
	/// Pool slot for one pickup; because it is a struct, its fields are written through the array
	/// element so that changes stay in the pool.
	/// </summary>
	struct BUFF_OBJECT
	{
		public bool		bAlive;
		public float	fLerpTime;
		public Transform	tmBuffMtrl;
		public GameObject	objBuffMtrl;
		
	}
}
