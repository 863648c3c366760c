using Json;
using UnityEngine;

//AquaFishData : csv datas of aqua_fish.csv. 어항 안에서 물고기가 헤엄치는 값.
public class AquaFishData
{
	public AquaFishData(Value value)
	{
		m_strFishID							= value["m1"].asString();
		m_fFishBaseLength					= value["m2"].asFloat();
		m_strFishCenterPos					= value["m3"].asString();
		m_fRange							= value["m4"].asFloat();
		m_fDefaultVelocity					= value["m5"].asFloat();
		m_fVelocityMin						= value["m6"].asFloat();
		m_fVelocityMax						= value["m7"].asFloat();
		m_fEscapeVelocityRatio				= value["m8"].asFloat();
		m_fSpeedDurationTimeMin				= value["m9"].asFloat();
		m_fSpeedDurationTimeMax				= value["m10"].asFloat();
		m_fRightMin							= value["m11"].asFloat();
		m_fRightMax							= value["m12"].asFloat();
		m_fLeftMin							= value["m13"].asFloat();
		m_fLeftMax							= value["m14"].asFloat();
		m_fNextRotateTimeMin				= value["m15"].asFloat();
		m_fNextRotateTimeMax				= value["m16"].asFloat();
		m_fAnimationSpeed					= value["m17"].asFloat();
		m_eSwimType							= FISH_SWIM.Normal;
	}

	//BCript ##############################################
	private BCryptString __strFishID = new BCryptString(true);
	public string m_strFishID { get{return __strFishID.val;} set{__strFishID.val=value;} }
	private BCryptFloat __fFishBaseLength = new BCryptFloat(true);
	public float m_fFishBaseLength { get{return __fFishBaseLength.val;} set{__fFishBaseLength.val=value;} }
	private BCryptString __strFishCenterPos = new BCryptString(true);
	public string m_strFishCenterPos { get{return __strFishCenterPos.val;} set{__strFishCenterPos.val=value;} }
	private BCryptFloat __fRange = new BCryptFloat(true);
	public float m_fRange { get{return __fRange.val;} set{__fRange.val=value;} }
	private BCryptFloat __fDefaultVelocity = new BCryptFloat(true);
	public float m_fDefaultVelocity { get{return __fDefaultVelocity.val;} set{__fDefaultVelocity.val=value;} }
	private BCryptFloat __fVelocityMin = new BCryptFloat(true);
	public float m_fVelocityMin { get{return __fVelocityMin.val;} set{__fVelocityMin.val=value;} }
	private BCryptFloat __fVelocityMax = new BCryptFloat(true);
	public float m_fVelocityMax { get{return __fVelocityMax.val;} set{__fVelocityMax.val=value;} }
	private BCryptFloat __fEscapeVelocityRatio = new BCryptFloat(true);
	public float m_fEscapeVelocityRatio { get{return __fEscapeVelocityRatio.val;} set{__fEscapeVelocityRatio.val=value;} }
	private BCryptFloat __fSpeedDurationTimeMin = new BCryptFloat(true);
	public float m_fSpeedDurationTimeMin { get{return __fSpeedDurationTimeMin.val;} set{__fSpeedDurationTimeMin.val=value;} }
	private BCryptFloat __fSpeedDurationTimeMax = new BCryptFloat(true);
	public float m_fSpeedDurationTimeMax { get{return __fSpeedDurationTimeMax.val;} set{__fSpeedDurationTimeMax.val=value;} }
	private BCryptFloat __fRightMin = new BCryptFloat(true);
	public float m_fRightMin { get{return __fRightMin.val;} set{__fRightMin.val=value;} }
	private BCryptFloat __fRightMax = new BCryptFloat(true);
	public float m_fRightMax { get{return __fRightMax.val;} set{__fRightMax.val=value;} }
	private BCryptFloat __fLeftMin = new BCryptFloat(true);
	public float m_fLeftMin { get{return __fLeftMin.val;} set{__fLeftMin.val=value;} }
	private BCryptFloat __fLeftMax = new BCryptFloat(true);
	public float m_fLeftMax { get{return __fLeftMax.val;} set{__fLeftMax.val=value;} }
	private BCryptFloat __fNextRotateTimeMin = new BCryptFloat(true);
	public float m_fNextRotateTimeMin { get{return __fNextRotateTimeMin.val;} set{__fNextRotateTimeMin.val=value;} }
	private BCryptFloat __fNextRotateTimeMax = new BCryptFloat(true);
	public float m_fNextRotateTimeMax { get{return __fNextRotateTimeMax.val;} set{__fNextRotateTimeMax.val=value;} }
	private BCryptFloat __fAnimationSpeed = new BCryptFloat(true);
	public float m_fAnimationSpeed { get{return __fAnimationSpeed.val;} set{__fAnimationSpeed.val=value;} }

	// 크기에 따라 정해지는 헤엄 타입 (AquaRenderCamera 에서 설정)
	public FISH_SWIM m_eSwimType;

	//second processing (GameDataLoadSecond.Proc)
	public Vector3 m_v3FishCenterPos;
}
