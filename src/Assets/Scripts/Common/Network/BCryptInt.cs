/// <summary>
/// 메모리상에서 값을 섞어(XOR) 보관하는 int. SetCrypt() 또는 new BCryptInt(true) 이후 키가 적용된다.
/// </summary>
public class BCryptInt
{
	private int m_key;
	private int m_value;

	public BCryptInt()
	{
		m_key = 0;
		m_value = 0;
	}

	public BCryptInt(bool bCrypt) : this()
	{
		if (bCrypt) SetCrypt();
	}

	public int val
	{
		get { return m_value ^ m_key; }
		set { m_value = value ^ m_key; }
	}

	// 새 키로 다시 섞는다.
	public void SetCrypt()
	{
		int v = val;
		m_key = BCryptKey.NextInt();
		val = v;
	}
}
