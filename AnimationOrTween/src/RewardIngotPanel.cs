/*
 * Lists pending rewards and lets the player claim them. OnEnable refills the text list from
 * GameData.rewardArr each time the panel appears. Claiming sends a GetReward request, empties
 * rewardArr locally and closes the panel; the close button only hides it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;
using CommonDll;

public class RewardIngotPanel : MonoBehaviour {

    public UIEventListener hideTitleListener;
    public UIEventListener rewardListener;
    public UILabel ingotLabel;
    public UITextList textList;

    void Start()
    {
        hideTitleListener.onClick = OnHideTitleClick;
        rewardListener.onClick = OnRewardClick;
    }

    void Update()
    {

    }

    void OnEnable()
    {
        textList.Clear();
        for (int i = 0; i < GameData.rewardArr.Length; i++)
        {
            // Each entry is a dictionary keyed by C2SConstant parameter codes, and only its text
            // is added to the list.
            int type = (int)GameData.rewardArr[i][(byte)C2SConstant.PARAMCODE_REWARD_TYPE];
            string str = (string)GameData.rewardArr[i][(byte)C2SConstant.PARAMCODE_REWARD_TEXT];
            textList.Add(str);
        }
    }

    public void ShowPanel()
    {
        MotoClientPeer.instance.HideMultPanels(this.gameObject);
        this.gameObject.SetActive(true);
    }

    void OnRewardClick(UnityEngine.Object btn)
    {
        MotoClientPeer.instance.SendData(C2SOperationCode.GetReward, null,true);
        // An empty array rather than null keeps the loop in OnEnable working when there are zero
        // rewards.
        GameData.rewardArr = new Dictionary<byte, object>[0];
        HidePanel();
    }

    private void OnHideTitleClick(UnityEngine.Object btn)
    {
        HidePanel();
    }

    private void HidePanel()
    {
        MotoClientPeer.instance.ShowMultPanels(this.gameObject);
        this.gameObject.SetActive(false);
    }
}
