/// <summary>
/// 빌드별 플러그인 설정. 이 빌드는 구글(Google Play) 빌드.
/// </summary>
public static class PluginCommonSetting
{
	// 스토어
	public static readonly bool IsGoogle			= true;
	public static readonly bool IsApple				= false;
	public static readonly bool IsSamsung			= false;

	// 플러그인 로그
	public static readonly bool IsShowPluginLog		= false;
	public static readonly bool IsShowKontagentLog	= false;

	// 테스트 서버 사용 여부
	public static readonly bool UseTestHubAccount	= false;
	public static readonly bool UseTestInAppServer	= false;
}
