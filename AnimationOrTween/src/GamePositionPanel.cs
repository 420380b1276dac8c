/*
 * Shows and hides a ranking panel by animating its background's vertical scale between 0 and 1,
 * and pauses the game while the panel is open. A show click refreshes the rows from
 * GameData.updatePositions, sets the time scale to 0 and hides the health-bar panels. Update then
 * grows or shrinks the scale using wall-clock time measured from changeTime. When the panel is
 * fully collapsed, Update restores the show button, the health bars and normal time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GamePositionPanel : MonoBehaviour {
    public UIEventListener showButton;                       //显示按钮                         
    public UIEventListener hideButton;                       //隐藏按钮
    public UIEventListener backGroundButton;
    public Transform backGround;                             //面板的背景
    /// <summary>
    /// Scale change per second in both directions; at 5, a full open or close takes about 0.2
    /// seconds.
    /// </summary>
    private float hideSpeed = 5;
    private bool isPanelShow = false;
    public List<PrePosition> positionList = new List<PrePosition>();
    /// <summary>
    /// Wall-clock time of the last scale step. Time.deltaTime would be 0 here because
    /// Time.timeScale is 0 while the panel is open.
    /// </summary>
    private DateTime changeTime;

    void Start()
    {
        backGround.localScale = new Vector3(1,0,1);     //默认将面板设置为不显示
        backGround.gameObject.SetActive(true);

        ShowPositions(GameData.updatePositions);        //进入游戏界面的时候将信息显示   

        showButton.onClick = OnShowButtonClick;         //给"显示"按钮绑定方法
        hideButton.onClick = OnHideButtonClick;         //给“隐藏”按钮绑定方法
        backGroundButton.onClick = OnHideButtonClick;   //给背景图片绑定方法
    }

	void Update () {

        if (isPanelShow == true)//如果是显示状态，将高度逐渐增大，让排名列表逐渐显示出来
        {
            if (backGround.localScale.y < 1)//如果当前的面板高度小于1，则让高再逐渐增加
            {
                //面板的高度的计算公式为：当前高度 + 扩展速度 * 时间差
                backGround.localScale = new Vector3(1, backGround.localScale.y + hideSpeed * (float)((System.DateTime.Now - changeTime).TotalSeconds), 1);
                // Reset each frame so the next step measures only its own gap; for example, 0.05 s
                // at speed 5 adds 0.25 to the height.
                changeTime = System.DateTime.Now;

                if (backGround.localScale.y >= 1)
                    backGround.localScale = Vector3.one;    //大于等于1的时候为1
            }
        }
        else//如果是需要隐藏的状态，则逐渐将高度减小，让排名信息逐渐隐藏
        {
            if (backGround.localScale.y > 0)        //如果当前的面板高度大于0，说明排名信息表没有彻底隐藏
            {
                //高度计算的公式为：当前面板高度 - 变化速度 * 时间差
                backGround.localScale = new Vector3(1, backGround.localScale.y - hideSpeed * (float)((System.DateTime.Now - changeTime).TotalSeconds), 1);
                changeTime = System.DateTime.Now;

                if (backGround.localScale.y <= 0)
                {
                    // Clamp to exactly 0 so this branch stops on later frames and the restore
                    // steps below run only once.
                    backGround.localScale = new Vector3(1, 0, 1);
                    showButton.gameObject.SetActive(true);      //显示出显示按钮，让玩家再想显示的时候可以显示出来

                    MotoClientPeer.clientInsta.ShowMultPanels();     //游戏恢复的时候开始显示血条面板
                    Time.timeScale = 1f;    //恢复时间
                }
            }
        }   
    }

    public void OnShowButtonClick(UnityEngine.Object obj)      //显示时的方法：高度从0变成1
    {
        ShowPositions(GameData.updatePositions);                //按下显示按钮的时候会更新一次数据
        isPanelShow = true;
        Time.timeScale = 0f;                                    //让游戏暂停
        // Without this reset, the first step would use the gap since the last animation and jump
        // straight to full height.
        changeTime = System.DateTime.Now;

        MotoClientPeer.clientInsta.HideMultPanels();      //让血条面板隐藏起来
    }
    public void OnHideButtonClick(UnityEngine.Object obj)
    {
        isPanelShow = false;
        changeTime = System.DateTime.Now;
    }

    public void ShowPositions(Dictionary<byte ,object>[] updatePositions)
    {
        //将信息先覆盖
        for (int i = 0; i < positionList.Count; i++)
        {
            // Rows with no matching entry in updatePositions stay blank.
            positionList[i].nickName.text = string.Empty;
            positionList[i].record.text = string.Empty;
        }

        //更新信息
        foreach (Dictionary<byte,object> data in updatePositions)
        {
            // The rank is 1-based and must not exceed positionList.Count.
            int rank = (int)data[(byte)CommonDll.S2CUpdatePosition.position];
            string nickName = (string)data[(byte)CommonDll.S2CUpdatePosition.nickName];
            int record = (int)data[(byte)CommonDll.S2CUpdatePosition.record];

            // Rank 1 fills positionList[0].
            positionList[rank - 1].nickName.text = nickName;
            positionList[rank - 1].record.text = record.ToString();
        }
    }
}
