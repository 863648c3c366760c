using UnityEngine;

// 어항 속 물고기 : 중심(CenterPos) 둘레 Range 안을 헤엄치며 때때로 좌우로 방향을 틀고 속도를 바꾼다.
// 화면을 터치하면(ActionEscape) 터치한 물고기는 잠깐 빠르게 도망친다.
public class AquaFishObject : MonoBehaviour
{
	private FISH_SWIM m_eSwimType = FISH_SWIM.Normal;
	private float m_fLength = 1f;
	private Vector3 m_vCenterPos = Vector3.zero;
	private float m_fRange = 1f;
	private float m_fAnimationSpeed = 1f;
	private float m_fDefaultVelocity = 0.5f;
	private float m_fEscapeVelocityRatio = 2.5f;

	private float m_fVelocityRatioMin = 1f;
	private float m_fVelocityRatioMax = 1f;
	private float m_fSpeedDurationMin = 1f;
	private float m_fSpeedDurationMax = 3f;
	private float m_fRightMin = 10f;
	private float m_fRightMax = 30f;
	private float m_fLeftMin = 10f;
	private float m_fLeftMax = 30f;
	private float m_fNextRotateMin = 2f;
	private float m_fNextRotateMax = 5f;

	private float m_fVelocityRatio = 1f;
	private float m_fSpeedTimer;
	private float m_fRotateTimer;
	private float m_fTargetYaw;
	private float m_fEscapeTimer;

	private Transform m_tmThis;

	const float ESCAPE_TIME = 1.5f;
	const float TURN_SPEED = 90f;		// 초당 회전 각도

	public FISH_SWIM SwimType { get { return m_eSwimType; } set { m_eSwimType = value; } }
	public float Length { get { return m_fLength; } set { m_fLength = value; } }
	public Vector3 CenterPos { get { return m_vCenterPos; } set { m_vCenterPos = value; } }
	public float Range { get { return m_fRange; } set { m_fRange = value; } }
	public float AnimationSpeed { get { return m_fAnimationSpeed; } set { m_fAnimationSpeed = value; } }
	public float DefaultVelocity { get { return m_fDefaultVelocity; } set { m_fDefaultVelocity = value; } }
	public float EscapeVelocityRatio { get { return m_fEscapeVelocityRatio; } set { m_fEscapeVelocityRatio = value; } }

	public void Init()
	{
		m_tmThis = transform;
		m_fVelocityRatio = 1f;
		m_fSpeedTimer = 0f;
		m_fRotateTimer = 0f;
		m_fEscapeTimer = 0f;
		m_fTargetYaw = m_tmThis.localEulerAngles.y;
	}

	public void SetVelocityRatio(float fMin, float fMax)
	{
		m_fVelocityRatioMin = Mathf.Min(fMin, fMax);
		m_fVelocityRatioMax = Mathf.Max(fMin, fMax);
	}

	public void SetSpeedDurationTime(float fMin, float fMax)
	{
		m_fSpeedDurationMin = Mathf.Min(fMin, fMax);
		m_fSpeedDurationMax = Mathf.Max(fMin, fMax);
	}

	public void SetActionRadius(float fRightMin, float fRightMax, float fLeftMin, float fLeftMax)
	{
		m_fRightMin = fRightMin;
		m_fRightMax = fRightMax;
		m_fLeftMin = fLeftMin;
		m_fLeftMax = fLeftMax;
	}

	public void SetNextRotateTime(float fMin, float fMax)
	{
		m_fNextRotateMin = Mathf.Min(fMin, fMax);
		m_fNextRotateMax = Mathf.Max(fMin, fMax);
	}

	// 헤엄 범위 안 임의의 자리, 임의의 방향에서 시작한다.
	public void SetRandomPlacement()
	{
		if (m_tmThis == null)
			m_tmThis = transform;

		Vector3 vPos = m_vCenterPos;
		vPos.x += Random.Range(-m_fRange, m_fRange);
		vPos.y += Random.Range(-m_fRange, m_fRange) * 0.5f;
		m_tmThis.localPosition = vPos;

		m_fTargetYaw = Random.Range(0f, 360f);
		m_tmThis.localEulerAngles = new Vector3(0f, m_fTargetYaw, 0f);

		m_fVelocityRatio = Random.Range(m_fVelocityRatioMin, m_fVelocityRatioMax);
		m_fSpeedTimer = Random.Range(m_fSpeedDurationMin, m_fSpeedDurationMax);
		m_fRotateTimer = Random.Range(m_fNextRotateMin, m_fNextRotateMax);
	}

	// 터치한 광선이 물고기에 닿으면 도망친다.
	public bool ActionEscape(Ray ray)
	{
		if (m_tmThis == null)
			return false;

		Vector3 vToFish = m_tmThis.position - ray.origin;
		float fAlong = Vector3.Dot(vToFish, ray.direction.normalized);
		if (fAlong < 0f)
			return false;

		Vector3 vClosest = ray.origin + ray.direction.normalized * fAlong;
		float fDist = (m_tmThis.position - vClosest).magnitude;

		float fRadius = Mathf.Max(m_fLength * m_tmThis.localScale.x * 0.5f, 0.3f);
		if (fDist > fRadius)
			return false;

		m_fEscapeTimer = ESCAPE_TIME;

		// 반대 방향으로 크게 튼다.
		m_fTargetYaw = m_tmThis.localEulerAngles.y + (Random.Range(0, 2) == 0 ? 150f : -150f);
		return true;
	}

	void Update()
	{
		if (m_tmThis == null)
			return;

		float dt = Time.deltaTime;

		// 속도 변화
		m_fSpeedTimer -= dt;
		if (m_fSpeedTimer <= 0f)
		{
			m_fVelocityRatio = Random.Range(m_fVelocityRatioMin, m_fVelocityRatioMax);
			m_fSpeedTimer = Random.Range(m_fSpeedDurationMin, m_fSpeedDurationMax);
		}

		// 방향 바꾸기 : 범위를 벗어나면 중심 쪽으로, 아니면 좌우로 임의 회전
		Vector3 vLocal = m_tmThis.localPosition;
		Vector3 vToCenter = m_vCenterPos - vLocal;
		m_fRotateTimer -= dt;
		if (vToCenter.magnitude > m_fRange)
		{
			m_fTargetYaw = Mathf.Atan2(vToCenter.x, vToCenter.z) * Mathf.Rad2Deg;
		}
		else if (m_fRotateTimer <= 0f)
		{
			if (Random.Range(0, 2) == 0)
				m_fTargetYaw += Random.Range(m_fRightMin, m_fRightMax);
			else
				m_fTargetYaw -= Random.Range(m_fLeftMin, m_fLeftMax);

			m_fRotateTimer = Random.Range(m_fNextRotateMin, m_fNextRotateMax);
		}

		float fYaw = Mathf.MoveTowardsAngle(m_tmThis.localEulerAngles.y, m_fTargetYaw, TURN_SPEED * dt * (m_fEscapeTimer > 0f ? 3f : 1f));
		m_tmThis.localEulerAngles = new Vector3(0f, fYaw, 0f);

		// 앞으로 헤엄
		float fVelocity = m_fDefaultVelocity * m_fVelocityRatio;
		if (m_fEscapeTimer > 0f)
		{
			m_fEscapeTimer -= dt;
			fVelocity *= m_fEscapeVelocityRatio;
		}

		float fRad = fYaw * Mathf.Deg2Rad;
		Vector3 vDir = new Vector3(Mathf.Sin(fRad), 0f, Mathf.Cos(fRad));
		m_tmThis.localPosition = vLocal + vDir * fVelocity * dt;
	}
}
