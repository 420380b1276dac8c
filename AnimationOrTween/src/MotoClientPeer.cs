/*
 * Runs the client's network session and the UI's response to it. Start loads the GameScene asset
 * asynchronously, and Connect then opens a UDP Photon connection. The Service call in Update
 * delivers status changes and server responses back to this listener. After connecting, the client
 * sends its version: DoVersion either offers an update or logs on with the device Id, and
 * DoLogonSuccess builds the scene and resumes the game state. Results go into static GameData
 * fields and on to PlayerControl and the panels. A disconnect leads either to a throttled
 * reconnect or to a choice between retrying and offline mode, which sets GameData.isAlone.
 */
using UnityEngine;
using System.Collections;
using CommonDll;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using System;

public class MotoClientPeer : MonoBehaviour, IPhotonPeerListener {
    /// <summary>
    /// Assigned in Awake, giving other scripts one static route to this component's peer, SendData
    /// and panel toggles.
    /// </summary>
    public static MotoClientPeer clientInsta = null;
	public PhotonPeer photonPeer;         //Photon操作类
    public LoadProgress loadProgress;     //为加载资源进度条
    public ConnectNetwork connectNetwork; //连接网络进度
    public SelectPanel selectPanel;       //选择框
    public ChatPanel chatPanel;           //聊天框
    public TongGaoControl tongGaoControl; //通告控制
    public PromptPanel promptPanel;       //提示框
    public string serverAddress = "127.0.0.1:5055"; //服务器地址

    string deviceUniqueIdentifier; //机器硬件Id
    /// <summary>
    /// MinValue makes the first Connect call see a huge elapsed time, so it connects at once
    /// instead of waiting.
    /// </summary>
    DateTime lastConnectTime = DateTime.MinValue;    //上次连接时间
    /// <summary>
    /// Non-null only while the GameScene asset loads and until CreateMotorScene clears it; OnGUI
    /// reads its progress in that window.
    /// </summary>
    ResourceRequest resourceRequest; //为异步加载资源准备的请求
    /// <summary>
    /// Starts at -1 so the first PromptTongGao call shows entry 0.
    /// </summary>
    int lastPromptIndex = -1;        //上次弹出聊天广告语的索引

    void Awake()
    {
        clientInsta = this;
        // Created in Awake so the peer exists before Start's loading coroutine reaches Connect.
        photonPeer = new PhotonPeer(this, ConnectionProtocol.Udp); //设置以UDP协议与服务器通讯
        deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier; //获得机器的硬件Id
    }

    void Start()
    {
        QualitySettings.SetQualityLevel(2); //游戏画面设置为中档次
        connectNetwork.ShowPanel("加载中"); //显示连接网络界面
        StartCoroutine(LoadMotor()); //开始为加载资源才准备的协程
    }

    void Connect()
    {
        // Connections are throttled to one per 3 seconds: if the last attempt was 1.2 s ago,
        // lastTime is 1.8 and the call is deferred by that much; zero or a negative value means
        // enough time has passed.
        float lastTime = (float)(3 - (DateTime.Now - lastConnectTime).TotalSeconds); //距离允许再次连接还需等待的秒数
        if (lastTime > 0)
        {
            //在lastTime秒后再次连接
            StartCoroutine(Connect(lastTime));
            return;
        }
        lastConnectTime = DateTime.Now; //记录下本次连接的时间
        photonPeer.Connect(serverAddress, "MotoServer"); //与服务器进行连接
        //连接5秒后，如果没有建立连接，则认为服务器无法连接。
        if (GameData.isInit)
        {
            // The 5-second timeout check is started only when GameData.isInit is true.
            StartCoroutine(InitDisconnect());
        }
    }

    /// <summary>
    /// Overload used for deferred retries; after the wait it calls the throttling Connect again,
    /// which normally finds the wait over and connects.
    /// </summary>
    IEnumerator Connect(float time)
    {
        yield return new WaitForSeconds(time);  //延时一定时间
        Connect();  //再次连接服务器
    }

    IEnumerator InitDisconnect()
    {
        yield return new WaitForSeconds(5); //延时5s
        Debug.Log("InitDisconnect" + photonPeer.PeerState);
        if (photonPeer.PeerState != PeerStateValue.Connected)  //如果没有连接上
        {
            photonPeer.Disconnect(); //与服务器断开连接
            // After the forced Disconnect, DoDisconnect chooses between offering offline mode and
            // another throttled Connect.
            DoDisconnect(); //做断开后的处理
        }
    }

