
/// <summary>
/// 물고기 애니메이션 번호 (FishAni.strAni 의 인덱스): Idle 은 헤엄.
/// </summary>
public enum eFishAni
{
	Idle,
	Jump,
	Splash,
	Struggling,
}
