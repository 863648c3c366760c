/// <summary>
/// 메모리상에서 문자들을 섞어(XOR) 보관하는 string. null 도 그대로 복원된다.
/// </summary>
public class BCryptString
{
	private int		m_key;
	private char[]	m_value;

	public BCryptString()
	{
		m_key = 0;
		m_value = new char[0];
	}

	public BCryptString(bool bCrypt) : this()
	{
		if (bCrypt) SetCrypt();
	}

	public string val
	{
		get
		{
			if (m_value == null) return null;

			char[] c = new char[m_value.Length];
			for (int i = 0; i < c.Length; i++)
			{
				c[i] = (char)(m_value[i] ^ Mask(i));
			}
			return new string(c);
		}
		set
		{
			if (value == null)
			{
				m_value = null;
				return;
			}

			m_value = new char[value.Length];
			for (int i = 0; i < m_value.Length; i++)
			{
				m_value[i] = (char)(value[i] ^ Mask(i));
			}
		}
	}

	// 위치마다 다른 16bit 마스크
	private char Mask(int i)
	{
		if (m_key == 0) return (char)0;
		uint k = (uint)m_key;
		k = (k >> (i % 16)) | (k << (32 - (i % 16)));
		return (char)((k ^ (uint)(i * 0x9E37)) & 0xFFFF);
	}

	public void SetCrypt()
	{
		string v = val;
		m_key = BCryptKey.NextInt();
		val = v;
	}
}
