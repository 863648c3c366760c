using UnityEngine;

// 크레딧 연출의 메인 카메라 : 인트로 카메라(IntroMainCamObject) 의 상태별 움직임에,
// 포스트 이펙트용 렌더 텍스쳐와 랜딩(물고기를 올려다보는) 상태가 더해진다.
public class CreditMainCamObject : IntroMainCamObject
{
	private CreditProc m_CreditProc;
	private RenderTexture m_RenderTexture;

	void Awake()
	{
		// 포스트 이펙트(CreditOrthoCamObject) 가 합성할 렌더 텍스쳐 : CreditProc 이 Start 보다 먼저 켜고 끌 수 있다.
		this.m_RenderTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
		this.m_RenderTexture.wrapMode = TextureWrapMode.Clamp;
		this.m_RenderTexture.useMipMap = false;
		this.m_RenderTexture.filterMode = FilterMode.Bilinear;
		this.m_RenderTexture.Create();
	}

	protected override void Update()
	{
		if(this.GetCamState() == MAIN_CAM_STATE.Landing)
			this.UpdateLanding();
		else
			base.Update();
	}

	protected override void FindMovie(GameObject goMainCam) { this.m_CreditProc = goMainCam ? goMainCam.GetComponent<CreditProc>() : null; }
	protected override Vector3 GetLurePosition() { return this.m_CreditProc.m_LureObject.GetPosition(); }
	protected override IntroFishObject GetFish() { return this.m_CreditProc.m_FishObject; }
	protected override void StartWaiting() { this.m_CreditProc.SetCreditProcState(CREDIT_STATE.Waiting); }

	public RenderTexture GetRenderTexture()
	{
		return this.m_RenderTexture;
	}

	public void ActiveRenderTexture(bool bActive)
	{
		this.camera.targetTexture = bActive ? this.m_RenderTexture : null;
	}

	/// <summary>
	/// Updates the landing : 물 밖으로 뛰어오른 물고기를 올려다본다.
	/// </summary>
	private void UpdateLanding()
	{
		if (this.m_CreditProc == null || this.m_CreditProc.m_FishObject == null)
			return;

		Transform tmThis = this.transform;
		Vector3 vTarget = this.m_CreditProc.m_FishObject.GetPosition();
		Quaternion qLook = Quaternion.LookRotation(vTarget - tmThis.position);
		tmThis.rotation = Quaternion.Slerp(tmThis.rotation, qLook, Time.deltaTime * 5.0f);

		this.camera.fieldOfView = MathUtil.SimpleFeedbackFloat(this.camera.fieldOfView, 45.0f, 3.0f, Time.deltaTime);
	}
}
