// 서버 응답 실패 코드 (BProtocolBase.IsReturn 으로 비교)
public static class FishingFailType
{
	// 캐쉬 부족으로 전환(구매) 실패 : 다른 응답들과 같이 -2
	public const int ConversionFaildPurchaseFail = -2;
}
