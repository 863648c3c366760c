// 상점 아이템 가격 종류 (ShopItemData.MakePriceType)
public enum PriceType
{
	Gold,
	Shell,
	Cash,
}
