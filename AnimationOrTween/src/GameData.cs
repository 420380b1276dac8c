using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's shared state: the player's data from the server, the race in progress and the
/// loaded race scene. Static, so it outlives each instance of the race scene.
/// </summary>
public class GameData
{
    public static bool isInit = true;              //是否首次加载
    public static bool isAlone = false;            //是否单机模式
    public static bool isExamine = false;          //是否审核版本
    public static string downUrl = string.Empty;   //更新下载地址

    public static string account = string.Empty;   //账号，登陆成功前为空
    public static string nickName = string.Empty;  //昵称
    public static int bestRecord = 0;              //最好成绩
    public static int gamePosition = int.MaxValue; //排名，int.MaxValue为未上榜
    public static bool isPlaySound = true;         //是否播放声音

    public static int gameTimeCount = 60;          //每局比赛秒数（单机模式用这个值）
    public static int reviveCount = 0;             //可复活次数
    public static int haveReviveCount = 0;         //已复活次数
    public static enGameCount gameCount = enGameCount.Free; //比赛阶段
    static double currentRecord = 0;               //本局成绩（米）

    public static Dictionary<byte, object>[] updatePositions = new Dictionary<byte, object>[0]; //排行榜
    public static List<string> promptList = new List<string>   //轮流播放的通告
    {
        "欢迎来到摩托飙车，按住油门冲刺吧！",
        "排行榜前十名的玩家将在榜上留名。",
        "请文明聊天，共建和谐游戏环境。",
    };

    public static Object motorPrefab = null;           //比赛场景资源
    public static GameObject motorGameObject = null;   //比赛场景实例

    public static double GetCurrentRecord()
    {
        return currentRecord;
    }

    public static void SetCurrentRecord(double record)
    {
        currentRecord = record;
    }

    //init the data of one race
    public static void InitGameData()
    {
        currentRecord = 0;
        haveReviveCount = 0;
        gameCount = enGameCount.Free;
    }
}
