/*
 * Controls the panel shown when ingots run short and remembers which screen opened it. ShowPanel
 * records that origin, hides the other panels through MotoClientPeer and activates itself. The
 * restart, recharge and close buttons all go through HidePanel. Restart skips the earlier screen
 * and starts a new game, while the other two reopen the screen stored in beforeIngotLessPanel.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class IngotLessPanel : MonoBehaviour {

    public UIEventListener restartButtonListener;
    public UIEventListener rechangeButtonListener;

    public UIEventListener hideTitleListener;

    /// <summary>
    /// Set by ShowPanel and read by HidePanel to choose which screen to reopen.
    /// </summary>
    public enBeforeIngotLessPanel beforeIngotLessPanel;

    public GameObject ingotLessPanel;
    public UIEventListener ingot1Listener;
    public UIEventListener ingot2Listener;
    public UIEventListener ingot3Listener;

    void Start()
    {
        restartButtonListener.onClick = OnRestartButtonClick;
        rechangeButtonListener.onClick = OnRechangeButtonClick;

        hideTitleListener.onClick = OnHideTitleClick;

        ingot1Listener.onClick = OnIngot1Click;
        ingot2Listener.onClick = OnIngot2Click;
        ingot3Listener.onClick = OnIngot3Click;
    }

    void Update()
    {

    }

    private void OnRestartButtonClick(UnityEngine.Object btn)
    {
        HidePanel(true);
        PlayerControl.instance.SendStartGame();
    }

    private void OnRechangeButtonClick(UnityEngine.Object btn)
    {
        HidePanel(false);
    }

    private void OnHideTitleClick(UnityEngine.Object btn)
    {
        HidePanel(false);
    }

    private void OnIngot1Click(UnityEngine.Object btn)
    {
    }

    private void OnIngot2Click(UnityEngine.Object btn)
    {
    }

    private void OnIngot3Click(UnityEngine.Object btn)
    {
    }

    public void ShowPanel(enBeforeIngotLessPanel before)
    {
        beforeIngotLessPanel = before;

        MotoClientPeer.instance.HideMultPanels(this.gameObject);
        this.gameObject.SetActive(true);
        ingotLessPanel.SetActive(true);

        beforeIngotLessPanel = before;
        
    }

    /// <summary>
    /// When isByIsIngotEnough is true, the panels are restored and this one is hidden, but no
    /// earlier screen is reopened.
    /// </summary>
    private void HidePanel(bool isByIsIngotEnough)
    {
        MotoClientPeer.instance.ShowMultPanels(this.gameObject);
        this.gameObject.SetActive(false);

        if (isByIsIngotEnough)
            return;

        // Each origin maps to one screen. For StartIngotToOil the oil-less panel is first told it
        // came from OilLessPanel. Any other value reopens nothing.
        switch (beforeIngotLessPanel)
        {
            case enBeforeIngotLessPanel.OilPromptIngotToOil:
                PlayerControl.instance.oilPromptPanel.ShowPanel();
                break;
            case enBeforeIngotLessPanel.ReviviePanel:
                PlayerControl.instance.reviviePanel.gameObject.SetActive(true);
                break;
            case enBeforeIngotLessPanel.StartIngotToOil:
                PlayerControl.instance.oilLessPanel.beforeOilLessPanel = enBeforeOilLessPanel.OilLessPanel;
                PlayerControl.instance.oilLessPanel.ShowPanel();
                break;
        }
    }
}
