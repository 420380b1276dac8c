/*
 * A prompt panel whose two buttons both close it. ShowPanel and HidePanel hide or restore the
 * other panels through MotoClientPeer.clientInsta and toggle this object.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class IngotPromptPanel : MonoBehaviour {

    public UILabel ingotUseLabel;
    public UIEventListener getIngotListener;
    public UIEventListener hideTitle;

    void Start()
    {
        getIngotListener.onClick = OnGetIngotClick;
        hideTitle.onClick = OnHideClick;

        // If no game is in progress when Start runs, the usage label's designed text is replaced
        // with a fixed string.
        if (!PlayerControl.playerControlInsta.isPlaying)
        {
            ingotUseLabel.text = "复活时消耗";
        }
    }

    void Update()
    {

    }

    private void OnGetIngotClick(UnityEngine.Object btn)
    {
        HidePanel();
    }

    public void OnHideClick(UnityEngine.Object btn)
    {
        HidePanel();
    }

    public void ShowPanel()
    {
        MotoClientPeer.clientInsta.HideMultPanels();
        this.gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        MotoClientPeer.clientInsta.ShowMultPanels();
        this.gameObject.SetActive(false);
    }

}
