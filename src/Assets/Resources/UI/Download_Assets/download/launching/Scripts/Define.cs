// 유니티 레이어 번호 (Layer.cs 의 레이어 표): 앞쪽 UI 층들(보임)과 아래층(숨김). int 로 바로 쓰인다.
public static class Define
{
	public const int L_UI_FRONTTOP1		= 13;
	public const int L_UI_FRONTTOP2		= 13;
	public const int L_UI_FRONTTOP3		= 13;
	public const int L_UI_FRONTBOTTOM	= 14;
}
