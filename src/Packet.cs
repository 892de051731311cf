using System.IO;

/// <summary>
/// One packet from the server: its opcode and its protobuf body.
/// </summary>
public class Packet
{
    private int opcode;
    private byte[] body;

    public Packet(int opcode, byte[] body)
    {
        this.opcode = opcode;
        this.body = body;
    }

    public int getOpcode()
    {
        return opcode;
    }

    /// <summary>
    /// The opcode within its module of a thousand: 10002 gives 2.
    /// </summary>
    public int getSubcode()
    {
        return opcode % 1000;
    }

    public Stream generateStream()
    {
        return new MemoryStream(body, false);
    }
}
