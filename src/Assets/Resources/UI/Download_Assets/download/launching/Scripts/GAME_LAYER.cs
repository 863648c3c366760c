// 유니티 레이어 번호 (Layer.cs 의 레이어 표): UI, 보이기(FADEON) / 숨기기(FADEOFF)
public enum GAME_LAYER
{
	UI			= 8,
	UI_FADEON	= 13,
	UI_FADEOFF	= 14,
}
