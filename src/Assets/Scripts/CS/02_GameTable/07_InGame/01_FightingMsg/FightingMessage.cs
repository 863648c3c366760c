/*
 * Shows short fight messages in three panel slots, Top, Middle and Bottom, each driven by its own
 * small state machine. ShowFightingMessage picks a slot, sets its localized text, plays sounds and
 * marks the slot BringIn. It then applies the stun damage for that message, with equipment
 * bonuses, through InGameProc. Update walks every slot each frame: BringIn shows the panel,
 * BringInEffect and Stay each last a little over 0.7 s, and Dismiss hides the panel and frees the
 * slot. Init must run before any other call, since it builds the slot array from child objects
 * found by name.
 */
using System;
using UnityEngine;



public class FightingMessage : MonoBehaviour
{
	#region Enum Field

/////

	private enum FM_TYPE
	{
		Top = 0,
		Middle,
		Bottom,
		
		FM_Max,
	}
	
	private enum IMAGE_EFFECT_TYPE
	{
		Invalid = -1,
		
		Crazy = 0,
		Jerking,
		Twinkle,
		
		Effect_Max,
	}
	
	private enum MSG_STATE
	{
		None = 0,
		BringIn,							// Bring In 명령 시작.
		BringInEffect,						// Bring In 비주얼 연출 중.
		Stay,								// 보여지는중.
		Dismiss,							// 사라지는 중.
	}

/////

	#endregion

	
	#region Nested Class

/////

	private struct			TEXT_EFFECT
	{																
		public float	m_fAccumTime;		// Stop Watch
		
		public float	m_fDamage;			// 스턴게이지 증가량. (비율 * 100 해서 들어감.)
		
		public MSG_STATE	m_eMsgState;
	
		public UIPanel	m_panelMsg;
		public SpriteText	m_textMainMsg;
		public SpriteText	m_textSubMsg;
		
		public int		m_iImgEffectIdx;	// ImageEffect 가 배열이 되면서 생긴 것. 이펙트가 겹치지 않도록 한다.
		public bool		m_bImgScaleUp;		// 이미지의 크기를 키울것인지에 대한 플래그.
		public bool		m_bImgAlphaDown;	// 이미지의 알파값을 내릴것인지에 대한 플래그.
		
		public Transform			m_tmPanel;
		public Transform			m_tmImageStart;
		public Transform			m_tmImageEnd;
		
		public IMAGE_EFFECT_TYPE	m_eImgEffectType;
		public SpriteBase			m_spriteImage;
		
		public FIGHTING_MSG			m_eFightingMsg;
	}

/////

	#endregion

	
	#region Member Variable

/////
	
	Transform	m_tmFightingMsg;				// FightingMessage 오브젝트.

	/// <summary>
	/// Indexed by FM_TYPE. The entries are structs, so every change is made through
	/// m_TextEffect[i]; a change to a local copy would be discarded.
	/// </summary>
	TEXT_EFFECT[]	m_TextEffect;				// 보여질 수 있는 택스트 이펙트.
	/// <summary>
	/// Child names looked up under the FightingMessage object; their order must match FM_TYPE, so
	/// index 0 is Top.
	/// </summary>
	static readonly string[]	m_strPanelType		= { "TopMsgPanel" , "MiddleMsgPanel" , "BottomMsgPanel" };
	
	/// <summary>
	/// Round-robin cursor used by GetEmptyPanel when every slot is busy; -1 means the next pick is
	/// slot 0.
	/// </summary>
	int				m_iTextEffectIdx;			// ImageEffect 가 배열이 되면서 생긴 것. 이펙트가 겹치지 않도록 한다.
	
	
/////

	#endregion
	

	#region Member Function

/////
	
	private void Start()
	{
		Init();
		DismissAllPanel();
	}

	private void Update()
	{
		UpdateMessage();
	}
	
/////

