using System;

/// <summary>
/// Byte buffer reader over a buffer of fixed capacity (little-endian reads).
/// </summary>
public class ByteArrayEx
{
    private readonly byte[] m_Buffer;
    private int m_Length;
    private int m_Position;

    public ByteArrayEx(int capacity)
    {
        m_Buffer = new byte[capacity];
    }

    /// <summary>Copies length bytes into the buffer and reads from its start.</summary>
    public void InitBytesArray(byte[] bytes, int length)
    {
        Array.Copy(bytes, m_Buffer, length);
        m_Length = length;
        m_Position = 0;
    }

    public byte readByte()
    {
        Check(1);
        return m_Buffer[m_Position++];
    }

    public int readInt()
    {
        Check(4);
        int v = BitConverter.ToInt32(m_Buffer, m_Position);
        m_Position += 4;
        return v;
    }

    public float readFloat()
    {
        Check(4);
        float v = BitConverter.ToSingle(m_Buffer, m_Position);
        m_Position += 4;
        return v;
    }

    /// <summary>The data is shorter than the buffer: reading past the data's end throws.</summary>
    private void Check(int count)
    {
        if (m_Position + count > m_Length)
        {
            throw new IndexOutOfRangeException("ByteArrayEx: read past the end");
        }
    }
}
