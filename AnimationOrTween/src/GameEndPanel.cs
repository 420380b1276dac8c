using UnityEngine;
using CommonDll;

/// <summary>
/// The result of a run. Its button races again: in network play through the start panel, in single
/// play with a new run at once.
/// </summary>
public class GameEndPanel : MonoBehaviour {

    #region Set it at the editor
    public UILabel record;
    public GameObject newRecord;
    public UILabel overReason;
    public GameObject inPosition;
    public GameObject notInPosition;
    public UILabel gamePosition;
    public UIEventListener againButton;
    #endregion

    //0: the race is over, 1: the revive was given up
    string[] overReasonTexts = { "比赛结束", "放弃复活" };

    void Start () {
        againButton.onClick = OnAgainButtonClick;
    }

    public void ShowGameEndData(bool recordBreak, int overReason, int setbackPosition)
    {
        gameObject.SetActive(true);
        record.text = (int)GameData.GetCurrentRecord() + "M";
        newRecord.SetActive(recordBreak);
        this.overReason.text = overReasonTexts[overReason];
        // Positions count from 1 up to the places of the ranking; single play passes 0.
        bool isInPosition = setbackPosition > 0 && setbackPosition <= CommonDefine.positionCount;
        inPosition.SetActive(isInPosition);
        notInPosition.SetActive(!isInPosition);
        gamePosition.text = setbackPosition.ToString();
        if (!GameData.isAlone)
        {
            GameData.gamePosition = isInPosition ? setbackPosition : int.MaxValue;
        }
    }

    void OnAgainButtonClick(Object obj)
    {
        gameObject.SetActive(false);
        if (GameData.isAlone)
        {
            GameData.InitGameData();
            PlayerControl.playerControlInsta.StartGame();
        }
        else
        {
            PlayerControl.playerControlInsta.gameStartPanel.gameObject.SetActive(true);
            PlayerControl.playerControlInsta.gameStartPanel.ShowGameStartData(GameData.bestRecord, GameData.gamePosition);
        }
    }
}
