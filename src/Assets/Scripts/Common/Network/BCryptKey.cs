using System;

/// <summary>
/// BCrypt* 값들이 메모리에 섞어 둘 때 쓰는 인스턴스별 난수 키.
/// </summary>
public static class BCryptKey
{
	private static readonly Random	s_random	= new Random();
	private static readonly object	s_lock		= new object();

	public static int NextInt()
	{
		lock (s_lock)
		{
			int key = 0;
			while (key == 0)
			{
				key = s_random.Next(int.MinValue, int.MaxValue);
			}
			return key;
		}
	}

	public static long NextLong()
	{
		return ((long)NextInt() << 32) ^ (uint)NextInt();
	}
}
