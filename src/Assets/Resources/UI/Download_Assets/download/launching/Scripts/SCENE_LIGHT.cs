// 씬 조명 (DayNightCycle 의 조명 번호), Max 는 개수
public enum SCENE_LIGHT
{
	Day,
	Sunset,
	Night,
	Max,
}
