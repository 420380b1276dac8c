/*
 * Start screen panel. Its button, wired in Start, asks the shared PlayerControl to send the start
 * request and then hides the panel. ShowGameStartData switches between a ranked view that shows
 * the position number and an unranked view.
 */
using UnityEngine;

public class GameStartPanel : MonoBehaviour
{
    #region Set it at the editor
    public UIEventListener startButton;
    public GameObject inPosition;
    public GameObject notInPosition;
    public UILabel gamePosition;
    public SettingPanel settingPanel;
    #endregion

    void Start()
    {
        startButton.onClick = OnStartButtonClick;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnStartButtonClick(Object obj)
    {
        PlayerControl.playerControlInsta.SendStartGame();
        gameObject.SetActive(false);
    }

    // The init show
    public void ShowGameStartData(int bestRecord , int gamePosition)
    {
        // int.MaxValue is the no-position value, so only other numbers are shown.
        if (gamePosition != int.MaxValue)
        {
            inPosition.SetActive(true);
            notInPosition.SetActive(false);
            this.gamePosition.text = gamePosition.ToString();
        }
        else
        {
            inPosition.SetActive(false);
            notInPosition.SetActive(true);
        }
    }
}
