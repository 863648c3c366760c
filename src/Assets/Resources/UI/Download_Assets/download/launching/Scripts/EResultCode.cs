// 서버 응답 코드 (BProtocolBase.IsReturn). 캐쉬 부족은 패킷들의 ReturnCode_Fail_NotEnoughCash 와 같은 값.
public enum EResultCode
{
	ERROR_NOT_ENOUGH_CASH = FishingResBuyCashItem.ReturnCode_Fail_NotEnoughCash,
}
