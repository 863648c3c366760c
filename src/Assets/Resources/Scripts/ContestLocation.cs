using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 기간동안 나올 물고기 몇마리...보여주기..
/// </summary>
public class ContestLocation : MonoBehaviour
{
	public SpriteText m_textContestType;
	public SpriteText m_textTotalGold;
	public SpriteText m_textTotalCash;
	public SpriteText m_textGold;
	public SpriteText m_textCash;
	public SpriteText m_textIng;
	
	public Transform m_tmIconGold, m_tmIconCash, m_tmFishPos, m_tmIngTag;

	private Vector3 m_vOrgPos, m_vEndPos;
	private bool m_bAniUp = false;				// 플래그 올라가는지..

	private bool m_bScaleUp = false;
	private int m_iScaleCnt = 0;


	private bool m_bPlayingContest = false;				// 대회중인지..
	private bool m_bPrevContest = false;
	
	private int m_idx = 0;

	private FishingContest m_firstContestData = null;		// 맨앞의 대회 데이터 1개..
	private GameObject m_objQuestMark = null;

	private LoopAnimation m_aniTextIng = new LoopAnimation( 0.8f );
	#region Unity
	void Start()
	{
		m_bAniUp = true;
		m_bScaleUp = true;
		m_iScaleCnt = 0;
	}
	
	void Update()
	{
		m_bPlayingContest = ContestInfo.CheckPlayingContest( m_firstContestData );

		if( m_bPrevContest != m_bPlayingContest )
		{
			UpdateUI();
			m_bPrevContest = m_bPlayingContest;
		}

		if( m_firstContestData != null && m_bPlayingContest )			// 대회중이면..
		{
			m_aniTextIng.Update();

			if( !m_bAniUp )
			{
				if( m_iScaleCnt < 2 )
					ScaleFlag( 0.5f );
				else
				{
					TranslateFlag( 3f, 3f );
					if( m_bAniUp )
						m_iScaleCnt = 0;
				}
			}
			else
			{
				TranslateFlag( 3f, 3f );
			}
		}
		else
			TranslateFlag( 2f, 2f );
	}
	#endregion
	#region Init
	public void Init( int mapIdx )
	{
		m_idx = mapIdx;
		
		m_vOrgPos = transform.localPosition;
		m_vEndPos = m_vOrgPos;
		m_vEndPos.y += 1.5f;

		SetDefaultText();
		UpdateUI();

		SetQuestMark();
	}

	void SetDefaultText()
	{
		m_textContestType.maxWidth = 25f;
		m_textContestType.multiline = true;
		m_textContestType.lineSpacing = 0.9f;

		m_textContestType.Text = string.Empty;
		m_textTotalGold.Text = string.Empty;
		m_textTotalCash.Text = string.Empty;

		m_textGold.Text = string.Empty;
		m_textCash.Text = string.Empty;
		m_textIng.Text = string.Empty;
	}
	#endregion

	#region Quest
	private void SetQuestMark()
	{
		if( m_objQuestMark != null )
			DestroyImmediate( m_objQuestMark );

		// 퀘스트...
		bool bQuestMark = QuestInfo.Instance.CheckDoingQuestCategory( "contestenter" );			// 낚시대회 참가

		if( bQuestMark )
			m_objQuestMark = UnityUtil.LoadQuestMark( m_textContestType.transform, new Vector3( 0f, 5.3f, -0.5f ) );
	}
	#endregion	

