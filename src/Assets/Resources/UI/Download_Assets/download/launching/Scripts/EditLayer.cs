// 유니티 레이어 번호 (Layer.cs 의 레이어 표): UI, 앞(보임), 아래(숨김)
public enum EditLayer
{
	UI			= 8,
	UITop		= 13,
	UIBottom	= 14,
}