    /// <summary>
    /// Service must run every frame: it is where Photon sends queued operations and dispatches
    /// OnStatusChanged and OnOperationResponse, so those handlers run inside Update.
    /// </summary>
    void Update()
    {
        //经常调用这个可以为处理底层的操作逻辑
        photonPeer.Service();
        if (Input.GetKeyDown(KeyCode.Escape)) //按escape键退出游戏
        {
            if (Youmi.youmiInsta.CloseSpot())
            {
                selectPanel.ShowSelect("是否退出游戏？", ExitGame, null, "确定", "取消"); //选择框（消息内容，确定操作，取消操作，确定按钮显示内容，取消按钮显示内容）
            }
        }
    }


    void OnGUI()
    {
        // Progress is refreshed only while a load is running; once the request completes or
        // CreateMotorScene nulls it, the bar stops updating.
        if (resourceRequest != null && !resourceRequest.isDone)
        {
            loadProgress.RefreshProgress(resourceRequest.progress); //刷新加载进度
        }
    }


	public void StartPromptTongGaoTimer()
	{
		InvokeRepeating("PromptTongGao", 0, 60);   //立即执行PromptTongGao方法，之后每60秒重复执行该方法
	}
	
	/// <summary>
	/// Cycles through GameData.promptList in order and wraps: with three entries the index runs 0,
	/// 1, 2, 0 and so on.
	/// </summary>
	void PromptTongGao()
	{
        lastPromptIndex++;
        if (lastPromptIndex == GameData.promptList.Count)
        {
            lastPromptIndex = 0;
        }
		chatPanel.AddSystemText(GameData.promptList[lastPromptIndex], true);   
	}

    void ExitGame()
    {
        photonPeer.Disconnect(); //与服务器断开
        Application.Quit();      //退出游戏
    }

