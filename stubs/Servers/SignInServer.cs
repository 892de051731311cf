// Stand-in for the sign-in service: answers the api2 paths the client calls with signed codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Servers
{
    /// <summary>
    /// A request's code is JSON followed by MD5((key + JSON + key).ToUpper()) for a key in SignKeys.
    /// </summary>
    public class SignInServer
    {
        public List<string> SignKeys = new List<string> { "YOUR_SECURITY_CODE", "YOUR_SIGN_KEY" };
        public string ServerName = "测试一区";
        public GameServer Game;
        public List<string> BetaCodes = new List<string> { "BETA2026" };
        public Dictionary<string, string> InviteCards = new Dictionary<string, string> { { "GIFT2026", "[{\"itemType\":1,\"itemId\":30101,\"itemCount\":5},{\"itemType\":1,\"itemId\":21001,\"itemCount\":10}]" } };
        public string NoticeTitle = "游戏公告";
        public string NoticeText = "欢迎来到新服，祝您游戏愉快！";
        public List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// The paths of the requests whose signature held.
        /// </summary>
        public List<string> Signed = new List<string>();

        private static readonly string[] Paths = { "public/token", "user/list", "order/create", "user/upload", "public/betacode", "invitecard/consume", "public/init" };
        private Dictionary<string, string> sessions = new Dictionary<string, string>();
        private Dictionary<string, int> accounts = new Dictionary<string, int>();
        private HashSet<string> usedCards = new HashSet<string>();
        private int orders;
        private HttpListener listener;

        public int Port { get; private set; }

        public SignInServer(int port, GameServer game)
        {
            Port = port;
            Game = game;
        }

        public void Start()
        {
            if (Port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                try
                {
                    Handle(listener.GetContext());
                }
                catch (Exception)
                {
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string code = context.Request.QueryString["code"] ?? "";
            string json = code.Length < 32 ? code : code.Substring(0, code.Length - 32);
            lock (Requests)
            {
                Requests.Add(new KeyValuePair<string, string>(path, json));
            }
            string answer;
            lock (sessions)
            {
                answer = Answer(path, json, code.Length < 32 ? "" : code.Substring(json.Length));
            }
            Console.WriteLine("http " + path + " " + json + " -> " + (answer ?? "404"));
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private string Answer(string path, string json, string sign)
        {
            string key = Paths.FirstOrDefault(p => path.EndsWith(p));
            if (key == null)
            {
                return null;
            }
            if (!SignKeys.Any(k => MD5.create((k + json + k).ToUpper()) == sign.ToLower()))
            {
                return "{\"code\":4}";
            }
            Signed.Add(key);
            JsonObject data;
            try
            {
                data = JsonNode.Parse(json).AsObject();
            }
            catch (Exception)
            {
                return "{\"code\":1}";
            }
            string session = Text(data, "sessionid");
            string account = session != null && sessions.ContainsKey(session) ? sessions[session] : null;
            if (account == null && (key == "user/list" || key == "order/create" || key == "invitecard/consume"))
            {
                return "{\"code\":-2}";
            }
            switch (key)
            {
                case "public/token":
                    string user = Text(data, "openid") ?? Text(data, "puid") ?? "guest";
                    if (!accounts.ContainsKey(user))
                    {
                        accounts[user] = accounts.Count + 1;
                    }
                    string id = Guid.NewGuid().ToString("N");
                    sessions[id] = user;
                    return Ok(new { sessionid = id, account_id = accounts[user], username = user });
                case "user/list":
                    var area = new { id = "1", name = ServerName, sockethost = "127.0.0.1", socketport = Game.Port.ToString() };
                    // The last login is the area once the game server has had a login with this account's id.
                    bool entered;
                    lock (Game.Received)
                    {
                        entered = Game.Received.Any(r => r.Value is Player.HPLogin login && login.puid == accounts[account].ToString());
                    }
                    return Ok(new { arealist = new[] { area }, lastlogin = entered ? area : null });
                case "order/create":
                    int.TryParse(Text(data, "nums"), out int nums);
                    string notify = "http://127.0.0.1:" + Port + "/api2/order/notify";
                    return Ok(new { orderinfo = new { id = (++orders).ToString(), price = nums, amount = nums, notifyurl = notify, title = Text(data, "product_id") } });
                case "public/betacode":
                    return BetaCodes.Contains(Text(data, "code")) ? "{\"code\":0}" : "{\"code\":1}";
                case "invitecard/consume":
                    string card = Text(data, "cardid") ?? "";
                    if (!InviteCards.ContainsKey(card) || !usedCards.Add(account + "\n" + card))
                    {
                        return "{\"code\":1}";
                    }
                    return Ok(new { rewards = JsonNode.Parse(InviteCards[card]) });
                case "public/init":
                    return Ok(new { noticelist = new[] { new { title = NoticeTitle, content = NoticeText } } });
                default:
                    return "{\"code\":0}";
            }
        }

        private static string Text(JsonObject data, string name)
        {
            return data[name]?.ToString();
        }

        private static string Ok(object content)
        {
            return JsonSerializer.Serialize(new { code = 0, content = content }, GameServer.Json);
        }
    }
}
