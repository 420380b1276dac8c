/*
 * Shows the player's nickname and best record and runs the rename dialog. Opening the dialog fills
 * the input with the current name and hides the mult panels. Committing or dismissing it closes
 * the dialog and shows them again. Committing only sends a request; ChangeNickSuccess applies the
 * name.
 */
using UnityEngine;

public class PlayerPanel : MonoBehaviour {

    #region Set it at the editor
    public UILabel nickName;
    public UILabel bestRecord;
    public UIEventListener changeNickButton;
    public GameObject changeNickNamePanel;
    public UIEventListener commoitButton;
    public UILabel newNickName;
    public UIEventListener hideChangePanel;
    #endregion

	// Use this for initialization
    void Start()
    {
        changeNickButton.onClick = OnChangeNickNameButtonClick;
        commoitButton.onClick = OnCommoitButtonClick;
        hideChangePanel.onClick = OnHideChangeClick;
        ShowPlayerData(GameData.nickName, GameData.bestRecord);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnChangeNickNameButtonClick(Object obj)
    {
        newNickName.text = GameData.nickName;
        changeNickNamePanel.SetActive(true);
        MotoClientPeer.clientInsta.HideMultPanels();
    }

    void OnCommoitButtonClick(Object obj)
    {
        PlayerControl.playerControlInsta.ChangeNickName(newNickName.text);
        changeNickNamePanel.SetActive(false);
        MotoClientPeer.clientInsta.ShowMultPanels();
    }

    void OnHideChangeClick(Object obj)
    {
        changeNickNamePanel.SetActive(false);
        MotoClientPeer.clientInsta.ShowMultPanels();
    }

    public void OnNewNickNameInput()
    {
    }
    
    public void ChangeNickSuccess()
    {
        // Reads the input label when called, so it relies on that label still holding the
        // submitted name.
        GameData.nickName = newNickName.text;
        nickName.text = newNickName.text;
    }

    public void ShowPlayerData(string nickName , int bestRecord)
    {
        this.nickName.text = nickName;
        // A best record of 1250 shows as 1250M.
        this.bestRecord.text = bestRecord.ToString()+"M";
    }
}