	private void Init()
	{
		m_iTextEffectIdx	= -1;

		int	i	= 0;
		int	iMax	= (int)FM_TYPE.FM_Max;
		
		m_TextEffect	= new TEXT_EFFECT[iMax];
		
		// Requires an object tagged FightingMessage in the scene; with none, reading transform
		// from the null result throws.
		m_tmFightingMsg	= GameObject.FindWithTag("FightingMessage").transform;
		for( i = 0 ; i < iMax ; ++i )
		{
			Transform	tmChild;
			
			// A missing panel child leaves that slot's references null, but its image-effect
			// fields are still set below.
			if( UnityUtil.GetChild( m_tmFightingMsg , m_strPanelType[i] , out tmChild ) == true )
			{
				m_TextEffect[i].m_panelMsg	= tmChild.GetComponent<UIPanel>();
				m_TextEffect[i].m_tmPanel	= m_TextEffect[i].m_panelMsg.transform;
				
				if( UnityUtil.GetChild( m_TextEffect[i].m_tmPanel , "MainMsg" , out tmChild ) == true )
				{
					m_TextEffect[i].m_textMainMsg	= tmChild.GetComponent<SpriteText>();
				}
				if( UnityUtil.GetChild( m_TextEffect[i].m_tmPanel , "SubMsg" , out tmChild ) == true )
				{
					m_TextEffect[i].m_textSubMsg	= tmChild.GetComponent<SpriteText>();
				}
				
				if( UnityUtil.GetChild( m_TextEffect[i].m_tmPanel , "ImageStart" , out tmChild ) == true )
				{
					m_TextEffect[i].m_tmImageStart	= tmChild;
				}
				if( UnityUtil.GetChild( m_TextEffect[i].m_tmPanel , "ImageEnd" , out tmChild ) == true )
				{
					m_TextEffect[i].m_tmImageEnd	= tmChild;
				}
			}
			
			m_TextEffect[i].m_iImgEffectIdx	= -1;
			m_TextEffect[i].m_eImgEffectType	= IMAGE_EFFECT_TYPE.Invalid;
		}
	}
	
	private void UpdateMessage()
	{
		int		iMax	= (int)FM_TYPE.FM_Max;
		
		for( int i = 0 ; i < iMax ; ++i )
		{
			switch( m_TextEffect[i].m_eMsgState )
			{
				// Runs for one frame only: the slot is reset, its panel is brought in, and a
				// Twinkle slot starts the twinkle effect for the stored message.
				case MSG_STATE.BringIn :
										ResetTextEffect( i );
										m_TextEffect[i].m_panelMsg.BringIn();
										m_TextEffect[i].m_eMsgState		= MSG_STATE.BringInEffect;	
										
										switch( m_TextEffect[i].m_eImgEffectType )
										{
											case IMAGE_EFFECT_TYPE.Twinkle :
														Singleton<InGameProc>.Instance.m_TwinkleObject.StartTwinkleEffect( m_TextEffect[i].m_eFightingMsg );
														
														break;
										}
										
										break;
				
				case MSG_STATE.BringInEffect :
										m_TextEffect[i].m_fAccumTime	+= Time.deltaTime;
										// Each phase ends on the first frame past 0.7 s, so with
										// both phases a message stays up about 1.4 s plus a few
										// frames.
										if( m_TextEffect[i].m_fAccumTime > 0.7f )
										{
											m_TextEffect[i].m_fAccumTime	= 0f;	
											m_TextEffect[i].m_eMsgState		= MSG_STATE.Stay;
										}
										
										break;
										
				case MSG_STATE.Stay :
										m_TextEffect[i].m_fAccumTime	+= Time.deltaTime;
										if( m_TextEffect[i].m_fAccumTime > 0.7f )
										{
											m_TextEffect[i].m_fAccumTime	= 0f;
											m_TextEffect[i].m_eMsgState		= MSG_STATE.Dismiss;
										}
										break;

				// Dismiss also lasts one frame; setting None makes the slot free for GetEmptyPanel
				// again.
				case MSG_STATE.Dismiss :
										DismissImageEffect( i );
										
										m_TextEffect[i].m_panelMsg.Dismiss();
										m_TextEffect[i].m_eMsgState = MSG_STATE.None;
										break;
										
				default:				break;
			}
		}
	}
	
