using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as Play assembles it, with a stand-in server of its own in this process (none when the
// server's options are null), running frames in fast game time.
public sealed class Game : IDisposable
{
    // GameData as the process began, before any game ran.
    static readonly (FieldInfo, object)[] launchData = typeof(GameData).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Select(f => (f, f.GetValue(null))).ToArray();
    public GameServer server;
    public Host host;
    public readonly int port;

    public Game(params string[] serverOptions)
    {
        if (serverOptions == null)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        else
        {
            server = new GameServer(["--port", "0", .. serverOptions]);
            server.Start();
            port = server.Port;
        }
        Restart();
    }

    // A new start of the client, its game data as at launch.
    public void Restart()
    {
        foreach ((FieldInfo field, object value) in launchData)
        {
            field.SetValue(null, value);
        }
        host = new Host("127.0.0.1:" + port) { realTime = false };
    }

    public string Screen => Host.Screen();

    public string Do(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
        {
            output += host.Execute(command);
        }
        return output;
    }

    // Runs frames until the screen shows every text, for 20 real seconds at the most.
    public string Until(params string[] texts) => Until(() => Array.TrueForAll(texts, Screen.Contains));

    public string Until(Func<bool> condition)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 20, "not reached; the screen shows:\n" + Screen + string.Join("\n", PlayerHost.errors));
            host.Frame();
        }
        return Screen;
    }

    public string LogOn() => Until("NickName: 玩家", "[StartButton]");

    public string SinglePlay()
    {
        Until("SelectText: 无法连接服务器，是否进入单机模式？", "SelectRightText: 进入单机");
        Do("click SelectRightButton");
        return Until("[RunButton]", "TimeText: ");
    }

    public string Race()
    {
        LogOn();
        Do("click StartButton");
        return Until("[RunButton]");
    }

    public void Dispose()
    {
        server?.Stop();
        Assert.Empty(PlayerHost.errors);
    }
}
