// 월드맵 보스 물고기 팝업 색 (PopupWorldmapCamera.SetUIType)
public enum PopupWorldmapType
{
	Blue,
	Gray,
}
