// 유니티 레이어 번호 (Layer.cs 의 레이어 표와 같은 번호). int 로 바로 쓰인다.
public static class GameLayer
{
	public const int IgnoreRaycast			= 2;
	public const int GameUI					= 8;
	public const int iQuariumAndRetryLayer	= 8;
	public const int CoverGameUI			= 13;
	public const int iQuariumLayer			= 13;
	public const int Ignore					= 14;
	public const int iQuariumInVisibleLayer	= 14;
}
