using UnityEngine;

/// <summary>
/// The race's panel: time left and the run's record. The race ends in a crash when the time of
/// GameData.gameTimeCount is up or the bike falls below PlayerControl.crashY.
/// </summary>
public class ControlPanel : MonoBehaviour {

    #region Set it at the editor
    public UILabel timeText;
    public UILabel recordText;
    #endregion

    public float startTime;    //本次开始比赛的时间

    void Update () {
        PlayerControl playerControl = PlayerControl.playerControlInsta;
        if (!playerControl.isPlaying)
        {
            return;
        }
        float leftTime = GameData.gameTimeCount - (Time.time - startTime);
        timeText.text = Mathf.Clamp(leftTime, 0, GameData.gameTimeCount).ToString("0") + "s";
        recordText.text = (int)GameData.GetCurrentRecord() + "M";
        if (leftTime <= 0 || playerControl.motorControl.transform.position.y < PlayerControl.crashY)
        {
            playerControl.DoCrash();
        }
    }

    public void DoGameStart()
    {
        startTime = Time.time;
        gameObject.SetActive(true);
    }
}
