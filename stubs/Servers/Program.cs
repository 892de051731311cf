// Stand-in for the sign-in service and the game server: starts both and reads push commands from stdin.
using System;
using System.IO;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            string table = Environment.GetEnvironmentVariable("REPLY_TABLE");
            if (string.IsNullOrEmpty(table))
            {
                table = Path.Combine(AppContext.BaseDirectory, "replies.txt");
            }
            GameServer game = new GameServer(Setting("GAME_PORT", 8702), table);
            game.Start();
            SignInServer signIn = new SignInServer(Setting("SIGNIN_PORT", 8701), game);
            signIn.Start();
            Console.WriteLine("sign-in http://127.0.0.1:" + signIn.Port + "/api2/  game 127.0.0.1:" + game.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "quit")
                {
                    signIn.Stop();
                    game.Stop();
                    return;
                }
                if (line.StartsWith("push "))
                {
                    game.Push(line.Substring(5).Trim());
                }
                else if (line.Length > 0)
                {
                    Console.WriteLine("? push <name> | quit");
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }

        private static int Setting(string name, int fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
        }
    }
}
