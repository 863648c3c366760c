/// <summary>
/// 메모리상에서 값을 섞어(XOR) 보관하는 bool.
/// </summary>
public class BCryptBool
{
	private int m_key;
	private int m_value;

	public BCryptBool()
	{
		m_key = 0;
		m_value = 0;
	}

	public BCryptBool(bool bCrypt) : this()
	{
		if (bCrypt) SetCrypt();
	}

	public bool val
	{
		get { return ((m_value ^ m_key) & 1) != 0; }
		set { m_value = (value ? 1 : 0) ^ m_key; }
	}

	public void SetCrypt()
	{
		bool v = val;
		m_key = BCryptKey.NextInt();
		val = v;
	}
}
