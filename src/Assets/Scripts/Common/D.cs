using UnityEngine;

/// <summary>
/// 디버그 로그 스위치. if(D.L) Debug.Log(...) 형태로 사용.
/// </summary>
public static class D
{
	// 로그 출력 여부 (true 이면 게임의 로그가 출력된다)
	public static bool L = true;

	public static void Log(object message)
	{
		if (L) Debug.Log(message);
	}

	public static void LogError(object message)
	{
		if (L) Debug.LogError(message);
	}
}
