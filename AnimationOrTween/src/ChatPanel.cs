using UnityEngine;

/// <summary>
/// The chat list: players' chat and system texts. The race scene's chat button shows and hides it.
/// </summary>
public class ChatPanel : MonoBehaviour {

    #region Set it at the editor
    public UITextList chatTextList;
    #endregion

    public void SetShowChatButton(UIEventListener showChatButton)
    {
        showChatButton.onClick = OnShowChatButtonClick;
    }

    void OnShowChatButtonClick(Object obj)
    {
        chatTextList.gameObject.SetActive(!chatTextList.gameObject.activeSelf);
    }

    public void AddChatText(string nickName, string text)
    {
        chatTextList.Add(nickName + "：" + text);
    }

    /// <summary>
    /// isTongGao also scrolls the text on the notice strip.
    /// </summary>
    public void AddSystemText(string text, bool isTongGao)
    {
        chatTextList.Add("系统：" + text);
        if (isTongGao)
        {
            MotoClientPeer.clientInsta.tongGaoControl.ShowTongGao(text);
        }
    }
}
