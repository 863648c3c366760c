// 유니티 레이어 번호 (Layer.cs 의 레이어 표). int 로 바로 쓰인다.
public static class GameObjectLayer
{
	public const int UI_POPUP	= 8;
	public const int HIDE		= 14;
}
