// 전역 정의
public static class G
{
	// 유니티 레이어 번호 (Layer.cs 의 레이어 표)
	public enum Layer
	{
		UI			= 8,
		UIOverlap	= 13,
	}
}
