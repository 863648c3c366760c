// 월드맵 지역 페이지 번호 (WorldMapData.nSelMapPage). MapEnvData.vLightningColor 의 순서와 같다.
public enum WORLDMAP_LOCALNUMBER
{
	SELECTED_MOONLIGHT,
	SELECTED_SEAWINDOW,
	SELECTED_BLUEREEF,
	SELECTED_LOSTCITY,
}
