/*
 * Holds a single TcpClient. Connect closes any earlier client and starts a background thread that
 * reads frames and queues them as Packets. sendProto writes frames from the calling thread under a
 * lock. The main thread drains the queue through TryReceive. Close also replaces the queue, so
 * packets still waiting from an old connection are dropped.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The socket to the game server. A frame is the length of what follows (4 bytes, big-endian), the
/// opcode (4 bytes, big-endian) and the protobuf body. What arrives waits in a queue for the main thread.
/// </summary>
public class PacketManager
{
    private static PacketManager instance;

    private TcpClient client;
    private NetworkStream stream;
    /// <summary>
    /// The reader thread enqueues while the main thread dequeues, so a concurrent queue is needed.
    /// </summary>
    private ConcurrentQueue<Packet> received = new ConcurrentQueue<Packet>();

    public static PacketManager getInstance()
    {
        if (instance == null)
        {
            instance = new PacketManager();
        }
        return instance;
    }

    public bool IsConnected
    {
        get { return client != null && client.Connected; }
    }

    public void Connect(string host, int port)
    {
        Close();
        client = new TcpClient();
        client.Connect(host, port);
        stream = client.GetStream();
        // The thread keeps its own client reference. After a reconnect, the old reader can compare
        // it with the field and see that it no longer owns the connection.
        TcpClient current = client;
        new Thread(() => Receive(current)) { IsBackground = true }.Start();
    }

    public void Close()
    {
        if (client != null)
        {
            // Closing the client ends the old reader's blocking Read with a zero count or an
            // exception, which ends that thread.
            client.Close();
            client = null;
        }
        received = new ConcurrentQueue<Packet>();
    }

    /// <summary>
    /// A null message sends an empty body.
    /// </summary>
    public void sendProto(int opcode, object proto)
    {
        if (!IsConnected)
        {
            Debug.LogError("sendProto " + opcode + ": not connected");
            return;
        }
        byte[] frame = Frame(opcode, proto);
        // The lock keeps whole frames written by different threads from interleaving on the
        // stream.
        lock (this)
        {
            stream.Write(frame, 0, frame.Length);
        }
    }

    /// <summary>
    /// The frame of a message; a null message has an empty body.
    /// </summary>
    public static byte[] Frame(int opcode, object proto)
    {
        MemoryStream body = new MemoryStream();
        if (proto != null)
        {
            ProtoBuf.Serializer.NonGeneric.Serialize(body, proto);
        }
        // A 10-byte body gives an 18-byte frame: length 14 (opcode plus body), then the opcode,
        // then the body at offset 8.
        byte[] frame = new byte[8 + body.Length];
        WriteInt(frame, 0, 4 + (int)body.Length);
        WriteInt(frame, 4, opcode);
        body.ToArray().CopyTo(frame, 8);
        return frame;
    }

    public bool TryReceive(out Packet packet)
    {
        return received.TryDequeue(out packet);
    }

    private void Receive(TcpClient owner)
    {
        try
        {
            NetworkStream input = owner.GetStream();
            byte[] header = new byte[8];
            while (ReadFully(input, header))
            {
                // The length field counts the opcode, so the body is the length minus 4. A length
                // of exactly 4 gives an empty body.
                byte[] body = new byte[ReadInt(header, 0) - 4];
                if (!ReadFully(input, body))
                {
                    break;
                }
                received.Enqueue(new Packet(ReadInt(header, 4), body));
            }
        }
        catch (Exception e)
        {
            // Errors from a reader whose client has since been replaced or closed are expected, so
            // only the current connection's errors are logged.
            if (owner == client)
            {
                Debug.LogError("connection lost: " + e.Message);
            }
        }
    }

    private static bool ReadFully(Stream input, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            // Read can return fewer bytes than asked for, so the loop repeats until the buffer is
            // full. A count of 0 means the peer closed the connection.
            int count = input.Read(buffer, read, buffer.Length - read);
            if (count <= 0)
            {
                return false;
            }
            read += count;
        }
        return true;
    }

    private static void WriteInt(byte[] buffer, int offset, int value)
    {
        // The value is written big-endian: 0x01020304 becomes the bytes 01 02 03 04.
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    public static int ReadInt(byte[] buffer, int offset)
    {
        // This reverses WriteInt. Each byte is promoted to int before shifting, so it lands in its
        // own octet.
        return buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3];
    }
}
