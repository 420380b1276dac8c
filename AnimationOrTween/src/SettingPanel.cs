/*
 * Sound toggle. The soundOpen button is visible while sound plays and clicking it mutes;
 * soundClose does the reverse. Each click pauses or resumes AudioListener, stores
 * GameData.isPlaySound, swaps which button shows and sends the new value to the server. ShowPanel
 * applies the stored value without sending anything.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingPanel : MonoBehaviour {

    #region Set it at the editor
    public UIEventListener soundOpen;
    public UIEventListener soundClose;
    #endregion

	// Use this for initialization
	void Start () {
        soundOpen.onClick = OnSoundOpenClick;
        soundClose.onClick = OnSoundCloseClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnSoundOpenClick(Object obj)
    {
        AudioListener.pause = true;
        GameData.isPlaySound = false;
        SetSoundButton(GameData.isPlaySound);
        SendChangeSound();
    }

    void OnSoundCloseClick(Object obj)
    {
        AudioListener.pause = false;
        GameData.isPlaySound = true;
        SetSoundButton(GameData.isPlaySound);
        SendChangeSound();
    }
    
    //send the data
    void SendChangeSound()
    {
        Dictionary<byte, object> dic = new Dictionary<byte, object>();
        dic.Add((byte)CommonDll.C2SChangeSound.isPlay, GameData.isPlaySound);
        MotoClientPeer.clientInsta.SendData(CommonDll.C2SOperationCode.ChangeSound, dic);
    }

    void SetSoundButton(bool isPlaySound)
    {
        // Exactly one of the two buttons is active at a time.
        soundOpen.gameObject.SetActive(isPlaySound);
        soundClose.gameObject.SetActive(!isPlaySound);
    }

    public void ShowPanel()
    {
        AudioListener.pause = !GameData.isPlaySound;
        SetSoundButton(GameData.isPlaySound);
    }
}