    /// <summary>
    /// Dispatches on the response's operation code; codes not matched by a case are ignored.
    /// </summary>
    public void OnOperationResponse(OperationResponse operationResponse) //响应服务器回复的消息
    {
        switch (operationResponse.OperationCode) //匹配服务器返回的操作码
        {
            case (byte)S2COperationCode.Version: //连接服务器后的版本控制返回
                DoVersion(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.LogonSuccess: //登陆成功的返回
                DoLogonSuccess(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.RegisterFail:
                DoRegisterFail(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.Config: //设置的返回
                DoConfig(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.GameStart:  //开始比赛返回
                DoGameStart(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.GameEnd:    //比赛结束返回
                DoGameEnd(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.UpdatePosition: //名次发生变化的返回
                DoUpdatePosition(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.Chat: //聊天信息的返回
                DoChat(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.ChangeNickNameResult: //修改昵称的返回
                DoChangeNickNameResult(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.SystemText: //系统发送的消息返回
                DoSystemText(operationResponse.Parameters);
                break;
            case (byte)S2COperationCode.ReviveSuccess: //复活成功的返回
                DoReviveSuccess();
                break;
        }
    }

    /// <summary>
    /// Reads the server's online and review version pairs and compares each against the client's
    /// own 1.0.
    /// </summary>
    void DoVersion(Dictionary<byte, object> data)
    {
        int onlineMajorNo = (int)data[(byte)S2CVersion.onlineMajorNo];
        int onlineMinorNo = (int)data[(byte)S2CVersion.onlineMinorNo];
        int examineMajorNo = (int)data[(byte)S2CVersion.examineMajorNo];
        int examineMinorNo = (int)data[(byte)S2CVersion.examineMinorNo];
        string downUrl = (string)data[(byte)S2CVersion.downUrl];
        // The update dialog appears only when neither pair is 1.0: online 1.1 with review 1.0
        // skips it and logs on in review mode, while online 1.1 with review 1.2 shows it. Its
        // first button, labelled for offline play, runs OnAloneOkButton; the second runs
        // CommoitUpdate.
        if ((onlineMajorNo != 1 || onlineMinorNo != 0) &&   //服务器返回的游戏实际版本号
            (examineMajorNo != 1 || examineMinorNo != 0)) //服务器返回的游戏审核版本号
        {
            GameData.downUrl = downUrl;
            selectPanel.ShowSelect("游戏有更新，更新后你将体验更多的游戏内容，是否立即更新？",
                OnAloneOkButton, CommoitUpdate, "进入单机", "我要更新");
            return;
        }

        // Review mode is on exactly when the review version equals the client's 1.0; DoConfig then
        // zeroes the revive count.
        if (examineMajorNo == 1 && examineMinorNo == 0)
        {
            GameData.isExamine = true;
        }
        else
        {
            GameData.isExamine = false;
        }

        Dictionary<byte, object> data2 = new Dictionary<byte, object>();
        data2.Add((byte)C2SLogon.account, deviceUniqueIdentifier);
        // Logon uses the hardware Id read in Awake as the account; the server's LogonSuccess reply
        // leads to DoLogonSuccess.
        SendData(C2SOperationCode.Logon, data2);
    }

    /// <summary>
    /// Opens the download address stored by DoVersion, then disconnects and quits.
    /// </summary>
    void CommoitUpdate()
    {
        Application.OpenURL(GameData.downUrl);
        photonPeer.Disconnect();
        Application.Quit();
    }

    /// <summary>
    /// Profile fields are stored in GameData before CreateMotorScene, so the start panel shown
    /// below can display bestRecord and gamePosition.
    /// </summary>
    void DoLogonSuccess(Dictionary<byte, object> data)
    {
        Debug.Log("登陆成功！");
        GameData.nickName = (string)data[(byte)S2CLogonSuccess.nickName];
        GameData.account = (string)data[(byte)S2CLogonSuccess.account];
        GameData.bestRecord = (int)data[(byte)S2CLogonSuccess.bestRecord];
        GameData.gamePosition = (int)data[(byte)S2CLogonSuccess.gamePosition];

        bool IsPlaying = (bool)data[(byte)S2CLogonSuccess.isPlay];
        GameData.isPlaySound = (bool)data[(byte)5];

        CreateMotorScene();

        // When the server reports a game in progress, the local GameData.gameCount decides how to
        // resume: Free gets the same reset and start panel as a player not in a game, Play leaves
        // everything as it is.
        if (IsPlaying)
        {
            switch (GameData.gameCount)
            {
                case enGameCount.End:
                    PlayerControl.playerControlInsta.isPlaying = true;
                    PlayerControl.playerControlInsta.DoCrash();
                    break;
                case enGameCount.Free:
                    GameData.InitGameData();
                    PlayerControl.playerControlInsta.InitGameScene();
                    PlayerControl.playerControlInsta.gameStartPanel.gameObject.SetActive(true);
                    PlayerControl.playerControlInsta.gameStartPanel.ShowGameStartData(GameData.bestRecord, GameData.gamePosition);
                    PlayerControl.playerControlInsta.playerPanel.gameObject.SetActive(true);
                    break;
                case enGameCount.Play:
                    break;
                case enGameCount.Start:
                    PlayerControl.playerControlInsta.SendStartGame();
                    break;
            }
        }
        else
        {
            GameData.InitGameData();
            PlayerControl.playerControlInsta.InitGameScene();
            PlayerControl.playerControlInsta.gameStartPanel.gameObject.SetActive(true);
            PlayerControl.playerControlInsta.gameStartPanel.ShowGameStartData(GameData.bestRecord, GameData.gamePosition);
            PlayerControl.playerControlInsta.playerPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Coroutine started by Start. The asset is loaded once and cached in GameData.motorPrefab;
    /// when it is already cached the coroutine only yields a frame. Connecting starts only after
    /// the prefab exists, because DoLogonSuccess instantiates it.
    /// </summary>
    IEnumerator LoadMotor()
    {
        if (GameData.motorPrefab == null)
        {
            // Assigning resourceRequest inside the yield lets OnGUI show this request's progress
            // while it loads.
            yield return resourceRequest = Resources.LoadAsync("GameScene"); //异步加载GameScene资源文件
            GameData.motorPrefab = resourceRequest.asset; //得到加载的资源
        }
        else
        {
            yield return 0; //占线程
        }

        connectNetwork.ShowPanel("通讯中");
        Connect();
        // The progress bar is destroyed once loading is done; by then the request is finished, so
        // OnGUI no longer touches it.
        GameObject.Destroy(loadProgress.gameObject);
    }

    /// <summary>
    /// Instantiates the cached prefab only if no scene object exists, so a repeated logon reuses
    /// it; also hides the connecting panel and drops the load request.
    /// </summary>
    void CreateMotorScene()
    {
        if (GameData.motorGameObject == null)
        {
            GameData.motorGameObject = GameObject.Instantiate(GameData.motorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        }
        connectNetwork.gameObject.SetActive(false);
        resourceRequest = null;
    }

    void DoRegisterFail(Dictionary<byte, object> data)
    {
        
    }

    /// <summary>
    /// In review mode, set by DoVersion, revives are forced to 0 whatever the server sent.
    /// </summary>
    void DoConfig(Dictionary<byte, object> data)
    {
        GameData.gameTimeCount = (int)data[(byte)S2CConfig.gameTimeCount];
        GameData.reviveCount = (byte)data[(byte)1];
        if (GameData.isExamine)
        {
            GameData.reviveCount = 0;
        }
    }

    void DoGameStart(Dictionary<byte, object> data)
    {
        connectNetwork.gameObject.SetActive(false);
        PlayerControl.playerControlInsta.StartGame();
    }

    /// <summary>
    /// Each successful revive adds one to GameData.haveReviveCount before play resumes.
    /// </summary>
    void DoReviveSuccess()
    {
        connectNetwork.gameObject.SetActive(false);
        GameData.haveReviveCount++;
        PlayerControl.playerControlInsta.StartGame(); //保留成绩继续比赛
    }

    void DoGameEnd(Dictionary<byte, object> data)
    {
        connectNetwork.gameObject.SetActive(false);
        // The payload uses keys 0, 1 and 2 for the record flag, the end reason and the setback
        // position.
        bool recordBreak = (bool)data[(byte)0];
        int overReason = (int)data[(byte)1];
        int setbackPosition = (int)data[(byte)2];

        if (recordBreak)
        {
            // Order matters: the record and the panels read this run's data, and InitGameData
            // resets it only after they have.
            GameData.bestRecord = (int)GameData.GetCurrentRecord();
        }
        PlayerControl.playerControlInsta.controlPanel.gameObject.SetActive(false);
        PlayerControl.playerControlInsta.gameEndPanel.ShowGameEndData(recordBreak, overReason, setbackPosition);
        PlayerControl.playerControlInsta.playerPanel.gameObject.SetActive(true);
        PlayerControl.playerControlInsta.playerPanel.ShowPlayerData(GameData.nickName, GameData.bestRecord);
        GameData.InitGameData();
    }

    void DoUpdatePosition(Dictionary<byte, object> data)
    {
        GameData.updatePositions = (Dictionary<byte, object>[])data[(byte)0];
        // Positions are kept in GameData even when PlayerControl does not exist yet; the panel is
        // refreshed only if it does.
        if (PlayerControl.playerControlInsta != null)
        {
            PlayerControl.playerControlInsta.gamePositionPanel.ShowPositions(GameData.updatePositions);
        }
    }

    void DoChat(Dictionary<byte, object> data)
    {
        string nickName=(string)data[(byte)S2CChat.nickName];
        string chatStr=(string)data[(byte)S2CChat.text];
		chatStr = SensitiveWords.CheckSensitiveWords(chatStr);//过滤屏蔽词

        chatPanel.AddChatText(nickName, chatStr);
    }

    void DoChangeNickNameResult(Dictionary<byte, object> data)
    {
        enChangeNickNameResult result = (enChangeNickNameResult)(byte)data[(byte)S2CChangeNickNameResult.result];
        Debug.Log("收到修改昵称反馈，result=" + result);
        // Only Success counts as success; every other result shows the nickname-taken prompt.
        switch (result)
        {
            case enChangeNickNameResult.Success:
                PlayerControl.playerControlInsta.playerPanel.ChangeNickSuccess();
                break;
            default:
                promptPanel.ShowPrompt("昵称被占用，修改失败！");
                break;
        }
    }

	void DoSystemText(Dictionary<byte, object> data)
	{
        chatPanel.AddSystemText((string)data[(byte)S2CSystemText.systemText], true);
	}

    //执行状态改变函数
    public void OnStatusChanged(StatusCode statusCode)
    {
        // Only Connect and Disconnect statuses are handled; other status codes are ignored.
        switch (statusCode)
        {
            case StatusCode.Connect:
                DoConnect();  //与服务器成功建立连接的情况
                break;
            case StatusCode.Disconnect:
                DoDisconnect(); //与服务器断开连接的情况
                break;
        }
    }

    /// <summary>
    /// First message after connecting: the Version request whose reply starts the DoVersion, Logon,
    /// LogonSuccess chain.
    /// </summary>
    void DoConnect()
    {
        Debug.Log("与服务器连接成功！");
        Dictionary<byte, object> data = new Dictionary<byte, object>();

        data.Add((byte)C2SVersion.platform, enPlatform.QQ_And_Wangye);   //进行版本控制的机型信息
        data.Add((byte)C2SVersion.channel, enChannel.QQ_Wangye);
        // The version sent is 1.0, the same pair DoVersion compares the server's numbers against.
        data.Add((byte)C2SVersion.majorNo, 1);
        data.Add((byte)C2SVersion.minorNo, 0);            //手机标识

        SendData(C2SOperationCode.Version, data); //发送消息到服务器，进行版本验证
    }

    void DoDisconnect()
    {
        Debug.Log("与服务器断开连接！");
        connectNetwork.gameObject.SetActive(false);
        // Offline mode ignores disconnects, including the one OnAloneOkButton itself triggers.
        if (GameData.isAlone)
        {
             return;
        }

        // account is filled in by DoLogonSuccess; while it is still empty, the player has not
        // logged on and is offered a retry or offline play.
        if (GameData.account == string.Empty)
        {
            selectPanel.ShowSelect("无法连接服务器，是否进入单机模式？",
                OnAloneCancleButton, OnAloneOkButton, "重连网络", "进入单机");
        }
        else
        {
            if (PlayerControl.playerControlInsta != null)
            {
                // A logged-on player whose game is at Start or End is asked; in other states, or
                // without PlayerControl, the client reconnects silently through the 3-second
                // throttle.
                if (GameData.gameCount == enGameCount.Start || GameData.gameCount == enGameCount.End)
                {
                    
                    selectPanel.ShowSelect("无法连接服务器，是否进入单机模式？",
                        OnAloneCancleButton, OnAloneOkButton, "重连网络", "进入单机");
                    return;
                }
            }
            Connect();
        }
    }

    /// <summary>
    /// isAlone is set before Disconnect, so a Disconnect status that follows returns early in
    /// DoDisconnect. Any existing scene and Player object are destroyed so that CreateMotorScene
    /// builds a fresh one from the prefab.
    /// </summary>
    void OnAloneOkButton()
    {
        GameData.isAlone = true;
        photonPeer.Disconnect();

        if (GameData.motorGameObject != null)
        {
            GameObject.Destroy(GameData.motorGameObject);
            GameData.motorGameObject = null;
            GameObject player = GameObject.Find("Player");
            if (player != null)
            { 
                GameObject.Destroy(player);
            }
        }
        CreateMotorScene();
    }

    /// <summary>
    /// Retry path: a throttled Connect, then the connecting panel is shown again.
    /// </summary>
    void OnAloneCancleButton()
    {
        Connect();
        connectNetwork.ShowPanel("通讯中");
    }

    /// <summary>
    /// Hides the PlayerControl panel group, when it exists, and the notice root together;
    /// ShowMultPanels shows both again.
    /// </summary>
    public void HideMultPanels()
    {
        if (PlayerControl.playerControlInsta != null)
        {
            PlayerControl.playerControlInsta.multPanels.SetActive(false);
        }
        tongGaoControl.tonggaoRoot.SetActive(false);
    }

    public void ShowMultPanels()
    {
        if (PlayerControl.playerControlInsta != null)
        {
            PlayerControl.playerControlInsta.multPanels.SetActive(true);
        }
        tongGaoControl.tonggaoRoot.SetActive(true);
    }

    public void OnEvent(EventData eventData)
    {

    }

    public void DebugReturn(DebugLevel level, string message)
    {
        
    }

    //向服务器发送数据
    public void SendData(C2SOperationCode operationCode, Dictionary<byte, object> data)
    {
        // Sends the code as a byte with the parameter dictionary; the true argument asks Photon to
        // deliver it reliably.
        photonPeer.OpCustom((byte)operationCode, data, true);
    }
}
