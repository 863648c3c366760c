using UnityEngine;

/// <summary>
/// 캐스팅 UI 기준값: 캐스팅 버튼(게이지 회전 중심)의 UI 좌표.
/// </summary>
public class CastingDefData
{
	public static readonly Vector2 vCastingBtnPos = new Vector2(0f, -65f);
}
