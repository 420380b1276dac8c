/*
 * Drives the start screen's panels through a Game that has its own server: nickname changes, the
 * sound toggle, chat, the notice strip, and the select and prompt dialogs. Each test logs on
 * first. It then acts through Game.Do with clicks, typing, keys and waits, or calls panel methods
 * on MotoClientPeer.clientInsta directly. It checks results by waiting on screen text or by
 * reading GameData.
 */
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void NickNameAcceptedTooLongIgnoredAndTakenPrompted()
    {
        using Game game = new Game();
        game.LogOn();
        game.Do("click ChangeNickButton", "type NewNickName Speedy", "click CommitNickButton");
        game.Until("NickName: Speedy");
        // A 21-character name is committed, and a second of game time passes so the client can
        // answer; the nick is still Speedy, so the name was refused.
        game.Do("click ChangeNickButton", "type NewNickName " + new string('x', 21), "click CommitNickButton", "wait 1");
        Assert.Equal("Speedy", GameData.nickName);

        // With a new device identifier, the restarted client logs on as a second player, 玩家2,
        // while Speedy is still held by the first.
        SystemInfo.deviceUniqueIdentifier = "another device";
        game.Restart();
        game.LogOn();
        game.Do("click ChangeNickButton", "type NewNickName Speedy", "click CommitNickButton");
        game.Until("PromptText: 昵称被占用，修改失败！");
        Assert.Equal("玩家2", GameData.nickName);
    }

    [Fact]
    public void SoundSettingIsKeptForTheNextLogon()
    {
        using Game game = new Game();
        game.LogOn();
        game.Do("click SoundOpen");
        // The pause takes effect on the click itself, before any frame runs.
        Assert.True(AudioListener.pause);
        game.Until("[SoundClose]");
        game.Do("wait 1");
        game.Restart();
        // Restart leaves the listener playing, and only logging on brings the pause back, so the
        // setting is restored from what was kept and is not left over in the process.
        Assert.False(AudioListener.pause);
        Assert.Contains("[SoundClose]", game.LogOn());
        Assert.True(AudioListener.pause);
        game.Do("click SoundClose");
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void ChatFromServerShowsFiltered()
    {
        using Game game = new Game();
        game.LogOn();
        // The server sends a chat line as from Tom, and the chat panel shows it with the word
        // masked.
        game.server.Command("chat Tom 你是傻逼");
        game.Do("click ChatButton");
        game.Until("Tom：你是**");
    }

    [Fact]
    public void SystemTextGoesToChatAndNoticeStrip()
    {
        using Game game = new Game();
        game.LogOn();
        game.server.Command("system 今晚八点维护");
        game.Do("click ChatButton");
        game.Until("系统：今晚八点维护");
        // A single system message lands both in the chat list and on the notice strip.
        game.Until("TongGaoText: 今晚八点维护");
    }

    [Fact]
    public void NoticesRepeatEverySixtySeconds()
    {
        using Game game = new Game();
        game.LogOn();
        game.Do("click ChatButton");
        Assert.Contains("系统：" + GameData.promptList[0], game.Until("TongGaoText: " + GameData.promptList[0]));
        // At 59 seconds the second notice has not shown, yet it comes soon after, so notices
        // follow every sixty seconds.
        game.Do("wait 59");
        Assert.DoesNotContain(GameData.promptList[1], game.Screen);
        game.Until("系统：" + GameData.promptList[1]);
    }

    [Fact]
    public void NoticeQueueDropsAllWaitingAtTen()
    {
        using Game game = new Game();
        game.LogOn();
        game.Until("TongGaoText: " + GameData.promptList[0]);
        // Eleven notices are queued while the first is still showing; once it goes, the strip is
        // already on notice 11, so notices 1 to 10 were dropped.
        for (int i = 1; i <= 11; i++)
        {
            MotoClientPeer.clientInsta.tongGaoControl.ShowTongGao("notice " + i);
        }
        game.Until(() => !game.Screen.Contains(GameData.promptList[0]));
        Assert.Contains("TongGaoText: notice 11", game.Screen);
    }

    [Fact]
    public void SecondDialogShowsFirstAndEarlierComesBackButSameTextDoesNotStack()
    {
        using Game game = new Game();
        game.LogOn();
        game.Do("key Escape");
        game.Until("SelectText: 是否退出游戏？");
        // A second dialog replaces the exit question, and answering it brings the exit question
        // back with its own button text.
        MotoClientPeer.clientInsta.selectPanel.ShowSelect("第二个", null, null, "好", "不");
        game.Until("SelectText: 第二个", "SelectLeftText: 好");
        game.Do("click SelectRightButton");
        game.Until("SelectText: 是否退出游戏？", "SelectLeftText: 确定");
        // While a dialog is open, the chat button is hidden.
        Assert.DoesNotContain("[ChatButton]", game.Screen);
        // Pressing Escape again while the same question is up does not stack a copy: one
        // right-button click closes every dialog, and that button does not quit.
        game.Do("key Escape", "wait 0.1", "click SelectRightButton");
        game.Until(() => !game.Screen.Contains("SelectText"));
        Assert.False(PlayerHost.quitRequested);
    }

    [Fact]
    public void DialogOpenedByACallbackStaysAndKeepsItsOwnCallback()
    {
        using Game game = new Game();
        game.LogOn();
        bool answered = false;
        // The left button's callback opens a second dialog, which must stay open after the first
        // one closes.
        MotoClientPeer.clientInsta.selectPanel.ShowSelect("第一个", () => MotoClientPeer.clientInsta.selectPanel.ShowSelect("第二个", null, null), null);
        game.Do("wait 0.1", "click SelectLeftButton");
        game.Until("SelectText: 第二个");
        game.Do("click SelectRightButton");
        game.Until(() => !game.Screen.Contains("SelectText"));

        // The prompt panel is checked the same way, and the second prompt must still run its own
        // callback.
        MotoClientPeer.clientInsta.promptPanel.ShowPrompt("第一个", () => MotoClientPeer.clientInsta.promptPanel.ShowPrompt("第二个", () => answered = true));
        game.Do("wait 0.1", "click PromptCommitButton");
        game.Until("PromptText: 第二个");
        game.Do("click PromptCommitButton");
        Assert.True(answered);
    }
}
