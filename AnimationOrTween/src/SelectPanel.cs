using UnityEngine;

public class SelectPanel : MonoBehaviour {

    #region Set it at the editor
    public UIEventListener leftButton;
    public UIEventListener rightButton;
    public UILabel selectText;
    public UILabel rightButtonText;
    public UILabel leftButtonText;
    #endregion
    public clSelectInfo currentSelectInfo;
	// Use this for initialization
	void Start () {
        leftButton.onClick = OnLeftButtonClick;
        rightButton.onClick = OnRightButtonClick;
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Restores time before the callback, since ShowSelect froze it with timeScale 0. The dialog is
    /// answered before the callback runs, so a dialog the callback opens stays; the other panels
    /// come back only when no dialog is left.
    /// </summary>
    void OnLeftButtonClick(Object obj)
    {
        Time.timeScale = 1;
        delSelectCallBack leftCallBack = currentSelectInfo.leftCallBack;
        HideSelect();
        if (leftCallBack != null)
        {
            leftCallBack();
        }
        if (currentSelectInfo == null)
        {
            MotoClientPeer.clientInsta.ShowMultPanels();
        }
    }

    void OnRightButtonClick(Object obj)
    {
        Time.timeScale = 1;
        delSelectCallBack rightCallBack = currentSelectInfo.rightCallBack;
        HideSelect();
        if (rightCallBack != null)
        {
            rightCallBack();
        }
        if (currentSelectInfo == null)
        {
            MotoClientPeer.clientInsta.ShowMultPanels();
        }
    }

    //show the select panel 
    public void ShowSelect(string selectText , delSelectCallBack leftCallBack , delSelectCallBack rightCallBack , string leftText = "确定" , string rightText = "取消")
    {
        gameObject.SetActive(true);
        if (currentSelectInfo != null)
        {
            if (selectText != currentSelectInfo.selectText)
            {
                currentSelectInfo.CreateProSelectInfo();
            }
            //set the select info
            currentSelectInfo.SetSelectInfo(selectText, rightText, leftText, leftCallBack, rightCallBack);
        }
        else
        {
            currentSelectInfo = new clSelectInfo(selectText, rightText, leftText, leftCallBack, rightCallBack, null);
        }
        this.selectText.text = selectText;
        this.rightButtonText.text = rightText;
        this.leftButtonText.text = leftText;
        Time.timeScale = 0;
        MotoClientPeer.clientInsta.HideMultPanels();
    }

    //hide the select panel
    public void HideSelect()
    {
        selectText.text = string.Empty;
        if (currentSelectInfo.proSelectInfo != null)
        {
            clSelectInfo tempSelectInfo = currentSelectInfo.proSelectInfo;
            currentSelectInfo = tempSelectInfo;
            ShowSelect(tempSelectInfo.selectText, tempSelectInfo.leftCallBack, tempSelectInfo.rightCallBack, tempSelectInfo.leftButtonText, tempSelectInfo.rightButtonText);
        }
        else
        {
            currentSelectInfo = null;
            gameObject.SetActive(false);
        }
    }
}
