using UnityEngine;

// 맵 환경 연출 (M_0003_01) : 맵 안의 배 모델(이름에 "vessel" 이 든 자식) 이 물결에 천천히 흔들리며 떠 있다.
public class VesselObject : MonoBehaviour
{
	const float BOB_HEIGHT = 0.15f;		// 위아래 흔들림
	const float BOB_SPEED = 0.8f;
	const float ROLL_ANGLE = 2.0f;		// 좌우 기울기
	const float ROLL_SPEED = 0.6f;

	Transform m_tmVessel = null;
	Vector3 m_vOrgPos;
	Vector3 m_vOrgRot;
	float m_fAccumTime = 0.0f;

	void Start ()
	{
		m_tmVessel = FindChild(transform, "vessel");
		if( m_tmVessel != null )
		{
			m_vOrgPos = m_tmVessel.localPosition;
			m_vOrgRot = m_tmVessel.localEulerAngles;
		}
	}

	void Update ()
	{
		if( m_tmVessel == null )
			return;

		m_fAccumTime += Time.deltaTime;

		Vector3 vPos = m_vOrgPos;
		vPos.y += Mathf.Sin( m_fAccumTime * BOB_SPEED * Mathf.PI * 2.0f ) * BOB_HEIGHT;
		m_tmVessel.localPosition = vPos;

		Vector3 vRot = m_vOrgRot;
		vRot.z += Mathf.Sin( m_fAccumTime * ROLL_SPEED * Mathf.PI * 2.0f ) * ROLL_ANGLE;
		m_tmVessel.localEulerAngles = vRot;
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
