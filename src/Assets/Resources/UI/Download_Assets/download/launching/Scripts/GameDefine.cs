public class GameDefine
{
	// 페이스북 초대 글 올리기 설정 (OptionInfo.ChangeUseFacebookFeed 의 값)
	public enum FacebookToFishingInvitation
	{
		DoNotUse = 0,
		Use = 1,
	}
}
