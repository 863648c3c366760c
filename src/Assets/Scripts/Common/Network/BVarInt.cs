/*
 * Encodes unsigned values of up to 30 bits in one to four bytes and decodes them back. The top two
 * bits of the first byte hold the byte count minus one, and the value fills the remaining 30 bits
 * high byte first. The stream writer uses this form for length prefixes, counts and small ints.
 */
using UnityEngine;
using System;

public class BVarInt
{
    // 30bit 초과??
    public static bool IsOverflow(int i)
    {
        return( IsOverflow( (uint)i ) );
    }
    /// <summary>
    /// True above 0x3FFFFFFF, the largest value the 30-bit form can hold. Set returns null for
    /// exactly these values.
    /// </summary>
    public static bool IsOverflow( uint ui )
    {
        return( 0x3FFFFFFF < ui ? true : false );
    }

	public static byte[] Set(int i)
	{
		return( Set( (uint)i ) );
	}
    /// <summary>
    // 0x00 ~ 0x3F(  6bit)	: 1 byte
    // 0x40 ~ 0x3FFF(14bit)	: 2 byte
    // 0x4000 ~ 0x3FFFFF(22bit)	: 3 byte
    // 0x400000 ~ 0x3FFFFFFF(30bit)	: 4 byte
    /// </summary>
    public static byte[] Set(uint i)
    {
        byte[] m = null;

        byte[] size = BitConverter.GetBytes(i);

        if (i <= 0x3F)
        {
            m = new byte[1] { size[0] };
        }
        else if (i <= 0x3FFF)
        {
            // For 300 (0x12C) the bytes are 0x41 0x2C. The 0x40 bit marks the two-byte form, and
            // 0x01 is the value's high byte.
            m = new byte[2] { (byte)(size[1] | 0x40), size[0] };
        }
        else if (i <= 0x3FFFFF)
        {
            m = new byte[3] { (byte)(size[2] | 0x80), size[1], size[0] };
        }
        else if (i <= 0x3FFFFFFF)
        {
            m = new byte[4] { (byte)(size[3] | 0xC0), size[2], size[1], size[0] };
        }
        else
        {
            return null;
        }

        return m;
    }


	public static bool Get( byte[] m, int pos, out int size, out int varlen )
	{
		uint	uisize = 0;
		bool	ret = Get( m, pos, out uisize, out varlen );
		size = (int)uisize;
		return( ret );
	}
    public static bool Get(byte[] m, int pos, out uint size, out int varlen)
    {
        size	= 0;
		varlen	= 0;

        if (m == null)
            return false;

        if (m.Length <= pos)
            return false;

        // If the input is too short for the length the first byte claims, the method returns false
        // with size 0 but varlen already set.
        varlen = Len(m[pos]);

        if (m.Length < (pos + varlen))
            return false;

        byte[] arg4 = new byte[4];

        if (varlen == 1)
        {
            arg4[0] = m[pos];
        }
        else if (varlen == 2)
        {
            arg4[0] = m[pos + 1];
            // Masking with 0x3F drops the length bits. arg4 is filled low byte first for
            // BitConverter.ToUInt32, so 0x41 0x2C decodes to 300 again.
            arg4[1] = (byte)(m[pos] & 0x3F);
        }
        else if (varlen == 3)
        {
            arg4[0] = m[pos + 2];
            arg4[1] = m[pos + 1];
            arg4[2] = (byte)(m[pos] & 0x3F);
        }
        else if (varlen == 4)
        {
            arg4[0] = m[pos + 3];
            arg4[1] = m[pos + 2];
            arg4[2] = m[pos + 1];
            arg4[3] = (byte)(m[pos] & 0x3F);
        }
        else
        {
            return false;
        }

		size = BitConverter.ToUInt32(arg4, 0);

		return( true );
    }

    public static int Len(byte m)
    {
        int len = ( m >> 6 ) + 1;
        return len;
    }
}
