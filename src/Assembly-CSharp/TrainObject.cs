using UnityEngine;

// 맵 환경 연출 (M_0002_04) : 맵 안의 기차 모델(이름에 "train" 이 든 자식) 이 때때로 화면을 가로질러 지나간다.
public class TrainObject : MonoBehaviour
{
	const float RUN_TIME = 8.0f;		// 한 번 지나가는 시간
	const float RUN_DIST = 60.0f;		// 지나가는 거리 (시작점 기준 좌우)

	Transform m_tmTrain = null;
	Vector3 m_vOrgPos;

	bool m_bRun = false;
	float m_fAccumTime = 0.0f;
	float m_fNextRunTime = 10.0f;

	void Start ()
	{
		m_tmTrain = FindChild(transform, "train");
		if( m_tmTrain != null )
		{
			m_vOrgPos = m_tmTrain.localPosition;
			m_tmTrain.gameObject.SetActive(false);
		}
	}

	void Update ()
	{
		if( m_tmTrain == null )
			return;

		m_fAccumTime += Time.deltaTime;

		if( !m_bRun )
		{
			if( m_fAccumTime > m_fNextRunTime )
			{
				m_bRun = true;
				m_fAccumTime = 0.0f;
				m_tmTrain.gameObject.SetActive(true);
			}
			return;
		}

		float fT = m_fAccumTime / RUN_TIME;
		if( fT >= 1.0f )
		{
			m_bRun = false;
			m_fAccumTime = 0.0f;
			m_fNextRunTime = Random.Range( 20.0f, 40.0f );
			m_tmTrain.localPosition = m_vOrgPos;
			m_tmTrain.gameObject.SetActive(false);
			return;
		}

		Vector3 vPos = m_vOrgPos;
		vPos.x += Mathf.Lerp( -RUN_DIST, RUN_DIST, fT );
		m_tmTrain.localPosition = vPos;
	}

	static Transform FindChild(Transform tmParent, string strName)
	{
		foreach (Transform child in tmParent)
		{
			if( child.name.ToLower().IndexOf(strName) >= 0 )
				return child;

			Transform tmFind = FindChild(child, strName);
			if( tmFind != null )
				return tmFind;
		}
		return null;
	}
}
