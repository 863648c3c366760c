// 화면 가로 배치 (UnityUtil.SetScreenPlacement)
public enum SCREEN_HORIZONTAL_ALIGN
{
	LEFT,
	CENTER,
	RIGHT,
}
