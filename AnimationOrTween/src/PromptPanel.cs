using UnityEngine;

public class PromptPanel : MonoBehaviour {

    #region Set it at the editor
    public UILabel proptText;
    public UIEventListener commitButton;
    public UIEventListener hideTitle;
    private delSelectCallBack callBack;
    #endregion
	void Start () {
        commitButton.onClick = OnCommitButtonClick;
        hideTitle.onClick = OnCommitButtonClick;
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Shows the text and keeps an optional callback; hides the multiplayer panels until dismissed.
    /// </summary>
    public void ShowPrompt(string text, delSelectCallBack callBack = null)
    {
        gameObject.SetActive(true);
        proptText.text = text;
        this.callBack = callBack;
        MotoClientPeer.clientInsta.HideMultPanels();
    }

    /// <summary>
    /// The callback is cleared before it runs, so a later prompt without one cannot fire a stale
    /// callback, and a prompt that the callback opens keeps its own.
    /// </summary>
    void OnCommitButtonClick(Object obj)
    {
        gameObject.SetActive(false);
        MotoClientPeer.clientInsta.ShowMultPanels();
        if (callBack != null)
        {
            delSelectCallBack tempCallBack = callBack;
            callBack = null;
            tempCallBack();
        }
    }
}