	#region Contest
	void UpdateUI()
	{
		ContestInfo.SortingContestData();				// 대회 데이터 현재 대회인 데이터 필터링.... 아무것도 없으면 이벤트 대회가 와야함

		Vector3 posFish = m_tmFishPos.localPosition;
		Vector3 posType = m_textContestType.transform.localPosition;

		string strKey = string.Format( "M_{0:0000}_{1:00}", m_idx + 1, 4 );			// 대회 data, 대회 타입.. 조각 줍기: 4
		
		int size = 0;
		List<FishingContest> listData = ContestInfo.GetDoingContestList( strKey );		// 아이디 만큼 가져오기..
		
		if( listData != null )
		{
			size = listData.Count;
		}

		if( size > 0 )			// 여러개 중에 첫번째 껄로
		{
			if( m_objQuestMark != null )
				UnityUtil.SetLayerRecursively( m_objQuestMark, 13 );

			UnityUtil.SetLayerRecursively( gameObject, 8 );

			m_firstContestData = listData[ 0 ];

			LoadContestFish( m_firstContestData );

			m_textTotalGold.LocalizedText = "#TotalReward";			// 총금액
			m_textTotalCash.LocalizedText = "#TotalReward";			// 총금액
			m_textIng.LocalizedText = "#Ing";
			Localization.ResizeMultilineLocalizedText( m_textIng, "#Ing" );

			m_textGold.LocalizedText = m_firstContestData.m_strGold;
			m_textCash.LocalizedText = m_firstContestData.m_strCash;

			Vector3 iconPos = m_tmIconGold.localPosition;
			iconPos.x = -m_textGold.TotalWidth * 0.7f;
			m_tmIconGold.localPosition = iconPos;
			
			iconPos = m_tmIconCash.localPosition;
			iconPos.x = -m_textCash.TotalWidth * 0.7f;
			m_tmIconCash.localPosition = iconPos;

			m_textContestType.LocalizedText = Localization.Get( "#ContestRule" + m_firstContestData.m_strRuleID );
		}
		else
		{
			if( m_objQuestMark != null )
				UnityUtil.SetLayerRecursively( m_objQuestMark, 14 );
			
			UnityUtil.SetLayerRecursively( gameObject, 14 );
		}
		

		if( m_firstContestData != null && m_bPlayingContest )			// 대회중이면..
		{
			m_aniTextIng.Play();
			m_aniTextIng.SetAni( ( float v ) =>
			                    {
				m_textIng.Color = new Color( 1f, 1f, 1f, v );
			}
			);
			posFish.x = 6.5f;
			posType.x = 6.5f;
			m_tmIngTag.gameObject.SetActive( true );
		}
		else
		{
			posFish.x = 1f;
			posType.x = 1f;
			m_tmIngTag.gameObject.SetActive( false );
		}
		
		m_tmFishPos.localPosition = posFish;
		m_textContestType.transform.localPosition = posType;
	}

	// 대회 종료시간 지남..
	public void UpdateContestData()
	{
		transform.localPosition = m_vOrgPos;
		Init( m_idx );
	}

	#endregion

	#region Fish
	void LoadContestFish( FishingContest data )		// 자기 위치만 있어도 되므로..
	{
		if( data.m_strFishID == "0" )
			return;

		Object obj = Resources.Load( "FishSilhouette/Prefabs/" + data.m_strFishID );
		if( obj == null )			// 외형 어드레스 X
		{
#if LOG
			if( D.L ) Debug.LogWarning( "obj error : " + data.m_strFishID );
#endif
			return;
		}
		
		GameObject go = Instantiate( obj ) as GameObject;
		// 레이어 리인덱싱
		UnityUtil.SetLayerRecursively( go, 13 );
		Transform parentTransform = go.transform;
		parentTransform.parent = m_tmFishPos;
		parentTransform.localPosition = new Vector3( 0f, -0.5f, -0.1f );
		parentTransform.localScale = new Vector3 ( 0.95f, 0.95f, 0.95f);
	}
	#endregion

	#region Flag
	// 플래그 표시
	void TranslateFlag( float fSpeedUp, float fSpeedDown )
	{
		Vector3 vPos = transform.localPosition;
		if( m_bAniUp )
			vPos.y += Time.deltaTime * fSpeedUp;
		else
			vPos.y -= Time.deltaTime * fSpeedDown;
		
		// Update position
		if ( vPos.y > m_vEndPos.y )
		{
			m_bAniUp = false;
			vPos = m_vEndPos;
		}
		else if ( vPos.y < m_vOrgPos.y )
		{
			m_bAniUp = true;
			vPos = m_vOrgPos;
		}
		
		transform.localPosition = vPos;
	}

	void ScaleFlag( float fSpeed )
	{
		Vector3 curScale = transform.localScale;
		if( m_bScaleUp )
			curScale += Vector3.one * ( Time.deltaTime * fSpeed );
		else
			curScale -= Vector3.one * ( Time.deltaTime * fSpeed );

		if( curScale.x > 1.05f )
		{
			m_bScaleUp = false;
			curScale = new Vector3( 1.05f, 1.05f, 1f );
		}
		else if( curScale.x < 1f )
		{
			m_iScaleCnt++;
			m_bScaleUp = true;
			curScale = Vector3.one;
		}

		transform.localScale = curScale;
	}
	#endregion
}
