/// <summary>
/// 메모리상에서 값을 섞어(XOR) 보관하는 long. SetCrypt() 또는 new BCryptInt64(true) 이후 키가 적용된다.
/// </summary>
public class BCryptInt64
{
	private long m_key;
	private long m_value;

	public BCryptInt64()
	{
		m_key = 0;
		m_value = 0;
	}

	public BCryptInt64(bool bCrypt) : this()
	{
		if (bCrypt) SetCrypt();
	}

	public long val
	{
		get { return m_value ^ m_key; }
		set { m_value = value ^ m_key; }
	}

	public void SetCrypt()
	{
		long v = val;
		m_key = BCryptKey.NextLong();
		val = v;
	}
}
