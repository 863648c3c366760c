using UnityEngine;
using System;
using System.Text;

/// <summary>
/// BProtocolStreamWrite 로 기록한 패킷에서 읽기.
/// 
/// 필드 하나 = [길이(BVarInt)] + [idx][값] 이며, 쓰는 쪽(ChangeByte)이 길이를 앞에 넣으면서
/// 밀려난 앞 바이트들을 필드 끝으로 옮겨 놓았으므로 읽을 때 원래 순서로 되돌린다.
/// </summary>
public class BProtocolStreamRead
{
	private byte[]	m_buf		= null;
	private int		m_pos;
	private int		m_end;							// 지금 읽는 범위의 끝 (클래스/배열 안에서는 그 필드의 끝)

	public string	m_error		= string.Empty;		// 마지막 에러
	public string	m_pkname	= string.Empty;		// 읽고 있는 패킷 이름

	public void Init(byte[] buf, int len)
	{
		if (buf == null) len = 0;
		if (len > (buf == null ? 0 : buf.Length)) len = buf.Length;

		m_buf = new byte[len];
		if (len > 0) Array.Copy(buf, m_buf, len);
		m_pos = 0;
		m_end = len;
		m_error = string.Empty;
	}

	public bool Read(BCryptBool v, byte idx)
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		if (end - pos != 1) return Fail("bool size", idx);

		v.val = BitConverter.ToBoolean(m_buf, pos);
		m_pos = end;
		return true;
	}

	public bool Read(BCryptInt v, byte idx)
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		if (end - pos == 5 && m_buf[pos] == 0)
		{
			// 30bit 초과 : 0 + int32
			v.val = BitConverter.ToInt32(m_buf, pos + 1);
		}
		else
		{
			int size, varlen;
			if (BVarInt.Get(m_buf, pos, out size, out varlen) == false || pos + varlen != end)
			{
				return Fail("int", idx);
			}
			v.val = size;
		}

		m_pos = end;
		return true;
	}

	public bool Read(BCryptInt64 v, byte idx)
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		if (end - pos != 8) return Fail("int64 size", idx);

		v.val = BitConverter.ToInt64(m_buf, pos);
		m_pos = end;
		return true;
	}

	public bool Read(BCryptFloat v, byte idx)
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		if (end - pos != 4) return Fail("float size", idx);

		v.val = BitConverter.ToSingle(m_buf, pos);
		m_pos = end;
		return true;
	}

	public bool Read(BCryptString v, byte idx)
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		v.val = Encoding.UTF8.GetString(m_buf, pos, end - pos);
		m_pos = end;
		return true;
	}

	public bool ReadClass<T>(T v, byte idx) where T : BProtocolBase
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		int oldEnd = m_end;
		m_pos = pos;
		m_end = end;

		bool ret = v.Read(this);

		m_end = oldEnd;
		if (ret == false) return false;

		m_pos = end;
		return true;
	}

	public bool ReadArray<T>(BCryptList<T> v, byte idx) where T : BProtocolBase, new()
	{
		int pos, end;
		if (BeginField(idx, out pos, out end) == false) return false;

		int count, varlen;
		if (BVarInt.Get(m_buf, pos, out count, out varlen) == false || pos + varlen > end)
		{
			return Fail("array count", idx);
		}

		int oldEnd = m_end;
		m_pos = pos + varlen;
		m_end = end;

		for (int i = 0; i < count; i++)
		{
			T t = new T();
			if (t.Read(this) == false)
			{
				m_end = oldEnd;
				return false;
			}
			v.Add(t);
		}

		m_end = oldEnd;
		m_pos = end;
		return true;
	}

	// 필드 머리를 읽고 [pos, end) 에 값 바이트가 오도록 되돌린다.
	bool BeginField(byte idx, out int pos, out int end)
	{
		pos = end = m_pos;

		int size, varlen;
		if (m_pos >= m_end || BVarInt.Get(m_buf, m_pos, out size, out varlen) == false)
		{
			return Fail("no field", idx);
		}

		int start = m_pos;
		if (size < varlen || start + varlen + size > m_end)
		{
			return Fail("field size " + size, idx);
		}

		// [start+varlen, start+size) 는 원래 varlen 번째 바이트부터, [start+size, start+size+varlen) 는 원래 앞 바이트들
		byte[] head = new byte[varlen];
		Array.Copy(m_buf, start + size, head, 0, varlen);
		Array.Copy(m_buf, start + varlen, m_buf, start + varlen + varlen, size - varlen);
		Array.Copy(head, 0, m_buf, start + varlen, varlen);

		int body = start + varlen;
		end = body + size;

		// 되돌리기는 한번만: 읽기는 앞으로만 진행된다.
		if (m_buf[body] != idx)
		{
			return Fail("idx mismatch, read=" + m_buf[body], idx);
		}

		pos = body + 1;
		return true;
	}

	bool Fail(string msg, byte idx)
	{
		m_error = m_pkname + " read fail: idx=" + idx + ", " + msg + ", pos=" + m_pos;
		if (D.L) Debug.LogError("BProtocolStreamRead: " + m_error);
		return false;
	}
}
