/*
 * Panel that prompts the player to trade ingots for oil. Accepting closes it and calls IngotToOil
 * tagged as OilPromptPanel, while the close button only hides it.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class OilPromptPanel : MonoBehaviour {
    
    public UILabel oilGetLabel;
    public UIEventListener getOilListener;
    public UIEventListener hideTitle;


    void Start()
    {
        getOilListener.onClick = OnGetOilClick;
        hideTitle.onClick = OnHideClick;
        // The '&1' and '&2' markers are filled once at Start from GameData.
        oilGetLabel.text = oilGetLabel.text.Replace("&1", GameData.fIngotToOilNum.ToString());
        oilGetLabel.text = oilGetLabel.text.Replace("&2", GameData.ingotToOilNum.ToString());
    }

    void OnEnable()
    {
        // Runs each time the panel becomes active. If the Oil2 guide check passes, guide item 15
        // is shown, so the guide list must hold at least 16 entries.
        if (GameData.GuidCheck(enGuid.Oil2))
        {
            MotoClientPeer.instance.guidPanel.guidList[15].ShowGuid();
        }
    }
    
    void Update()
    {

    }
    
    public void OnGetOilClick(UnityEngine.Object btn)
    {
        HidePanel();
        MotoClientPeer.instance.IngotToOil(enBeforeOilLessPanel.OilPromptPanel);
    }
    
    private void OnHideClick(UnityEngine.Object btn)
    {
        HidePanel();
    }

    public void ShowPanel()
    {
        MotoClientPeer.instance.HideMultPanels(this.gameObject);
        this.gameObject.SetActive(true);
    }

    public void HidePanel()
    {
        MotoClientPeer.instance.ShowMultPanels(this.gameObject);
        this.gameObject.SetActive(false);
    }

}
