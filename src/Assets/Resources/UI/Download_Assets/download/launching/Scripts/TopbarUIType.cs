// 공용 상단바(TopbarCommonUI) 가 어느 화면 위에 있는지
public enum TopbarUIType
{
	None,
	Shop,
	Bag,
	Aqua,
	Gacha,
	MailBox,
	FishBook,
}
