/*
 * Defines the packet base type, a registry that builds packets from a read stream by ID, and a
 * writer that serializes packets into a fixed byte buffer. Each packet subclass reports its ID and
 * writes its fields through BProtocolStreamWrite. There every field is a record made of an index
 * byte and value bytes, with a BVarInt length prefix spliced in at the record's start afterwards.
 * Packing writes the packet ID and sequence, then the fields, then a BVarInt prefix for the whole
 * length. Register<T> must be called for each packet type before BProtocolMaker.Make can build it.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// 패킷 정의
/// </summary>

public abstract class BProtocolBase
{
    /// <summary>
    /// Server return codes. IsReturnFail treats every value except RETURN_SUCCESS as failure.
    /// </summary>
    public const int RETURN_SUCCESS					= 100;
    public const int RETURN_FAIL_SESSION			= 240;
	public const int RETURN_FAIL_SESSION_EXPIRE		= 241;
    public const int RETURN_FAIL_TIMESTAMP			= 250;
	public const int RETURN_FAIL_NULL				= 200;
	public const int RETURN_FAIL_MAINTENANCE		= 201;

	public const string ACTION_BUY_ITEM				= "BUY_ITEM";
	public const string ACTION_BUY_AQUA				= "BUY_AQUA";
	public const string ACTION_BUY_AQUASLOT			= "BUY_AQUASLOT";
	public const string ACTION_REFRESH_DAILYQUEST	= "REFRESH_DAILYQUEST";
	public const string ACTION_BUY_ENERGY			= "BUY_ENERGY";
	public const string ACTION_UPGRADE_ITEM			= "UPGRADE_ITEM";
	public const string ACTION_BUY_TICKET			= "BUY_TICKET";
	public const string ACTION_BUY_INVENSLOT		= "BUY_INVENSLOT";
	public const string ACTION_REPAIR_ROD			= "REPAIR_ROD";
	public const string ACTION_AQUATOUCH			= "AQUATOUCH";
	public const string ACTION_RETRY				= "RETRY";
	public const string ACTION_BUY_PACKAGE			= "BUY_PACKAGE";
	public const string ACTION_RESET_RODOPTION      = "RESET_RODOPTION";

	public const string SERVICE_HUB					= "H";
	public const string SERVICE_FACEBOOK			= "F";
	
    // 패킷 ID 알아오기
    public abstract ushort PacketID();

    // 압축하기
    public abstract bool Write( BProtocolStreamWrite stream );
	// 풀기
    public abstract bool Read( BProtocolStreamRead stream );

    // 압축하기
    public abstract void Write( JSONObject json );
	// 풀기
    public abstract void Read( JSONObject json );

    /// <summary>
    /// Set only through SetCrypt and never cleared in this class, so a packet marked for encryption
    /// stays marked.
    /// </summary>
    private bool m_bCrypt;
    public bool IsCrypt
    {
        get { return m_bCrypt; }
    }

	/// <summary>
	/// The base returns RETURN_FAIL_NULL, so a packet that does not override this always reports
	/// IsReturnFail as true.
	/// </summary>
	public virtual int ReturnCode()
	{
		return( BProtocolBase.RETURN_FAIL_NULL );
	}
    public bool IsReturnFail
    {
        get { return( BProtocolBase.RETURN_SUCCESS == ReturnCode() ? false : true ); }
    }
    public bool IsReturn(int val)
    {
        return( ReturnCode() == val );
    }

    // 요청시에 부르는 virtual 함수로 암호화가 필요할 경우 override 하여 사용할것.
    public virtual void SetCrypt()
    {
        m_bCrypt = true;
    }
}
	
public class BProtocolMaker
{
	/// <summary>
	/// Maps a packet ID to a factory for that type. It is created by the first Register call, so
	/// calling Make before any registration hits a null dictionary and returns null through its
	/// catch.
	/// </summary>
	static Dictionary<int, DelegateMake> m_dicMaker;

	delegate BProtocolBase DelegateMake( BProtocolStreamRead sr );
	
    public static void Register<T>() where T : BProtocolBase, new()
    {
        if( null == m_dicMaker )
        {
			m_dicMaker = new Dictionary<int, DelegateMake>();
        }
		
        // An instance is built only to ask for its ID, because PacketID is an instance method.
        T t=new T();
        int pkid = t.PacketID();

		DelegateMake delegateMaker = new DelegateMake( BProtocolMaker.Make<T> );

		// Dictionary.Add throws if two registered types report the same packet ID, so each ID can
		// be registered once.
		m_dicMaker.Add( pkid, delegateMaker );
    }

    private static T Make<T>( BProtocolStreamRead sr ) where T : BProtocolBase, new()
    {
        T udp = new T();

		sr.m_error = string.Empty;
		sr.m_pkname = typeof(T).ToString();  // 에러나도 패킷이름 쓸 수 있도록.

		if( false == udp.Read( sr ) )
            return null;

		return( udp );
    }

    public static BProtocolBase Make( int pkid, BProtocolStreamRead sr )
    {
		try
		{
            // An unregistered pkid throws KeyNotFoundException here. That exception and any
            // exception from the packet's Read are logged when D.L is set, and Make returns null.
            DelegateMake delegateMaker = m_dicMaker[ pkid ];
			
			BProtocolBase pk = delegateMaker( sr );
			return( pk );
		}
		catch( Exception e )
		{
			if(D.L) Debug.LogError( "BProtocolBase Make() pkid=" + pkid + ", msg=" + e.Message );
		}
		
		return( null );
    }
}

/// <summary>
/// 주요 클래스들
/// 
/// BProtocolStreamWrite
/// 패킷에 기록
/// 
/// BProtocolStreamRead
/// 패킷에서 읽기
/// 
/// </summary>

public class BProtocolStreamWrite
{
    /// <summary>
    /// Fixed-size output buffer. Every Push checks against its length and returns false instead of
    /// growing it.
    /// </summary>
    public byte[] m_buf = null;
    public int m_pos;

	// This represents the last index which is written in packet.
    public byte m_last_idx = 0;

    public BProtocolStreamWrite(int bufsize)
    {
        m_buf = new byte[bufsize];
        Init();
    }
    public void Init()
    {
        m_pos = 0;
    }

    /// <summary>
    /// The packet ID and seq go first as two ushorts, then the packet's fields. If Write fails, the
    /// buffer is left partly filled and m_pos is not rewound.
    /// </summary>
    public bool Packing(BProtocolBase pk, ushort seq)
    {
        PushUShort(pk.PacketID());
        PushUShort(seq); // 다시한번

        if (pk.Write(this) == false)
        {
            return false;
        }

        // The prefix counts the body without itself, so a 40-byte body gets the one-byte prefix
        // 0x28. The loop moves the first prefix-length bytes to the end and writes the prefix over
        // them, the same splice ChangeByte does for each field.
        byte[] m = BVarInt.Set(m_pos);

        for (int i = 0; i < m.Length; i++)
        {
            PushByte(m_buf[i]);
            m_buf[i] = m[i];
        }

        return true;
    }

	public bool Write(BCryptBool v, byte idx)
    {
		bool _in = v.val;

		// m_last_idx is set before any byte is pushed, so after a failed write it still names the
		// field that failed.
		m_last_idx = idx;
		
        int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

		if( PushBool( _in ) == false )
		{
			return( false );
		}

        // varlen counts the index byte and the value but not the prefix spliced in next, so a bool
        // record gives varlen 2.
        int varlen = m_pos - startpos;

        byte[] m = BVarInt.Set(varlen);

        if (ChangeByte(m, startpos) == false)
        {
            return false;
        }

        return true;
    }

	public bool Write(BCryptInt v, byte idx)
    {
		int _in = v.val;

		m_last_idx = idx;
		
        int startpos = m_pos;
	
        if (PushByte(idx) == false)
        {
            return false;
        }
		
		// Casting to uint makes every negative int count as overflow. Values above 0x3FFFFFFF and
		// all negatives are written as a 0 byte followed by the four raw bytes of the int.
		if (BVarInt.IsOverflow(_in) == true)
		{
	        if (PushByte(0) == false)
	        {
	            return false;
	        }
			
			if (PushInt(_in) == false)
	        {
	            return false;
	        }
		}
		else
		{
			// Any other value is stored as a one- to four-byte BVarInt, so 300 becomes 0x41 0x2C.
			byte[] m = BVarInt.Set(_in);

	        if (PushBytes(m) == false)
	        {
				return( false );
	        }
		}
	
        int varlen = m_pos - startpos;

        byte[] m1 = BVarInt.Set(varlen);

        if (ChangeByte(m1, startpos) == false)
        {
            return false;
        }

        return true;
    }

    public bool Write(BCryptInt64 v, byte idx)
    {
        // A long always takes eight raw bytes; it has no variable-length form.
        long _in = v.val;

        m_last_idx = idx;

        int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

        if (PushInt64(_in) == false)
        {
            return false;
        }

        int varlen = m_pos - startpos;

        byte[] m = BVarInt.Set(varlen);

        if (ChangeByte(m, startpos) == false)
        {
            return false;
        }

        return true;
    }

	public bool Write(BCryptFloat v, byte idx)
    {
		float _in = v.val;

		m_last_idx = idx;
		
        int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

		if( PushFloat( _in ) == false )
		{
			return( false );
		}

        int varlen = m_pos - startpos;

        byte[] m = BVarInt.Set(varlen);

        if (ChangeByte(m, startpos) == false)
        {
            return false;
        }

        return true;
    }

    public bool Write(BCryptString v, byte idx)
    {
		string _in = v.val;
		
		m_last_idx = idx;
		
        int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

        // The string has no length field of its own. The record's length prefix marks where it
        // ends.
        byte[] m = Encoding.UTF8.GetBytes(_in);

        if (PushBytes(m) == false)
        {
            return false;
        }

        int varlen = m_pos - startpos;

        byte[] m1 = BVarInt.Set(varlen);

        if (ChangeByte(m1, startpos) == false)
        {
            return false;
        }

        return true;
    }

	public bool WriteClass<T>( T v, byte idx ) where T : BProtocolBase
    {
		m_last_idx = idx;

		int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

        // The nested packet's fields are written inline, so the whole nested packet becomes one
        // record under idx.
        if (v.Write(this) == false)
        {
            return false;
        }

        int varlen = m_pos - startpos;

        byte[] m = BVarInt.Set(varlen);

        if (ChangeByte(m, startpos) == false)
        {
            return false;
        }

        return true;
    }

	public bool WriteArray<T>( BCryptList<T> v, byte idx ) where T : BProtocolBase
    {
		m_last_idx = idx;

		int startpos = m_pos;

        if (PushByte(idx) == false)
        {
            return false;
        }

		int count = v.Count;

        // The layout is the index byte, a BVarInt element count, then each element's fields back
        // to back with no per-element prefix. An empty list gives the index plus a count byte of
        // 0.
        byte[] m2 = BVarInt.Set(count);

        if (PushBytes(m2) == false)
        {
            return false;
        }

        foreach (T pbClass in v)
        {
            if (pbClass.Write(this) == false)
            {
                return false;
            }
        }

        int varlen = m_pos - startpos;

        byte[] m1 = BVarInt.Set(varlen);

        if (ChangeByte(m1, startpos) == false)
        {
            return false;
        }

        return true;
    }

    public bool PushByte(byte v)
    {
        if (m_pos + 1 > m_buf.Length)
            return false;

        m_buf[m_pos] = v;
        m_pos++;

        return true;
    }
    public bool PushBool(bool v)
    {
        if (m_pos + 1 > m_buf.Length)
            return false;

        // BitConverter gives one byte for a bool: 1 for true, 0 for false.
        byte[] m = BitConverter.GetBytes(v);
        m_buf[m_pos] = m[0];
        m_pos++;

        return true;
    }
    bool PushBytes(byte[] v)
    {
        if (m_pos + v.Length > m_buf.Length)
            return false;

        for (int i = 0; i < v.Length; i++)
        {
            m_buf[m_pos + i] = v[i];
        }
        m_pos += v.Length;

        return true;
    }
    bool PushInt(int v)
    {
        if (m_pos + 4 > m_buf.Length)
            return false;

        // BitConverter uses the machine's byte order, so multi-byte fields follow the platform's
        // endianness, while BVarInt values are written high byte first.
        byte[] m = BitConverter.GetBytes(v);
        m_buf[m_pos] = m[0];
        m_buf[m_pos + 1] = m[1];
        m_buf[m_pos + 2] = m[2];
        m_buf[m_pos + 3] = m[3];
        m_pos += 4;

        return true;
    }
    bool PushInt64(long v)
    {
        if (m_pos + 8 > m_buf.Length)
            return false;

        byte[] m = BitConverter.GetBytes(v);
        m_buf[m_pos] = m[0];
        m_buf[m_pos + 1] = m[1];
        m_buf[m_pos + 2] = m[2];
        m_buf[m_pos + 3] = m[3];
        m_buf[m_pos + 4] = m[4];
        m_buf[m_pos + 5] = m[5];
        m_buf[m_pos + 6] = m[6];
        m_buf[m_pos + 7] = m[7];
        m_pos += 8;

        return true;
    }
    public bool PushUShort(ushort v)
    {
        if (m_pos + 2 > m_buf.Length)
            return false;

        byte[] m = BitConverter.GetBytes(v);
        m_buf[m_pos] = m[0];
        m_buf[m_pos + 1] = m[1];
        m_pos += 2;

        return true;
    }
    /// <summary>
    /// Skips pos bytes without writing them, leaving whatever the buffer already held there.
    /// </summary>
    public bool Move(int pos)
    {
        if (m_pos + pos > m_buf.Length)
        {
            return false;
        }

        m_pos += pos;

        return true;
    }

    /// <summary>
    /// Overwrites two bytes at an absolute offset without moving m_pos. The bound checked is the
    /// buffer size, not the bytes written so far.
    /// </summary>
    public bool SetValue(int more, ushort v)
    {
        if (more + 2 > m_buf.Length)
            return false;

        byte[] m = BitConverter.GetBytes(v);
        m_buf[more] = m[0];
        m_buf[more + 1] = m[1];
        
        return true;
    }

    bool PushFloat(float v)
    {
        if (m_pos + 4 > m_buf.Length)
            return false;

        byte[] m = BitConverter.GetBytes(v);
        m_buf[m_pos] = m[0];
        m_buf[m_pos + 1] = m[1];
        m_buf[m_pos + 2] = m[2];
        m_buf[m_pos + 3] = m[3];
        m_pos += 4;

        return true;
    }

    bool PushString(string v)
    {
        byte[] m = Encoding.UTF8.GetBytes(v);

        if (m_pos + m.Length > m_buf.Length)
            return false;

        for (int i = 0; i < m.Length; i++)
        {
            m_buf[m_pos + i] = m[i];
        }
        m_pos += m.Length;

        return true;
    }

    /// <summary>
    /// Inserts prefix v at pos without shifting the record: the record's first v.Length bytes are
    /// copied to the end and v takes their place. For record 03 01 at pos 10 and prefix 02, the
    /// bytes become 02 01 03 and m_pos grows by one.
    /// </summary>
    bool ChangeByte(byte[] v, int pos)
    {
        // Fails if nothing was written at pos or if no room is left for the prefix.
        if (pos >= m_pos)
            return false;

        if (this.m_buf.Length < m_pos + v.Length)
            return false;

        for (int i = 0; i < v.Length; i++)
        {
            m_buf[m_pos + i] = m_buf[pos + i];
            m_buf[pos + i] = v[i];
        }

        m_pos += v.Length;
        return true;
    }

	// 실제 패킷 시작위치 겟
	public byte[] Buffer
    {
		get
		{
	        // Each read returns a new array of exactly m_pos bytes, so later writes do not change
	        // a copy already taken.
	        byte[] m = new byte[m_pos];
	
	        for (int i = 0; i < m_pos; i++)
	        {
	            m[i] = m_buf[i];
	        }
	
	        return m;
		}
    }	

}
