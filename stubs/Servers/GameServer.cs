// Stand-in for the game server: prints every packet and answers from a reply table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Servers
{
    /// <summary>
    /// Frames as PacketManager does; replies and pushes come from the table's lines.
    /// </summary>
    public class GameServer
    {
        public static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public List<KeyValuePair<int, object>> Received = new List<KeyValuePair<int, object>>();

        private Dictionary<int, Type> requests = new Dictionary<int, Type>();
        private List<string[]> replies = new List<string[]>();
        private List<string[]> pushes = new List<string[]>();
        private List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;

        public int Port { get; private set; }

        public GameServer(int port, string table)
        {
            Port = port;
            foreach (string raw in File.ReadAllLines(table))
            {
                string line = raw.TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split('\t');
                if (f[0] == "request")
                {
                    requests[int.Parse(f[1])] = FindType(f[2]);
                }
                else if (f[0] == "reply" || f[0] == "push")
                {
                    FindType(f[3]);
                    (f[0] == "reply" ? replies : pushes).Add(f);
                }
                else
                {
                    throw new InvalidDataException("bad table line: " + line);
                }
            }
        }

        public static Type FindType(string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Prepend(typeof(PacketManager).Assembly).Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            return type ?? throw new InvalidDataException("unknown type " + name);
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
        }

        public object WaitFor(int opcode, int timeoutMs)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                object found;
                lock (Received)
                {
                    found = Received.LastOrDefault(r => r.Key == opcode && r.Value != null).Value;
                }
                if (found != null || DateTime.UtcNow >= end)
                {
                    return found;
                }
                Thread.Sleep(10);
            }
        }

        public void Push(string name)
        {
            foreach (string[] f in pushes.Where(f => f[1] == name))
            {
                Push(int.Parse(f[2]), Build(f, null));
            }
        }

        public void Push(int opcode, object message)
        {
            List<TcpClient> all;
            lock (clients)
            {
                all = new List<TcpClient>(clients);
            }
            foreach (TcpClient c in all)
            {
                try
                {
                    Send(c, opcode, message);
                }
                catch (Exception)
                {
                }
            }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(c);
                    }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                byte[] header = new byte[8];
                while (true)
                {
                    stream.ReadExactly(header);
                    byte[] body = new byte[PacketManager.ReadInt(header, 0) - 4];
                    stream.ReadExactly(body);
                    Handle(client, PacketManager.ReadInt(header, 4), body);
                }
            }
            catch (Exception)
            {
            }
            lock (clients)
            {
                clients.Remove(client);
            }
            client.Close();
        }

        private void Handle(TcpClient client, int opcode, byte[] body)
        {
            object message = null;
            Type type;
            if (requests.TryGetValue(opcode, out type))
            {
                try
                {
                    message = ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(body));
                }
                catch (Exception)
                {
                }
            }
            Console.WriteLine("<- " + opcode + (message != null ? Show(message) : " (" + body.Length + " bytes)"));
            lock (Received)
            {
                Received.Add(new KeyValuePair<int, object>(opcode, message));
            }
            try
            {
                foreach (string[] f in replies.Where(f => f[1] == opcode.ToString()))
                {
                    Send(client, int.Parse(f[2]), Build(f, message));
                }
            }
            catch (Exception x)
            {
                Console.WriteLine("! reply to " + opcode + ": " + x.Message);
            }
        }

        /// <summary>
        /// The reply's JSON with the copies of its sixth column: "path=field" puts the request's field at
        /// the path, "path=field@table.column" the column of the data table's row whose id is the field.
        /// </summary>
        private static object Build(string[] f, object request)
        {
            JsonNode body = JsonNode.Parse(f[4]);
            if (f.Length > 5 && request != null)
            {
                foreach (string pair in f[5].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    string[] kv = pair.Split('=');
                    string[] source = kv[1].Split('@');
                    object value = request.GetType().GetField(source[0]).GetValue(request);
                    JsonNode node = source.Length > 1 ? Lookup(source[1].Split('.'), value.ToString()) : JsonSerializer.SerializeToNode(value, Json);
                    Set(body, kv[0].Split('.'), node);
                }
            }
            return body.Deserialize(FindType(f[3]), Json);
        }

        private static JsonNode Lookup(string[] column, string id)
        {
            string[] lines = File.ReadAllLines(Path.Combine(UnityEngine.Resources.Folder, "Data", column[0] + ".txt"));
            int at = Array.IndexOf(lines[0].Split('\t'), column[1]);
            return JsonNode.Parse(lines.Select(l => l.Split('\t')).First(cells => cells[0] == id)[at]);
        }

        private static void Set(JsonNode node, string[] path, JsonNode value)
        {
            int index;
            for (int i = 0; i < path.Length - 1; i++)
            {
                node = int.TryParse(path[i], out index) ? node[index] : node[path[i]];
            }
            string last = path[path.Length - 1];
            if (int.TryParse(last, out index))
            {
                node[index] = value;
            }
            else
            {
                node[last] = value;
            }
        }

        private static void Send(TcpClient client, int opcode, object message)
        {
            byte[] frame = PacketManager.Frame(opcode, message);
            Console.WriteLine("-> " + opcode + (message == null ? " (0 bytes)" : Show(message)));
            lock (client)
            {
                client.GetStream().Write(frame, 0, frame.Length);
            }
        }

        private static string Show(object message)
        {
            return " " + message.GetType().FullName + " " + JsonSerializer.Serialize(message, message.GetType(), Json);
        }
    }
}
