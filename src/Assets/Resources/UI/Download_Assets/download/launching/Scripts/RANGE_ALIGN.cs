// 캐스팅 게이지 범위 계산 기준 (InGameCastingUI.computeRangeVector)
public enum RANGE_ALIGN
{
	Top,
	Center,
}
