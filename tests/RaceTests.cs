/*
 * Plays races through Game, either with server options that set the race length (--seconds) and
 * revives (--revives) or alone with null options. The tests check the record, revive and end
 * panels, the motor's torque and brake, the camera and the UI scaling. Player reaches the
 * singleton player control. Tests read and write GameData and the motor's fields directly to set
 * up cases such as a short time limit, a crash or a ranking.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RaceTests
{
    static PlayerControl Player => PlayerControl.playerControlInsta;

    [Fact]
    public void RaceWithRunHeldGrowsRecordAndStopsAtTimeLimit()
    {
        using Game game = new Game("--seconds", "3");
        game.Race();
        // Holding RunButton for one second of game time has to raise the record above zero.
        game.Do("press RunButton", "wait 1");
        Assert.True(GameData.GetCurrentRecord() > 0);
        Assert.Contains("RecordText: ", game.Screen);
        // When the three seconds run out, the revive panel opens with one revive left and racing
        // stopped.
        string screen = game.Until("[ReviveOkButton]");
        Assert.Contains("ReviveText: 还可复活1次", screen);
        // The record on the panel is cut to whole meters, just as the int cast here does.
        Assert.Contains("ReviveRecord: 本次成绩" + (int)GameData.GetCurrentRecord() + "M", screen);
        Assert.False(Player.isPlaying);
    }

    [Fact]
    public void ReviveRacesOnWithRecordKept()
    {
        using Game game = new Game("--seconds", "3");
        game.Race();
        game.Do("press RunButton");
        game.Until("[ReviveOkButton]");
        double record = GameData.GetCurrentRecord();
        game.Do("click ReviveOkButton");
        // After a revive the timer starts again at the full 3 s, one revive counts as used, and
        // the record carries over, so further running adds to it.
        game.Until("[RunButton]", "TimeText: 3s");
        Assert.Equal(1, GameData.haveReviveCount);
        Assert.Equal(record, GameData.GetCurrentRecord());
        game.Do("press RunButton", "wait 1");
        Assert.True(GameData.GetCurrentRecord() > record);
    }

    [Fact]
    public void GameEndShowsResultRankingAndRacesAgain()
    {
        using Game game = new Game("--seconds", "2", "--revives", "0");
        game.Race();
        game.Do("press RunButton");
        string screen = game.Until("[AgainButton]");
        Assert.Contains("NewRecord: 新纪录！", screen);
        Assert.Contains("OverReason: 比赛结束", screen);
        Assert.Contains("EndPosition: 1", screen);
        Assert.Contains("BestRecord: " + GameData.bestRecord + "M", screen);
        Assert.True(GameData.bestRecord > 0);

        game.Do("click AgainButton");
        game.Until("[StartButton]", "GamePosition: 1");
        game.Do("click ShowPositionButton");
        // Opening the ranking sets the time scale to 0 at once, and hiding it brings the scale
        // back to 1.
        Assert.Equal(0, Time.timeScale);
        game.Until("Nick1: 玩家1", "Record1: " + GameData.bestRecord);
        game.Do("click HidePositionButton");
        game.Until(() => Time.timeScale == 1);
        Assert.DoesNotContain("Nick1", game.Screen);
    }

    [Fact]
    public void SinglePlayEndsAndRunsAgain()
    {
        using Game game = new Game(null);
        game.SinglePlay();
        // This shortens the race so it ends quickly; in single play the result is not ranked.
        GameData.gameTimeCount = 2;
        game.Do("press RunButton");
        string screen = game.Until("[AgainButton]");
        Assert.Contains("EndNotInPosition: 未上榜", screen);
        Assert.Contains("EndRecord: " + (int)GameData.GetCurrentRecord() + "M", screen);
        game.Do("click AgainButton");
        game.Until("[RunButton]");
        // In single play, Again starts racing right away with the record back at zero.
        Assert.Equal(0, GameData.GetCurrentRecord());
        Assert.True(Player.isPlaying);
    }

    [Fact]
    public void TorqueRampsToCapAndBrakeWorksOnlyAboveFiveKmh()
    {
        using Game game = new Game(null);
        game.SinglePlay();
        // A long time limit keeps the race from ending during the test.
        GameData.gameTimeCount = 1000;
        MotorControl motor = Player.motorControl;
        game.Do("press StopButton");
        // Pressing brake at a standstill leaves accel at 0.
        Assert.Equal(0, motor.accel);
        game.Do("release StopButton", "wait 10");
        // After ten seconds with nothing pressed the torque is about 210, and after a hundred more
        // it sits at exactly 300.
        Assert.InRange(motor.torque, 205, 215);
        game.Do("press RunButton");
        game.Until(() => motor.speed > 30);
        game.Do("release RunButton", "press StopButton");
        // Above 30 km/h the brake sets accel to -1, and accel returns to 0 once speed is down to 5
        // km/h or less.
        Assert.Equal(-1, motor.accel);
        game.Until(() => motor.accel == 0);
        Assert.InRange(motor.speed, 0, 5);
        game.Do("wait 100");
        Assert.Equal(300, motor.torque);
    }

    [Fact]
    public void CrashOffersReviveWhileRevivesLastAndEndsWithout()
    {
        using Game game = new Game();
        game.Race();
        // Dropping the motor below crashY makes it crash, and with a revive left the game stays in
        // Play and offers the revive.
        Player.motorControl.transform.position = new Vector3(0, PlayerControl.crashY - 1, 0);
        game.Until("[ReviveOkButton]");
        Assert.Equal(enGameCount.Play, GameData.gameCount);
        GameData.haveReviveCount = GameData.reviveCount;
        // Racing stopped once the revive panel opened, so isPlaying is set again before DoCrash;
        // with every revive used, the crash ends the game at once.
        Player.isPlaying = true;
        Player.DoCrash();
        Assert.Equal(enGameCount.End, GameData.gameCount);
        game.Until("[AgainButton]");
    }

    [Fact]
    public void RevivePanelPositionBeatsTheFirstLowerRecord()
    {
        using Game game = new Game(null);
        game.SinglePlay();
        // Two ranking entries hold records of 500 and 100 at positions 1 and 2.
        GameData.updatePositions = new[]
        {
            new Dictionary<byte, object> { { 0, "a" }, { 1, 1 }, { 2, 500 } },
            new Dictionary<byte, object> { { 0, "b" }, { 1, 2 }, { 2, 100 } },
        };
        Player.reviviePanel.ShowReviviePanel(300);
        // 300 beats the first lower record, 100, so it would take that entry's place, 2nd; a
        // record of 100 beats none, so it is not ranked.
        Assert.Contains("RevivePosition: 可排第2名", game.Until("ReviveRecord: 本次成绩300M"));
        Player.reviviePanel.ShowReviviePanel(100);
        Assert.Contains("ReviveNotInPosition: 未能上榜", game.Until("ReviveRecord: 本次成绩100M"));
    }

    [Fact]
    public void CameraCyclesViewsWithCAndWidensWithSpeed()
    {
        using Game game = new Game(null);
        game.SinglePlay();
        MotorCamera motorCamera = GameObject.Find("MainCamera").GetComponent<MotorCamera>();
        Player.motorControl.speed = 100;
        game.host.Frame();
        // At speed 100 the field of view is 65, checked to one decimal place; at max speed it
        // reaches 75.
        Assert.Equal(65, motorCamera.camera.fieldOfView, 1);
        Player.motorControl.speed = Player.motorControl.maxSpeed = 400;
        game.host.Frame();
        Assert.Equal(75, motorCamera.camera.fieldOfView);
        // Each C press moves the camera onto the next view in turn, and the frame after the key
        // press applies it.
        foreach (Transform view in motorCamera.cameraSwitchView)
        {
            game.Do("key C");
            game.host.Frame();
            Assert.Equal(view.position.ToString(), motorCamera.transform.position.ToString());
        }
        game.Do("key C", "wait 2");
        // One more press leaves the fixed views, and after two seconds the camera's yaw is within
        // one degree of its target's.
        Assert.InRange(Mathf.DeltaAngle(motorCamera.transform.eulerAngles.y, motorCamera.target.eulerAngles.y), -1, 1);
    }

    [Fact]
    public void ResizeKeepsWidthOnTallScreens()
    {
        using Game game = new Game(null);
        game.SinglePlay();
        UIRoot uiRoot = GameObject.Find("UIRoot").GetComponent<UIRoot>();
        (Screen.width, Screen.height) = (960, 720);
        game.host.Frame();
        // In both shapes, 960×720 and 1280×540, the UI root's manual height follows the screen
        // height.
        Assert.Equal(720, uiRoot.manualHeight);
        (Screen.width, Screen.height) = (1280, 540);
        game.host.Frame();
        Assert.Equal(540, uiRoot.manualHeight);
    }
}