	/// <summary>
	/// Always zeroes the timer; slots without an image effect stop there. Otherwise the scale and
	/// alpha flags are set and the same effect type is cleared from every other slot, so a given
	/// image effect belongs to one panel at a time. Example: Top shows Twinkle and Middle now
	/// brings in Twinkle; Top's type becomes Invalid while its text stays up.
	/// </summary>
	private void ResetTextEffect( int nIdx )
	{
		m_TextEffect[nIdx].m_fAccumTime	= 0f;
		
		if( m_TextEffect[nIdx].m_eImgEffectType == IMAGE_EFFECT_TYPE.Invalid )
		{
			return;
		}
		
		// 이미지 이펙트 설정.
		m_TextEffect[nIdx].m_bImgScaleUp	= true;
		m_TextEffect[nIdx].m_bImgAlphaDown	= true;
								
		int		i	= 0;
		int		iMax	= (int)FM_TYPE.FM_Max;
		
		// 현재 Panel 의 ImageEffect 가 같은 타입의 ImageEffect일 경우, 이전 ImageEffect 를 없애주어 같은 Image 가 보여지지 않도록 한다.
		// 애니메이션 보간때문에 없앤다.
		for( i = 0 ; i < iMax ; ++i )
		{
			if( i == nIdx )
			{
				continue;
			}
			
			if( m_TextEffect[i].m_eImgEffectType == m_TextEffect[nIdx].m_eImgEffectType )
			{
				m_TextEffect[i].m_eImgEffectType	= IMAGE_EFFECT_TYPE.Invalid;
			}
		}
	}

	private void DismissImageEffect( int nIdx )
	{
		if( m_TextEffect[nIdx].m_eImgEffectType == IMAGE_EFFECT_TYPE.Invalid )
		{
			return;
		}
	}

	public void DismissAllPanel()
	{
		int		i		= 0;
		int		iMax	= (int)FM_TYPE.FM_Max;
		
		for( i = 0 ; i < iMax ; ++i )
		{
			// Needs Init to have run, since it dereferences each slot's panel.
			m_TextEffect[i].m_panelMsg.Dismiss();
			m_TextEffect[i].m_eMsgState = MSG_STATE.None;
		}
	}

/////

	

	// 튜토리얼용 FightingMessage
	public void ShowTutFightingMessage( FIGHTING_MSG eMessage )
	{
		// Calling this after the tutorial ends is treated as an error: it logs when D.L is set and
		// does nothing.
		if(UserInfo.eCurrInGameTutorial == UserInfo.InGameTutorialV2.InGameTutorialEnd)
		{
			if(D.L){Debug.LogError("Function call error! ShowTutFightingMessage");}else{}
			return;
		}
		// Only the power-zone and stun tutorial steps show messages; every other step returns
		// silently.
		if( UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGamePowerZone
			&& UserInfo.eCurrInGameTutorial != UserInfo.InGameTutorialV2.InGameStun )
		{			
			return;
		}
		
		// In the tutorial, over-tension only twinkles and sets the tutorial stun damage from the
		// base table value, with no equipment bonus and no panel.
		if( eMessage == FIGHTING_MSG.OverTensionGage )
		{
			Singleton<InGameProc>.Instance.m_TwinkleObject.StartTwinkleEffect(eMessage);
			Singleton<InGameProc>.Instance.SetTutStunDamage( StunDamage.fValue[ (int)eMessage ] );			
		}
		else
		{
			ShowFightingMessage(eMessage);
		}			
	}

