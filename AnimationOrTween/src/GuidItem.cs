/*
 * Runs one step of the new-player guide. ShowGuid opens the step and pauses the game for control
 * and revive steps. A click on its button closes the step and forwards the click to the matching
 * game panel. Many steps then report themselves done to the client peer, and some open another
 * guide item from the shared list. While the step is shown, a hint sprite slides back and forth
 * along x.
 */
using UnityEngine;
using System;

public class GuidItem : MonoBehaviour {
	const float MAX_MOVE = 50.0f;
	const float MAX_DISTANCE = 20.0f;

	public Transform spritTransform;
	public UIEventListener guidButtonListener;
	public GameObject guidPanel;

	public enGuid guid;
	private DateTime nowTime;
	private bool isLeftToRight = true;

	// Use this for initialization
	void Start () 
	{
		guidButtonListener.onClick = OnButtonClick;
	}

	void OnEnable()
	{
		nowTime = DateTime.Now;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Uses wall-clock seconds since the last frame, so the sprite still moves while
		// Time.timeScale is 0; gaps over one second count as zero.
		float distance = (float)(DateTime.Now - nowTime).TotalSeconds;
		if(distance > 1)
		{
			distance = 0;
		}

		if(isLeftToRight)
		{
			if(spritTransform.localPosition.x < MAX_DISTANCE)
			{
				// At 50 units per second the sprite runs from 0 up to 20, then turns back.
				spritTransform.localPosition = new Vector3(spritTransform.localPosition.x + MAX_MOVE * distance,0,0);
			}
			else
			{
				isLeftToRight = false;
			}
		}
		else
		{
			if(spritTransform.localPosition.x > 0)
			{
				spritTransform.localPosition = new Vector3(spritTransform.localPosition.x - MAX_MOVE * distance,0,0);
			}
			else
			{
				isLeftToRight = true;
			}
		}

		nowTime = DateTime.Now;
	}

	void OnButtonClick(UnityEngine.Object game)
	{
		guidPanel.SetActive(false);
		gameObject.SetActive(false);
		MotoClientPeer.Instance.tongGaoControl.forGuid.SetActive(true);
		switch(guid)
		{
		case enGuid.StartGame:
			PlayerControl.instance.gameStartPanel.OnStartButtonClick(game);
			break;
		case enGuid.Control_Time:
		case enGuid.Control_Speed:
		case enGuid.Control_Zhuanxiang:
		case enGuid.Control_Stop:
		case enGuid.Control_Run:
			// Every control step reports Control_Run as done. Only Control_Run resumes time and
			// shows the start message; the others open the guide item at this step's enum index.
			if(guid != enGuid.Control_Run)
			{
				MotoClientPeer.Instance.guidPanel.guidList[(int)guid].ShowGuid();
			}
			else
			{
				Time.timeScale = 1;
				PlayerControl.instance.movePromptPanel.ShowPanel("游戏开始了，狂飙吧，少年！");
			}
			MotoClientPeer.Instance.SendGuidDone(enGuid.Control_Run);
			break;
		case enGuid.Revivie:
			PlayerControl.instance.reviviePanel.OnOkButtonClick(game);
			break;
		case enGuid.Revive_Time:
			MotoClientPeer.Instance.guidPanel.guidList[(int)guid].ShowGuid();
			break;
		case enGuid.Revive_Record:
			// Resumes the time that ShowGuid paused for this step.
			Time.timeScale = 1;
			MotoClientPeer.Instance.SendGuidDone(guid);
			break;
		case enGuid.GameEnd:
			PlayerControl.instance.reviviePanel.OnCancelButtonClick(game);
			MotoClientPeer.Instance.SendGuidDone(guid);
			break;
		case enGuid.Position1:
			PlayerControl.instance.gamePositionPanel.OnShowButtonClick(game);
			break;
		case enGuid.Position2:
			PlayerControl.instance.gamePositionPanel.OnHideButtonClick(game);
			MotoClientPeer.Instance.SendGuidDone(guid);
			break;
		case enGuid.PositionReward1:
			PlayerControl.instance.rewardPanel.OnShowButtonClick(game);
			break;
		case enGuid.PositionReward2:
			PlayerControl.instance.rewardPanel.OnHideButtonClick(game);
			MotoClientPeer.Instance.SendGuidDone(guid);
			break;
		case enGuid.Oil1:
			PlayerControl.instance.playerPanel.OnOilClick(game);
			break;
		case enGuid.Oil2:
			PlayerControl.instance.oilPromptPanel.OnGetOilClick(game);
			MotoClientPeer.Instance.SendGuidDone(guid);
			MotoClientPeer.Instance.guidPanel.guidList[16].ShowGuid();
			break;
		case enGuid.Ingot1:
			PlayerControl.instance.playerPanel.OnIngotClick(game);
			MotoClientPeer.Instance.guidPanel.guidList[17].ShowGuid();
			break;
		case enGuid.Ingot2:
			PlayerControl.instance.ingotPromptPanel.OnHideClick(game);
			MotoClientPeer.Instance.SendGuidDone(guid);
			PlayerControl.instance.movePromptPanel.ShowPanel("新手指导完成，祝您游戏愉快！");
			break;
		}
	}

	public void ShowGuid()
	{
		guidPanel.gameObject.SetActive(true);
		gameObject.SetActive(true);
		GameData.guidKey = this.guid;
		switch(guid)
		{
		case enGuid.Control_Time:
		case enGuid.Control_Speed:
		case enGuid.Control_Zhuanxiang:
		case enGuid.Control_Stop:
		case enGuid.Control_Run:
		case enGuid.Revive_Time:
		case enGuid.Revive_Record:
			Time.timeScale = 0;
			break;
		case enGuid.Position1:
		case enGuid.Position2:
		case enGuid.PositionReward1:
		case enGuid.PositionReward2:
			// Position and reward steps hide forGuid instead of pausing; OnButtonClick shows it
			// again.
			MotoClientPeer.Instance.tongGaoControl.forGuid.SetActive(false);
			break;
		}
	}
}
