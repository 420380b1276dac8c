/*
 * Covers logon, the version check, reconnecting and quitting. Game's server options set the online
 * and examine versions, the update address and the race length. With null options no server
 * exists, and the client offers single play or a reconnect.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class SessionTests
{
    [Fact]
    public void LogonShowsLoadingThenStartPanelWithServerData()
    {
        using Game game = new Game();
        // The loading text shows while the progress value counts up.
        Assert.Contains("ConnectText: 加载中", game.Until("ProgressText: 4"));
        string screen = game.LogOn();
        Assert.Contains("NickName: 玩家1", screen);
        Assert.Contains("BestRecord: 0M", screen);
        Assert.Contains("NotInPosition: 未上榜", screen);
        Assert.DoesNotContain("ConnectText", screen);
        Assert.False(GameData.isExamine);
        // With no options, the server gives a 30-second race and one revive.
        Assert.Equal((30, 1), (GameData.gameTimeCount, GameData.reviveCount));
    }

    [Fact]
    public void NewVersionUpdateButtonOpensAddressAndQuits()
    {
        using Game game = new Game("--online", "2.0", "--examine", "2.1", "--url", "http://127.0.0.1/moto2.apk");
        Assert.Contains("SelectRightText: 我要更新", game.Until("SelectText: 游戏有更新"));
        // Console output is captured around the click, so the OpenURL line can be read, and the
        // console is restored before the asserts.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        game.Do("click SelectRightButton");
        Console.SetOut(console);
        Assert.Contains("OpenURL http://127.0.0.1/moto2.apk", printed.ToString());
        Assert.True(PlayerHost.quitRequested);
    }

    [Fact]
    public void ExamineVersionLogsOnWithoutRevives()
    {
        using Game game = new Game("--online", "2.0", "--examine", "1.0");
        game.LogOn();
        Assert.True(GameData.isExamine);
        Assert.Equal(0, GameData.reviveCount);
    }

    [Fact]
    public void WithoutServerSinglePlayRaces()
    {
        using Game game = new Game(null);
        Assert.Contains("SelectLeftText: 重连网络", game.Until("SelectText: 无法连接服务器"));
        Assert.Contains("TimeText: 60s", game.SinglePlay());
        game.Do("press RunButton", "wait 2");
        Assert.True(GameData.isAlone);
        Assert.True(GameData.GetCurrentRecord() > 0);
    }

    [Fact]
    public void StoppedServerIsReconnectedWhileLoggedOn()
    {
        using Game game = new Game();
        game.LogOn();
        game.server.Stop();
        // A new server on the same port with a 7-second race; the logged-on client reconnects
        // without any dialog and takes up the new length.
        game.server = new GameServer("--port", game.port.ToString(), "--seconds", "7");
        game.server.Start();
        game.Until(() => GameData.gameTimeCount == 7);
        Assert.DoesNotContain("SelectText", game.Screen);
    }

    [Fact]
    public void EscapeAsksAndOkQuits()
    {
        using Game game = new Game();
        game.LogOn();
        game.Do("key Escape");
        game.Until("SelectText: 是否退出游戏？", "SelectLeftText: 确定");
        // The exit question stops game time until it is answered.
        Assert.Equal(0, Time.timeScale);
        game.Do("click SelectLeftButton");
        Assert.True(PlayerHost.quitRequested);
    }

    [Fact]
    public void ConnectsAreThreeSecondsApart()
    {
        // The listener accepts each connect and closes it at once, so every attempt fails.
        TcpListener refusing = new TcpListener(IPAddress.Loopback, 0);
        refusing.Start();
        using Game game = new Game(null);
        // This host is made without setting realTime to false, so the gap below is measured in
        // real seconds.
        game.host = new Host("127.0.0.1:" + ((IPEndPoint)refusing.LocalEndpoint).Port);
        game.Until(() => refusing.Pending());
        Stopwatch sinceFirst = Stopwatch.StartNew();
        refusing.AcceptTcpClient().Close();
        game.Until("SelectText: 无法连接服务器");
        game.Do("click SelectLeftButton");
        game.Until(() => refusing.Pending());
        // The first attempt and the one after clicking reconnect must be between 2.8 and 5 real
        // seconds apart.
        Assert.InRange(sinceFirst.Elapsed.TotalSeconds, 2.8, 5);
        refusing.Stop();
    }

    [Fact]
    public void DisconnectIsIgnoredAloneAndAsksInStartState()
    {
        // With these versions the client offers single play, and once it is chosen a lost link
        // raises no dialog.
        using (Game game = new Game("--online", "2.0", "--examine", "2.0"))
        {
            game.Until("SelectLeftText: 进入单机");
            game.Do("click SelectLeftButton", "wait 1");
            Assert.DoesNotContain("SelectText", game.Until("[RunButton]"));
        }
        using (Game game = new Game())
        {
            game.LogOn();
            // With the server gone, clicking Start keeps the game in Start state and asks whether
            // to reconnect.
            game.server.Stop();
            game.Do("click StartButton");
            Assert.Equal(enGameCount.Start, GameData.gameCount);
            game.Until("SelectText: 无法连接服务器", "SelectLeftText: 重连网络");
        }
    }
}
