// PopupAquaCamera 가 보여주는 화면 종류
public enum PopupAquaUIType
{
	SellFish,
	BuyAqua,
	BuySlot,
}
