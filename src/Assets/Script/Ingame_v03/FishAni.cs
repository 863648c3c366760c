
/// <summary>
/// 물고기 모델 애니메이션 이름.
/// </summary>
public class FishAni
{
	public enum ANI
	{
		SWIM,
		JUMP,
		SPLASH,
		STRUGGLING,
	}

	public static readonly string[] strAni = { "swim", "jump", "splash", "struggling" };
}
