// 상점 탭 (ShopV7TabButton)
public enum ShopV7TabButtonType
{
	ALL,
	ROD,
	REEL,
	LINE,
	LURE,
	HIT,
	ETC,
}
