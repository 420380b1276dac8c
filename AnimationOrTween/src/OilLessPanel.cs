/*
 * Panel offered when oil is short. Its get-oil button closes it and asks MotoClientPeer to convert
 * ingots to oil, tagging the request as coming from this panel. The close button only hides it.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class OilLessPanel : MonoBehaviour {

    public UILabel smLabel1;
    public UILabel smLabel2;

    public UIEventListener getOilButtonListener;

    public UIEventListener hideTitleListener;

    public enBeforeOilLessPanel beforeOilLessPanel;

    void Start()
    {
        // Each '&' in the label texts is replaced once at Start with the GameData values. Later
        // changes to those values are therefore not shown.
        smLabel1.text = smLabel1.text.Replace("&", GameData.fIngotToOilNum.ToString());
        smLabel2.text = smLabel2.text.Replace("&", GameData.ingotToOilNum.ToString());
        getOilButtonListener.onClick = onGetOilButtonClick;

        hideTitleListener.onClick = OnHideTitleClick;
    }

    void Update()
    {

    }

    public void onGetOilButtonClick(UnityEngine.Object btn)
    {
        HidePanel();
        MotoClientPeer.instance.IngotToOil(enBeforeOilLessPanel.OilLessPanel);
    }

    private void OnHideTitleClick(UnityEngine.Object btn)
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
