using System;

/// <summary>
/// 메모리상에서 값을 섞어(비트 XOR) 보관하는 float. 읽으면 비트 그대로 복원된다.
/// </summary>
public class BCryptFloat
{
	private int m_key;
	private int m_value;

	public BCryptFloat()
	{
		m_key = 0;
		m_value = BitConverter.SingleToInt32Bits(0f);
	}

	public BCryptFloat(bool bCrypt) : this()
	{
		if (bCrypt) SetCrypt();
	}

	public float val
	{
		get { return BitConverter.Int32BitsToSingle(m_value ^ m_key); }
		set { m_value = BitConverter.SingleToInt32Bits(value) ^ m_key; }
	}

	public void SetCrypt()
	{
		float v = val;
		m_key = BCryptKey.NextInt();
		val = v;
	}
}
