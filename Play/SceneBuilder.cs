// What the editor's scenes would hold: the game's own components, their inspector fields and which
// panels start hidden. The client scene is loaded at start; the race scene is the Resources prefab
// "GameScene" that MotoClientPeer loads and instantiates.
using UnityEngine;

/// <summary>
/// Builds in code the objects and links that would otherwise come from an editor: each panel is a
/// GameObject whose component fields are filled by hand, and nested panels are children, so hiding
/// a parent also hides every button and label under it.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Fills every MotoClientPeer field before any root is passed to PlayerHost.Load at the end.
    /// Only the top-level objects are loaded; their children hang under them through the parent set
    /// in Add.
    /// </summary>
    public static MotoClientPeer Client(string serverAddress)
    {
        GameObject peerObject = new GameObject("MotoClientPeer");
        MotoClientPeer peer = peerObject.AddComponent<MotoClientPeer>();
        peer.serverAddress = serverAddress;

        peer.loadProgress = Add<LoadProgress>("LoadProgress", null);
        peer.loadProgress.progressSlider = Add<UISlider>("ProgressSlider", peer.loadProgress.transform);
        peer.loadProgress.progressText = Label("ProgressText", peer.loadProgress.transform);

        peer.connectNetwork = Add<ConnectNetwork>("ConnectNetwork", null);
        peer.connectNetwork.connectText = Label("ConnectText", peer.connectNetwork.transform);

        // SelectPanel and PromptPanel are created inactive. Host.Find only matches objects that
        // are active in the hierarchy, so their buttons cannot be clicked until the panel is
        // shown.
        SelectPanel select = peer.selectPanel = Add<SelectPanel>("SelectPanel", null, false);
        select.selectText = Label("SelectText", select.transform);
        select.leftButton = Add<UIEventListener>("SelectLeftButton", select.transform);
        select.leftButtonText = Label("SelectLeftText", select.leftButton.transform);
        select.rightButton = Add<UIEventListener>("SelectRightButton", select.transform);
        select.rightButtonText = Label("SelectRightText", select.rightButton.transform);

        PromptPanel prompt = peer.promptPanel = Add<PromptPanel>("PromptPanel", null, false);
        prompt.proptText = Label("PromptText", prompt.transform);
        prompt.commitButton = Add<UIEventListener>("PromptCommitButton", prompt.transform);
        prompt.hideTitle = Add<UIEventListener>("PromptHideTitle", prompt.transform);

        peer.chatPanel = Add<ChatPanel>("ChatPanel", null);
        // The chat list starts inactive, so the first click on the chat button makes it visible,
        // because ChatPanel flips activeSelf.
        peer.chatPanel.chatTextList = Add<UITextList>("ChatList", peer.chatPanel.transform, false);
        peer.chatPanel.chatTextList.textLabel = Label("ChatText", peer.chatPanel.chatTextList.transform);

        // The root is created directly rather than through Add, so it stays active while its
        // TongGao child starts hidden. tonggaoRoot points back at this parent, and the parent, not
        // the child, goes into the load list.
        GameObject tongGaoRoot = new GameObject("TongGaoRoot");
        peer.tongGaoControl = Add<TongGaoControl>("TongGao", tongGaoRoot.transform, false);
        peer.tongGaoControl.tonggaoRoot = tongGaoRoot;
        peer.tongGaoControl.tonggaoText = Label("TongGaoText", peer.tongGaoControl.transform);

        // The GameScene method itself is registered under the name, not a scene already built
        // here.
        PlayerHost.RegisterPrefab("GameScene", GameScene);
        // Seven roots are loaded, with the peer's own object first.
        foreach (GameObject root in new[] { peerObject, peer.loadProgress.gameObject, peer.connectNetwork.gameObject, select.gameObject, prompt.gameObject, peer.chatPanel.gameObject, tongGaoRoot })
        {
            PlayerHost.Load(root);
        }
        return peer;
    }

    /// <summary>
    /// The bike's camera points, rider and mirror are children of the Motor object. When
    /// MotorControl moves and turns its transform each frame, they follow at their local offsets.
    /// </summary>
    static GameObject GameScene()
    {
        GameObject scene = new GameObject("GameScene");
        PlayerControl player = scene.AddComponent<PlayerControl>();
        player.audioSource = scene.AddComponent<AudioSource>();

        MotorControl motor = player.motorControl = Add<MotorControl>("Motor", scene.transform);
        // Add<Transform> adds no component and gives a bare point 1 unit above the bike, which the
        // mirror aims at.
        Transform rider = Add<Transform>("Rider", motor.transform, true, new Vector3(0, 1, 0));
        // The mirror sits 0.5 behind the rider point at the same height and looks toward it.
        RearLookAt mirror = Add<RearLookAt>("RearMirror", motor.transform, true, new Vector3(0, 1, -0.5f));
        mirror.gameObject.AddComponent<Camera>();
        mirror.target = rider;
        MotorCamera motorCamera = Add<Camera>("MainCamera", scene.transform).gameObject.AddComponent<MotorCamera>();
        // The chained assignment gives both fields the same motor transform.
        motorCamera.target = motorCamera.player = motor.transform;
        // The side view is 4 units to the bike's right. Turning it by -90 degrees about y makes
        // its forward (0,0,1) become (-1,0,0), so it faces back toward the bike at x = 0.
        motorCamera.cameraSwitchView = new[]
        {
            Add<Transform>("CockpitView", motor.transform, true, new Vector3(0, 1.2f, 0.3f)),
            Add<Transform>("SideView", motor.transform, true, new Vector3(4, 1, 0), Quaternion.Euler(0, -90, 0)),
        };

        UIRoot uiRoot = Add<UIRoot>("UIRoot", scene.transform);
        uiRoot.gameObject.AddComponent<Resize>().uiRoot = uiRoot;
        Transform ui = uiRoot.transform;

        // The race controls sit under ControlPanel, which starts hidden, so RunButton and the
        // other buttons cannot be found until ControlPanel.DoGameStart activates the panel.
        ControlPanel control = player.controlPanel = Add<ControlPanel>("ControlPanel", ui, false);
        control.timeText = Label("TimeText", control.transform);
        control.recordText = Label("RecordText", control.transform);
        player.runListener = Add<UIEventListener>("RunButton", control.transform);
        player.stopListener = Add<UIEventListener>("StopButton", control.transform);
        player.leftListener = Add<UIEventListener>("LeftButton", control.transform);
        player.rightListener = Add<UIEventListener>("RightButton", control.transform);

        GameStartPanel start = player.gameStartPanel = Add<GameStartPanel>("GameStartPanel", ui, false);
        start.startButton = Add<UIEventListener>("StartButton", start.transform);
        // The place number lives inside the InPosition group, so GameEndPanel-style code can hide
        // the group and the number together while showing the fixed-text NotInPosition label
        // instead.
        start.inPosition = Add<Transform>("InPosition", start.transform).gameObject;
        start.gamePosition = Label("GamePosition", start.inPosition.transform);
        start.notInPosition = Label("NotInPosition", start.transform, "未上榜").gameObject;
        start.settingPanel = Add<SettingPanel>("SettingPanel", start.transform);
        start.settingPanel.soundOpen = Add<UIEventListener>("SoundOpen", start.settingPanel.transform);
        start.settingPanel.soundClose = Add<UIEventListener>("SoundClose", start.settingPanel.transform);

        // GameEndPanel.ShowGameEndData activates this panel and shows NewRecord only when
        // recordBreak is true.
        GameEndPanel end = player.gameEndPanel = Add<GameEndPanel>("GameEndPanel", ui, false);
        end.record = Label("EndRecord", end.transform);
        end.newRecord = Label("NewRecord", end.transform, "新纪录！").gameObject;
        end.overReason = Label("OverReason", end.transform);
        end.inPosition = Add<Transform>("EndInPosition", end.transform).gameObject;
        end.gamePosition = Label("EndPosition", end.inPosition.transform);
        end.notInPosition = Label("EndNotInPosition", end.transform, "未上榜").gameObject;
        end.againButton = Add<UIEventListener>("AgainButton", end.transform);

        // Unlike the other race panels, the ranking panel starts active.
        GamePositionPanel ranking = player.gamePositionPanel = Add<GamePositionPanel>("GamePositionPanel", ui);
        ranking.showButton = Add<UIEventListener>("ShowPositionButton", ranking.transform);
        ranking.backGroundButton = Add<UIEventListener>("PositionBackGround", ranking.transform);
        ranking.backGround = ranking.backGroundButton.transform;
        ranking.hideButton = Add<UIEventListener>("HidePositionButton", ranking.backGround);
        // The loop counts from 1 up to and including positionCount, naming rows Position1,
        // Position2 and so on. Each row is appended in order, so positionList index 0 holds place
        // 1.
        for (int i = 1; i <= CommonDll.CommonDefine.positionCount; i++)
        {
            PrePosition row = Add<PrePosition>("Position" + i, ranking.backGround);
            row.nickName = Label("Nick" + i, row.transform);
            row.record = Label("Record" + i, row.transform);
            ranking.positionList.Add(row);
        }

        PlayerPanel playerPanel = player.playerPanel = Add<PlayerPanel>("PlayerPanel", ui, false);
        playerPanel.nickName = Label("NickName", playerPanel.transform);
        playerPanel.bestRecord = Label("BestRecord", playerPanel.transform);
        playerPanel.changeNickButton = Add<UIEventListener>("ChangeNickButton", playerPanel.transform);
        // The nickname editor starts hidden inside a panel that is itself hidden, so both have to
        // be activated before NewNickName can be typed into.
        playerPanel.changeNickNamePanel = Add<Transform>("ChangeNickNamePanel", playerPanel.transform, false).gameObject;
        playerPanel.newNickName = Label("NewNickName", playerPanel.changeNickNamePanel.transform);
        playerPanel.commoitButton = Add<UIEventListener>("CommitNickButton", playerPanel.changeNickNamePanel.transform);
        playerPanel.hideChangePanel = Add<UIEventListener>("HideChangePanel", playerPanel.changeNickNamePanel.transform);

        ReviviePanel revive = player.reviviePanel = Add<ReviviePanel>("ReviviePanel", ui, false);
        revive.record = Label("ReviveRecord", revive.transform, "本次成绩&M");
        revive.revivieText = Label("ReviveText", revive.transform, "还可复活&次");
        revive.inPosition = Add<Transform>("ReviveInPosition", revive.transform).gameObject;
        revive.currentPosition = Label("RevivePosition", revive.inPosition.transform, "可排第&名");
        revive.notInPosition = Label("ReviveNotInPosition", revive.transform, "未能上榜").gameObject;
        revive.okButton = Add<UIEventListener>("ReviveOkButton", revive.transform);
        revive.cancelButton = Add<UIEventListener>("ReviveCancelButton", revive.transform);

        // MultPanels and the chat button under it start active.
        player.multPanels = Add<Transform>("MultPanels", ui).gameObject;
        player.showChatButton = Add<UIEventListener>("ChatButton", player.multPanels.transform);
        return scene;
    }

    /// <summary>
    /// Every object starts at its parent's origin unless a position is given; a null parent leaves
    /// it at the top level. Rotation is nullable because default(Quaternion) is all zeros rather
    /// than the identity, so a missing rotation is replaced with Quaternion.identity.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true, Vector3 position = default, Quaternion? rotation = null) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        go.transform.localRotation = rotation ?? Quaternion.identity;
        go.SetActive(active);
        // Every GameObject already has a Transform, so for T = Transform the as-cast returns that
        // one instead of adding a second. For every other T the cast gives null and the component
        // is added.
        return go.transform as T ?? go.AddComponent<T>();
    }

    /// <summary>
    /// The text defaults to empty, and Host.Screen skips labels with empty text. Such a label stays
    /// off the printed screen until code fills it, while its name can still be found by the type
    /// command.
    /// </summary>
    static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }
}
