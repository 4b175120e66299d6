/// <summary>
/// Byte buffer reader.
/// </summary>
public class ByteArrayEx
{
    public ByteArrayEx(int capacity)
    {
    }

    public void InitBytesArray(byte[] bytes, int length)
    {
    }
}