	// 맵과 장비보너스가 적용된 스턴수치를 기입해준다.
	public void ShowFightingMessage( FIGHTING_MSG eMessage )
	{
		float	fStunObjBonus			= 0.0f;
		float	fCommonOptionBonus		= 0.0f;
		float	fEquipBonus				= 0.0f;
		
		// A slot is claimed before the switch, so OverTensionGage and GrabOK, which return without
		// showing a panel, still use up a round-robin step when all slots are busy.
		int		nIdx		= GetEmptyPanel();
		
		IMAGE_EFFECT_TYPE	eImgEffectType	= IMAGE_EFFECT_TYPE.Invalid;
			
		switch( eMessage )
		{
			case FIGHTING_MSG.OverTensionGage :
										// Twinkle 발생.
										Singleton<InGameProc>.Instance.m_TwinkleObject.StartTwinkleEffect(eMessage);
										
										fCommonOptionBonus		= EquipInfo.currentAbility.CommonOptionStunGaugeBonus;						
										fEquipBonus				= EquipInfo.currentAbility.BoosterStrunGaugeBonus;

										// Damage is the table value plus both bonuses scaled by
										// 100. Example: base 10 with bonuses 0.05 and 0.10 gives
										// 10 + 15 = 25.
										m_TextEffect[nIdx].m_fDamage = StunDamage.fValue[ (int)eMessage ] + ( fCommonOptionBonus + fEquipBonus )*100f;
									
										Singleton<InGameProc>.Instance.SetStunDamage( m_TextEffect[nIdx].m_fDamage );								

										// 전투상황에 타격을 입힌 후 사운드출력은 없는 것으로 디자인에게 전달받았다.
										return;									

			case FIGHTING_MSG.ReelingCombo01 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											// The combo value is cast to int before formatting, so
											// 2.9 shows as 2.
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ]
																											,	(int)FightingInfo.m_fReelingCombo01 );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.RodSound01);	// 감기 사운드.
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
		    												
											break;
				
			case FIGHTING_MSG.ReelingCombo02 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ]
																											,	(int)FightingInfo.m_fReelingCombo02 );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
		    
											break;

			
			case FIGHTING_MSG.ReelingCombo03 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ]
																											,	(int)FightingInfo.m_fReelingCombo03 );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);		    
											break;

			
			case FIGHTING_MSG.ReelingCombo04 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ]
																											,	(int)FightingInfo.m_fReelingCombo04 );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);		    										    
											break;
			
			case FIGHTING_MSG.ReelingCombo05 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ]
																											,	(int)FightingInfo.m_fReelingCombo05 );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.RodSound02);	// 감기 사운드.
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
				
											break;
			
			case FIGHTING_MSG.LongRun :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
											break;
			
			case FIGHTING_MSG.LongRun2 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
											break;
			
			case FIGHTING_MSG.LongRun3 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
											break;
			case FIGHTING_MSG.LongRun4 :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect03);
											break;
			
			// GrabOK shows nothing and applies no stun damage.
			case FIGHTING_MSG.GrabOK :
											return;
			// This message gets text only, with no image effect and no sound.
			case FIGHTING_MSG.JustMissedOne :
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											break;
			case FIGHTING_MSG.Groggy :
											eImgEffectType		= IMAGE_EFFECT_TYPE.Twinkle;
											m_TextEffect[nIdx].m_textMainMsg.LocalizedText	= Localization.Get( FightingMsgData.m_strMsg[ (int)eMessage ] );
											
											Singleton<InGameProc>.Instance.PlayEffectSound(INGAME_EFFECT_SOUND.TextEffect01);
											break;
		}

		// Messages with no case here still reach SendMessage, with no image effect and whatever
		// text the slot last held.
		SendMessage( nIdx , eImgEffectType , eMessage );
				
		// 맵과 장비보너스가 적용된 스턴수치를 기입해준다	
		fCommonOptionBonus		= EquipInfo.currentAbility.CommonOptionStunGaugeBonus;						
		fEquipBonus				= EquipInfo.currentAbility.BoosterStrunGaugeBonus;
		// Same formula as the over-tension branch, applied to every message that shows a panel.
		m_TextEffect[nIdx].m_fDamage = StunDamage.fValue[ (int)eMessage ] + ( fCommonOptionBonus + fEquipBonus )*100f;
	
		Singleton<InGameProc>.Instance.SetStunDamage( m_TextEffect[nIdx].m_fDamage );
	}
	
	/// <summary>
	/// Returns the first free slot and resets the cursor; when all three are busy it cycles
	/// instead. Example: with the cursor at -1 and all slots busy, calls return 0, then 1, then 2,
	/// then 0 again, so a busy slot is overwritten and its display restarts.
	/// </summary>
	private int GetEmptyPanel()
	{
		int		iMax	= (int)FM_TYPE.FM_Max;
		
		for( int i = 0 ; i < iMax ; ++i )
		{
			if( m_TextEffect[i].m_eMsgState == MSG_STATE.None )
			{
				m_iTextEffectIdx	= -1;
				return i;
			}
		}
		
		m_iTextEffectIdx	= (m_iTextEffectIdx+1)%iMax;
		return m_iTextEffectIdx;
	}
	
	/// <summary>
	/// This private overload takes enum arguments, so the call resolves to it rather than to
	/// Component.SendMessage. It only sets BringIn; Update shows the panel on its next pass, which
	/// restarts a slot that was still displaying.
	/// </summary>
	private void SendMessage( int nIdx , IMAGE_EFFECT_TYPE eImgEffectType , FIGHTING_MSG eFightingMsg )
	{
		m_TextEffect[nIdx].m_eFightingMsg	= eFightingMsg;
		m_TextEffect[nIdx].m_eImgEffectType	= eImgEffectType;			
		m_TextEffect[nIdx].m_eMsgState		= MSG_STATE.BringIn;
	}
	
/////

	#endregion
}
