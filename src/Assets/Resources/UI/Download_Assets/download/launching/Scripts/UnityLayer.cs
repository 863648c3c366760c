// 유니티 레이어 번호 (Layer.cs 의 레이어 표). 공용(영문) UI 는 보이고, 한국어 전용 UI 는 Localization.Show 가 켤 때까지 숨김.
public static class UnityLayer
{
	public const int CommonGlobalUI	= 13;
	public const int KoreanUI		= 14;
}
