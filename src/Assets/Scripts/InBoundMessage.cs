/*
 * Reads a server reply in order from a byte array. Each read moves a shared cursor forward, so
 * fields must be read in exactly the order the sender wrote them. Numbers are big-endian, strings
 * carry a 16-bit length prefix, and reading past the end throws.
 */
using System.Text;

public class InBoundMessage
{
    public string command;
    public int status;
    byte[] data;
    int pos;

    public InBoundMessage(byte[] data)
    {
        this.data = data;
    }

    public int readByte()
    {
        // Returns 0 to 255, with no sign.
        return data[pos++];
    }

    public short readShort()
    {
        // Bytes FF FF give -1 after the cast, and 01 02 give 258.
        return (short)readNumber(2);
    }

    public int readInt()
    {
        return (int)readNumber(4);
    }

    public long readLong()
    {
        return readNumber(8);
    }

    public string readAscii()
    {
        return Encoding.ASCII.GetString(readBytes());
    }

    public string readString(bool trim = false)
    {
        string value = Encoding.UTF8.GetString(readBytes());
        return trim ? value.Trim() : value;
    }

    public string readStrings(bool trim)
    {
        return readString(trim);
    }

    byte[] readBytes()
    {
        // The length is taken as unsigned, so it runs from 0 to 65535 and never turns negative.
        int length = (ushort)readShort();
        byte[] bytes = new byte[length];
        System.Array.Copy(data, pos, bytes, 0, length);
        pos += length;
        return bytes;
    }

    long readNumber(int size)
    {
        long value = 0;
        for (int i = 0; i < size; i++)
        {
            // Shifts the earlier bytes up, so the first byte read ends as the most significant.
            value = (value << 8) | data[pos++];
        }
        return value;
    }
}
