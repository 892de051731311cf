// The host's part of what Unity does for this client: builds scene 0, runs frames and reads typed taps.
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The debug flag is on when "--debug" appears anywhere among the arguments.
        InitCommand.debug = Array.IndexOf(args, "--debug") >= 0;
        // Build is handed to the engine as its way to load scene 0, and it also runs once here
        // before the first frame.
        Engine.LoadScene0 = Scene0.Build;
        Scene0.Build();
        BlockingCollection<string> input = new BlockingCollection<string>();
        // ReadLine blocks, so it runs on a background thread that does not stop frames or keep the
        // process alive; at end of input it queues "quit", which ends Main.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                input.Add(line);
            }
            input.Add("quit");
        }) { IsBackground = true }.Start();

        // No queued line is taken before the engine time reaches this value; "wait" sets it.
        float waitUntil = 0f;
        while (true)
        {
            Engine.Frame();
            // Sleeps about one frame's length; a deltaTime of 0.02 gives 20 ms, and the cast drops
            // any fraction of a millisecond.
            Thread.Sleep((int)(Engine.deltaTime * 1000));
            string line;
            // Several lines may run in one frame. After "wait 1.5" at time 10, later lines wait
            // until time 11.5 while frames go on.
            while (Engine.time >= waitUntil && input.TryTake(out line))
            {
                Console.WriteLine("> " + line);
                string[] words = Words(line);
                try
                {
                    // A first word matching no case is echoed and ignored.
                    switch (words[0])
                    {
                        case "click":
                            Host.Click(words[1]);
                            break;
                        case "call":
                            // For "call Path Comp.Method a b", the words from the fourth on, here
                            // a and b, become the method's arguments.
                            string[] callArgs = new string[Math.Max(0, words.Length - 3)];
                            Array.Copy(words, 3, callArgs, 0, callArgs.Length);
                            Host.Call(words[1], words[2], callArgs);
                            break;
                        case "type":
                            Host.Type(words[1], words[2]);
                            break;
                        case "wait":
                            waitUntil = Engine.time + float.Parse(words[1]);
                            break;
                        case "tree":
                            // With no path given, the tree starts at "/UI Root".
                            Console.Write(Host.Tree(words.Length > 1 ? Host.Find(words[1]) : GameObject.Find("/UI Root")));
                            break;
                        case "quit":
                            return;
                    }
                }
                catch (Exception e)
                {
                    // The loop goes on after an error. For a reflected call, the inner exception
                    // carries the called method's own message.
                    Console.WriteLine("! " + (e.InnerException ?? e).Message);
                }
            }
        }
    }

    /// <summary>
    /// Words split at spaces; a word in double quotes may hold spaces.
    /// </summary>
    private static string[] Words(string line)
    {
        // Group 1 takes the text inside a pair of quotes and group 2 takes a run of non-spaces, so
        // type Input "a b" gives type, Input and a b.
        MatchCollection matches = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)");
        string[] words = new string[matches.Count];
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = matches[i].Groups[1].Success ? matches[i].Groups[1].Value : matches[i].Groups[2].Value;
        }
        return words;
    }
}
