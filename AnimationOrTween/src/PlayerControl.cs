/*
 * Drives one run of the game. Its on-screen run, brake and steer buttons set the motor's accel and
 * steer values. While isPlaying, each frame adds distance and ramps torque. It talks to the server
 * through MotoClientPeer to start, end and rename. A static instance set in Awake lets panels call
 * back into it. SendStartGame, StartGame and EndGame set GameData.gameCount to Start, Play and
 * End. Every input handler and DoCrash return early unless isPlaying is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour {
    public const float crashY = -20;
    public MotorControl motorControl;
    public bool isPlaying = false;
    #region Set it at the editor
    public UIEventListener runListener;
    public UIEventListener stopListener;
    public UIEventListener leftListener;
    public UIEventListener rightListener;
    public ControlPanel controlPanel;
    public GameStartPanel gameStartPanel;
    public GameEndPanel gameEndPanel;
    public GamePositionPanel gamePositionPanel;
    public PromptPanel promptPanel;
    public PlayerPanel playerPanel;
    public ReviviePanel reviviePanel;
    public UIEventListener showChatButton;
    public GameObject singlePanels;
    public GameObject multPanels;
    public GameObject chatMoveObject;
    public AudioSource audioSource;
    #endregion

    /// <summary>
    /// Set in Awake, so other components can use it only once this object has awoken.
    /// </summary>
    public static PlayerControl playerControlInsta;
    void Awake()
    {
        playerControlInsta = this;
        // Applies the saved sound setting to AudioListener.pause before Start plays the audio
        // source.
        gameStartPanel.settingPanel.ShowPanel();
    }
    
    // Use this for initialization
    void Start () {
        audioSource.Play();
        motorControl.torque = 200;
        MotoClientPeer.clientInsta.chatPanel.SetShowChatButton(showChatButton);
        //按下前进，按下刹车，按下左转右转的监听
        runListener.onPress = OnRunPress;
        stopListener.onPress = OnStopPress;
        leftListener.onPress = OnLeftPress;
        rightListener.onPress = OnRightPress;
        // In single-player mode a positive current record shows the end panel rather than starting
        // a run, while a zero record starts at once.
        if (GameData.isAlone)
        {
            if (GameData.GetCurrentRecord() > 0)
            {
                gameEndPanel.ShowGameEndData(false , 0 , 0);
            }
            else
            {
                StartGame();
            }
        }
        // isInit is cleared right after, so the announcement timer starts only on the first Start
        // after it was set.
        if (GameData.isInit)
        {
            MotoClientPeer.clientInsta.StartPromptTongGaoTimer();
        }
        GameData.isInit = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (isPlaying)
        {
            //refresh the current record
            GameData.SetCurrentRecord(GameData.GetCurrentRecord() + (motorControl.speed / 3.6 * Time.deltaTime));

            //the accel past the 1s
            if (motorControl.torque < 300)
            {
                // Torque grows by one per second since the control panel's start time, so 40 s in
                // gives 240 and the 300 cap is reached after 100 s.
                motorControl.torque = 200 + 1 * (Time.time - controlPanel.startTime);
            }
            
            //the accel is highest 300
            if (motorControl.torque > 300)
            {
                motorControl.torque = 300;
            }
            
            //cancel the speed below five
            if (motorControl.speed <= 5 && motorControl.accel < 0)
            {
                motorControl.accel = 0;
            }
        }
	}
    
    //start the game
    public void StartGame()
    {
        //start game
        isPlaying = true;
        controlPanel.DoGameStart();
        playerPanel.gameObject.SetActive(false);
        GameData.gameCount = enGameCount.Play;
    }

    //end the game
    public void EndGame()
    {
        GameData.gameCount = enGameCount.End;
        MotoClientPeer.clientInsta.connectNetwork.ShowPanel("通讯中");
        //send end message to the server
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)0, (int)GameData.GetCurrentRecord());
        dic.Add((byte)1, GameData.haveReviveCount);
        MotoClientPeer.clientInsta.SendData(CommonDll.C2SOperationCode.GameEnd, dic);
    }

    //go key listener
    void OnRunPress(GameObject go, bool state)
    {
        if (!isPlaying)
        {
            return;
        }
        if (state)
        {
            motorControl.accel = 1;
        }
        else
        {
            motorControl.accel = 0;
        }
    }

    //stop key listener
    void OnStopPress(GameObject go, bool state)
    {
        if (!isPlaying)
        {
            return;
        }
        if (state  && motorControl.speed > 5)
        {
            motorControl.accel = -1;
        }
        else
        {
            motorControl.accel = 0;
        }
    }

    //left key listener
    void OnLeftPress(GameObject go, bool state)
    {
        if (!isPlaying)
        {
            return;
        }
        if (state)
        {
            // -1 steers left and 1 steers right. Releasing either key sets steer back to 0.
            motorControl.steer = -1;
        }
        else
        {
            motorControl.steer = 0;
        }
    }

    //right key listener
    void OnRightPress(GameObject go, bool state)
    {
        if (!isPlaying)
        {
            return;
        }
        if (state)
        {
            motorControl.steer = 1;
        }
        else
        {
            motorControl.steer = 0;
        }
    }

    //send the start game message to the server
    public void SendStartGame()
    {
        MotoClientPeer.clientInsta.SendData(CommonDll.C2SOperationCode.GameStart, null);
        MotoClientPeer.clientInsta.connectNetwork.ShowPanel("通讯中");
        GameData.gameCount = enGameCount.Start;
    }

    //change the nick name
    public void ChangeNickName(string newNickName)
    {
        // A name longer than NickNameLen is dropped without sending anything.
        if (newNickName.Length > CommonDll.CommonDefine.NickNameLen)
        {
            return;
        }
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)CommonDll.C2SChangeNickName.NewNickName, newNickName);
        MotoClientPeer.clientInsta.SendData(CommonDll.C2SOperationCode.ChangeNickName, dic);
    }
    
    public void DoCrash()
    {
        if (!isPlaying)
        {
            return;
        }
        // Cleared first, so a second crash call during the same run returns at the guard above.
        isPlaying = false;
        //if no revive is left in a multiplayer game , the game end
        if (GameData.haveReviveCount == GameData.reviveCount && !GameData.isAlone)
        {
            EndGame();
        }
        InitGameScene();
        //with revives left in a multiplayer game, the new scene offers the revive
        if (GameData.haveReviveCount != GameData.reviveCount && !GameData.isAlone)
        {
            playerControlInsta.reviviePanel.ShowReviviePanel((int)GameData.GetCurrentRecord());
        }
    }
    
    //init the game scene
    public void InitGameScene()
    {
        // Replaces the motor with a fresh prefab instance at the origin, then destroys any object
        // named Player.
        Destroy(GameData.motorGameObject);
        GameData.motorGameObject = Instantiate(GameData.motorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            Destroy(player);
        }
    }
}
