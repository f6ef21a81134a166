/*
 * Builds a request as a byte stream in the layout InBoundMessage reads: big-endian numbers and
 * strings with a 16-bit length prefix. addHead writes the command name as the first field, so it
 * comes before any other write. getReq returns the same object for App.ws.send.
 */
using System.IO;
using System.Text;

public class OutBounMessage
{
    public string command;
    MemoryStream stream = new MemoryStream();

    public OutBounMessage(string command)
    {
        this.command = command;
    }

    public void addHead()
    {
        writeAcii(command);
    }

    public void writeByte(int value)
    {
        stream.WriteByte((byte)value);
    }

    public void writeShort(int value)
    {
        writeNumber(value, 2);
    }

    public void writeInt(int value)
    {
        writeNumber(value, 4);
    }

    public void writeLong(long value)
    {
        writeNumber(value, 8);
    }

    public void writeAcii(string value)
    {
        // A null string is written as an empty one, so only its zero length goes out.
        writeBytes(Encoding.ASCII.GetBytes(value ?? ""));
    }

    public void writeString(string value)
    {
        writeBytes(Encoding.UTF8.GetBytes(value ?? ""));
    }

    public OutBounMessage getReq()
    {
        return this;
    }

    public byte[] getBytes()
    {
        return stream.ToArray();
    }

    void writeBytes(byte[] bytes)
    {
        writeShort(bytes.Length);
        stream.Write(bytes, 0, bytes.Length);
    }

    void writeNumber(long value, int size)
    {
        // Writes the most significant byte first, so writeShort(258) gives 01 02. Bits above size
        // bytes are dropped, so writeShort(70000) keeps only the low 16 bits.
        for (int i = size - 1; i >= 0; i--)
        {
            stream.WriteByte((byte)(value >> (8 * i)));
        }
    }
}
