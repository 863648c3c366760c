// 월드맵의 낚시 장소 (월드맵 페이지 순서, WORLDMAP_LOCALNUMBER 와 같은 장소)
public enum WORLD_PLACE
{
	BLUEREEF,
	LOSTCITY,
	MOONLIGHT,
	SEAWINDOW,
}
