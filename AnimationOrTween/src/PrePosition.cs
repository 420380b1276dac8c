/*
 * Clears the nickname and record labels when the component starts.
 */
using UnityEngine;

public class PrePosition : MonoBehaviour {

    #region Set it at the editor
    public UILabel nickName;
    public UILabel record;
    #endregion

	// Use this for initialization
	void Start () {
        nickName.text = string.Empty;
        record.text = string.Empty;
	}
}
