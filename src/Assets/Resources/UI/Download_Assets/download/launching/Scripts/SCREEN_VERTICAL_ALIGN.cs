// 화면 세로 배치 (UnityUtil.SetScreenPlacement)
public enum SCREEN_VERTICAL_ALIGN
{
	TOP,
	CENTER,
	BOTTOM,
}
