/*
 * Reads binary values from a MemoryStream, bounded by a caller-supplied size instead of the
 * stream's length. The stream constructor rewinds the stream to zero. Each Read overload returns 0
 * with a default value when no stream is set. Otherwise it clamps its byte count to GetSpace (size
 * minus current position) and returns the count consumed. Strings carry a 4-byte int length
 * prefix. Seek moves forward from the current position, also clamped.
 */
using System;
using System.IO;
using UnityEngine;

public class XReadStream 
{
	public MemoryStream m_buffer = null;
	/// <summary>
	/// Set to the same stream as m_buffer; every read and seek goes through this reference.
	/// </summary>
	public MemoryStream m_current = null;
	public int m_curry_positon = 0;
    /// <summary>
    /// Logical end of the data, used by GetSpace in place of the stream's Length.
    /// </summary>
    public uint m_buffer_size = 0;

    public XReadStream() 
    {
        this.m_buffer = null;
        this.m_current = null;
        this.m_buffer_size = 0;
    }

    public XReadStream(MemoryStream buffer, uint buffer_size) 
	{
		this.m_buffer = buffer;
		this.m_current = buffer;
		this.m_current.Position = 0;
        this.m_buffer_size = buffer_size;
	}

	public uint Read(byte[] buf, uint maxsize)
	{
		if (this.m_current == null)
			return 0;
			
		// Example: maxsize 10 with 6 bytes left reads 6 and returns 6, writing only buf[0..5].
		uint readSize = Math.Min(maxsize, this.GetSpace());
			
		byte[] value = new byte[readSize];
		this.m_current.Read(value, 0, (int)readSize);
		
		Array.Copy(value, 0, buf, 0, (int)readSize);
		
		return readSize;
	}
	
	public uint Read(out int value)
	{
		if (this.m_current == null)
		{
			value = 0;
			return 0;
		}
			
		// Asks for 4 bytes, fewer if the remaining space is smaller.
		uint readSize = Math.Min(4u, GetSpace());
			
		byte[] buf = new byte[readSize];
		this.m_current.Read(buf, 0, (int)readSize);
		
		value = bytesToInt(buf, 0);
		
		return readSize;
	}
	
	public uint Read(out uint value)
	{
		if (this.m_current == null)
		{
			value = 0;
			return 0;
		}
			
		uint readSize = Math.Min(4u, GetSpace());
			
		byte[] buf = new byte[readSize];
		this.m_current.Read(buf, 0, (int)readSize);
		
		value = (uint)bytesToInt(buf, 0);
		
		return readSize;
	}
	
	public uint Read(out float value)
	{
		if (this.m_current == null)
		{
			value = 0;
			return 0;
		}
		uint readSize = Math.Min(4u, GetSpace());
		byte[] buf = new byte[readSize];
		this.m_current.Read(buf, 0, (int)readSize);
		value = BitConverter.ToSingle(buf, 0);
		return readSize;
	}
	
	public uint Read(out ushort value)
	{
		if (this.m_current == null)
		{
			value = 0;
			return 0;
		}
			
		uint readSize = Math.Min(2u, GetSpace());
			
		byte[] buf = new byte[readSize];
		this.m_current.Read(buf, 0, (int)readSize);
		
		value = BitConverter.ToUInt16(buf, 0);
		
		return readSize;
	}
	
	public uint Read(out char value)
	{
		if (this.m_current == null)
		{
			value = '\0';
			return 0;
		}
			
		uint readSize = Math.Min(1u, GetSpace());
			
		byte[] buf = new byte[readSize];
		this.m_current.Read(buf, 0, (int)readSize);
		
		value = (char)buf[0];
		
		return readSize;
		
	}
	
	public uint Read(byte[][] value, int width, int height)
	{
		if (this.m_current == null)
		{
            value = new byte[1][];
			value[0] = new byte[1];
			value[0][0] = 0;
			return 0;
		}
		
		// The returned count is width*height clamped to the remaining space, while the loop reads
		// height bytes into each of the width rows.
		uint buff_size = (uint)(width * height);
		uint work_size = Math.Min(buff_size, this.GetSpace());
		for (int i = 0; i < width; ++i)
		{
			this.m_current.Read(value[i], 0, height);
		}
		
		return work_size;
	}
	
	public uint Read(out ushort[]value)
	{
		value = new ushort[4];
		if (this.m_current == null)
		{
			return 0;
		}
		
		// The return value is one element's size, for example 2, even though four elements are
		// read.
		uint readSize = Math.Min(2u, this.GetSpace());
		byte[] buf = new byte[readSize];
		for (int i = 0; i < 4; ++i)
		{
			this.m_current.Read(buf, 0, (int)readSize);
			value[i] = BitConverter.ToUInt16(buf, 0);
		}
		return readSize;
	}

    public uint Read(out string str) 
    {
        int size;
        Read(out size);
        // Example: prefix 5 with 5 or more bytes left decodes 5 ASCII bytes and returns 9. A zero,
        // negative or too large prefix gives null and returns 4, leaving the position just after
        // the prefix.
        if (size > 0 && (uint)size <= this.GetSpace())
        {
            byte[] value = new byte[size];
            this.m_current.Read(value, 0, size);
            str = System.Text.Encoding.ASCII.GetString(value, 0, value.Length);
            return (uint)(size + 4);
        }
        else
        {
            str = null;
            return 4;
        }
    }
	
	public static int bytesToInt(byte[] src, int offset) 
	{  
		// Low byte first: bytes 01 00 00 00 give 1, and 00 01 00 00 give 256.
		return ((src[offset] & 0xFF)  
				| ((src[offset + 1] & 0xFF) << 8)  
				| ((src[offset + 2] & 0xFF) << 16)  
				| ((src[offset + 3] & 0xFF) << 24));  
	}  
	
	public void Seek(uint offset)
	{
		// Clamping keeps the position at or before m_buffer_size.
		uint work_offset = System.Math.Min(offset, this.GetSpace());
		this.m_current.Seek(work_offset, SeekOrigin.Current);
	}
	
	public uint GetSpace()
	{
		// Needs m_current to be set; the position is taken from m_current.
		return (uint)(this.m_buffer_size - this.m_current.Position);
	}
}
