// 유니티 레이어 번호 (프로젝트 레이어 표): 0 Default, 2 Ignore Raycast, 8 UI, 9 게임 3D 오브젝트,
// 13 앞쪽 UI (보임), 14 숨김 (어느 카메라도 그리지 않음).
public enum Layer
{
	Default		= 0,
	Popup		= 8,
	UI3DEffect	= 8,
	GlowUI		= 13,
	UIName		= 13,
	GameUI		= 14,
	SpecialFace	= 14,
}
