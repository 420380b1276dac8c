/// <summary>
/// One dialog of the SelectPanel: its texts, its callbacks and the dialog it covered, which comes
/// back when this one closes.
/// </summary>
public class clSelectInfo
{
    public string selectText;
    public string rightButtonText;
    public string leftButtonText;
    public delSelectCallBack leftCallBack;
    public delSelectCallBack rightCallBack;
    public clSelectInfo proSelectInfo;

    public clSelectInfo(string selectText, string rightButtonText, string leftButtonText, delSelectCallBack leftCallBack, delSelectCallBack rightCallBack, clSelectInfo proSelectInfo)
    {
        SetSelectInfo(selectText, rightButtonText, leftButtonText, leftCallBack, rightCallBack);
        this.proSelectInfo = proSelectInfo;
    }

    public void SetSelectInfo(string selectText, string rightButtonText, string leftButtonText, delSelectCallBack leftCallBack, delSelectCallBack rightCallBack)
    {
        this.selectText = selectText;
        this.rightButtonText = rightButtonText;
        this.leftButtonText = leftButtonText;
        this.leftCallBack = leftCallBack;
        this.rightCallBack = rightCallBack;
    }

    //keep the shown dialog to come back after the next one
    public void CreateProSelectInfo()
    {
        proSelectInfo = new clSelectInfo(selectText, rightButtonText, leftButtonText, leftCallBack, rightCallBack, proSelectInfo);
    }
}
