/*
 * Revive offer shown after a crash. ShowReviviePanel fills label templates with the record, the
 * revives left and a computed leaderboard position. One button sends a revive request and the
 * other ends the game through PlayerControl; both hide the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReviviePanel : MonoBehaviour {
    #region Set it at the editor
    public UILabel record;
    public UILabel currentPosition;
    public UIEventListener okButton;
    public UIEventListener cancelButton;
    public UILabel revivieText;
    public GameObject inPosition;
    public GameObject notInPosition;
    #endregion

    /// <summary>
    /// Label templates holding an &amp; placeholder, captured from the labels once so later shows
    /// can refill them.
    /// </summary>
    private string sReviveText = string.Empty;
    private string sRecordText = string.Empty;
    private string sPositionText = string.Empty;

	// Use this for initialization
	void Start () {
        okButton.onClick = OnOkButtonClick;
        cancelButton.onClick = OnCancelButtonClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SaveText()
    {
        sReviveText = revivieText.text;
        sRecordText = record.text;
        sPositionText = currentPosition.text;
    }

    void OnOkButtonClick(Object obj)
    {
        MotoClientPeer.clientInsta.SendData(CommonDll.C2SOperationCode.Revivie, null);
        MotoClientPeer.clientInsta.connectNetwork.ShowPanel("通讯中");
        gameObject.SetActive(false);
    }

    void OnCancelButtonClick(Object obj)
    {
        PlayerControl.playerControlInsta.EndGame();
        gameObject.SetActive(false);
    }

    public void ShowReviviePanel(int record)
    {
        // Only the first call saves, while the labels still hold their templates; after that they
        // hold filled text.
        if (sRecordText == string.Empty)
        {
            SaveText();
        }

        // A template "Record: &" with record 350 gives "Record: 350". Revives left are reviveCount
        // minus haveReviveCount, for example 3 - 1 = 2.
        this.record.text = sRecordText.Replace("&", record.ToString());
        revivieText.text = sReviveText.Replace("&", (GameData.reviveCount - GameData.haveReviveCount).ToString());
        int tempPosition = GetCurrentPosition(record);
        // int.MaxValue means the record beats no listed entry.
        if (tempPosition == int.MaxValue)
        {
            notInPosition.SetActive(true);
            inPosition.SetActive(false);
        }
        else
        {
            notInPosition.SetActive(false);
            inPosition.SetActive(true);
            currentPosition.text = sPositionText.Replace("&", tempPosition.ToString());
        }
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the best (lowest) position among entries whose record this one beats, or
    /// int.MaxValue if it beats none.
    /// </summary>
    int GetCurrentPosition(int _record)
    {
        int position = int.MaxValue;
        foreach (Dictionary<byte, object> item in GameData.updatePositions)
        {
            int tempPosition = (int)item[(byte)CommonDll.S2CUpdatePosition.position];
            int tempRecord = (int)item[(byte)CommonDll.S2CUpdatePosition.record];
            // The comparison is strict, so a tie does not win that place. With entries (1,500),
            // (2,300) and (3,100), record 350 gives 2 and record 300 gives 3. An empty list keeps
            // int.MaxValue.
            if (_record > tempRecord)
            {
                if (position > tempPosition)
                {
                    position = tempPosition;
                }
            }
        }
        return position;
    }
}
