// 인앱 결제 대상 선택 결과 콜백 (C2SInAppPlugin.iapSelectTarget)
public interface ISelectTargetCallback
{
	void TARGETING_SUCCESS(int target);
	void TARGETING_FAILED(int error);
}
