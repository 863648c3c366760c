// UI 효과음. 값은 SoundManager 의 UI 사운드 파일 목록(m_strUISound) 번호.
public enum UI_SOUND
{
	ButtonPress		= 0,	// common_button01
	ButtonConfirm	= 1,	// common_button02
	ButtonNotYet	= 2,	// common_button03
	ButtonCancel	= 3,	// common_cancel
	ButtonGoFishing	= 4,	// common_go_fishing
	ButtonPopUp		= 5,	// common_popup
	ButtonSlide		= 6,	// common_slide
	ButtonSuccess	= 7,	// common_success
	ButtonBuy		= 8,	// shop_buy
	ButtonSell		= 9,	// shop_sell
	ButtonGoAqua	= 11,	// 02_ui_in_001
	ButtonGoShop	= 12,	// 02_ui_in_002
	ButtonSailing	= 13,	// 02_ui_in_003
	WorldMapScroll	= 14,	// 02_ui_scroll
	LevelUp			= 17,	// 07_play_coin_up
	OpenMenu		= 18,	// 07_play_menu_01
	CloseMenu		= 19,	// 07_play_menu_02
	RecordStamp		= 20,	// result_break_record
}
