using UnityEngine;

/// <summary>
/// The loading and connecting screen; whoever gets what it waits for hides it.
/// </summary>
public class ConnectNetwork : MonoBehaviour {

    #region Set it at the editor
    public UILabel connectText;
    #endregion

    public void ShowPanel(string text)
    {
        connectText.text = text;
        gameObject.SetActive(true);
    }
}
