using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using Servers;
using UnityEngine;

/// <summary>
/// Boots scene 0 as the example does, with the stand-in servers on free loopback ports, and drives frames.
/// </summary>
public class GameHarness : IDisposable
{
    public readonly GameServer Server;
    public readonly SignInServer SignIn;

    public GameHarness(string replyTable = null)
    {
        Reset();
        Server = new GameServer(0, replyTable ?? Path.Combine(AppContext.BaseDirectory, "replies.txt"));
        Server.Start();
        SignIn = new SignInServer(0, Server);
        SignIn.Start();
        WWW.Redirects["game-api.example"] = "127.0.0.1:" + SignIn.Port;
        WWW.Redirects["notice.example"] = "127.0.0.1:" + SignIn.Port;
        Engine.LoadScene0 = Scene0.Build;
        Scene0.Build();
    }

    /// <summary>
    /// Clears the scene and the game's singletons, as a new run of the program has them.
    /// </summary>
    public static void Reset()
    {
        Engine.Reset();
        Engine.Errors.Clear();
        PacketManager.getInstance().Close();
        ClearStatic(typeof(ModelManager), "instance");
        ClearStatic(typeof(MessegeCenter), "instance");
        ClearStatic(typeof(PureMVC.Patterns.Facade), "m_instance");
        ServerList.curServerInfo = null;
        InitCommand.debug = false;
        MissionCommand.IsPop = false;
        TGameSDK.IsLogined = false;
        TGameSDK.TokenNode = new Hashtable();
        TGameSDK.SCURITYCODE = "YOUR_SECURITY_CODE";
        PhoneSdk.AnswerPaid = false;
        PlayerPrefs.FilePath = Path.GetTempFileName();
        PlayerPrefs.Reload();
    }

    private static void ClearStatic(Type type, string field)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    /// <summary>
    /// Runs frames until done holds, for thirty seconds at most.
    /// </summary>
    public void RunUntil(Func<bool> done, string what)
    {
        DateTime deadline = DateTime.Now.AddSeconds(30);
        while (!done())
        {
            if (DateTime.Now > deadline)
            {
                throw new TimeoutException(what);
            }
            Engine.Frame();
            Thread.Sleep(2);
        }
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The active object at the path below "/UI Root/Manager", or null.
    /// </summary>
    public GameObject Find(string path)
    {
        return GameObject.Find("/UI Root/Manager/" + path);
    }

    public string Text(string path)
    {
        return Host.Find(path).GetComponent<UILabel>().text;
    }

    public void Click(string path)
    {
        Host.Click(path);
        Engine.Frame();
    }

    public T Sent<T>(int opcode) where T : class
    {
        return Server.WaitFor(opcode, 5000) as T;
    }

    /// <summary>
    /// Waits for the server list, chooses the first server and enters.
    /// </summary>
    public void Enter()
    {
        RunUntil(() => Find(ServerItemPath) != null, "server list");
        Click(ServerItemPath);
        Click("Login(Clone)/Container/EnterButton");
    }

    public const string ServerItemPath = "ServerList(Clone)/Container/serverList/serverScroller/Grid/ServerItem(Clone)";

    /// <summary>
    /// Enters and creates a role with the first profession, ending on the main screen.
    /// </summary>
    public void EnterMainScreen()
    {
        Enter();
        RunUntil(() => Find("CreateRoleContent(Clone)") != null, "role creation");
        Click("CreateRoleContent(Clone)/Container/1");
        Click("CreateRoleContent(Clone)/CreateButton");
        RunUntil(() => Find("MainContain(Clone)") != null, "main screen");
        Frames(2);
    }

    public void Dispose()
    {
        PacketManager.getInstance().Close();
        Server.Stop();
        SignIn.Stop();
        Engine.Reset();
        File.Delete(PlayerPrefs.FilePath);
    }
}
