/*
 * Slides a reward background open and closed by scaling it on the y axis. The show button starts
 * the opening and hides the other panels, and the hide buttons start the closing. Update moves the
 * scale each frame until it reaches 1 or 0. Timing uses DateTime.Now rather than Time.deltaTime,
 * so the animation keeps running when Time.timeScale is 0.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class RewardPanel : MonoBehaviour {

    public UIEventListener showButton;
    public UILabel proptText;

    public UIEventListener hideButton;
    public UIEventListener hideTitle;

    public Transform backGround;

    private bool isShowing;
    private DateTime lastTime;
    private float speed = 5;

	void Start () {

        // The background starts at zero height. Update does nothing until a button is clicked,
        // because isShowing is false and y is already 0.
        backGround.localScale = new Vector3(1,0,1);
        backGround.gameObject.SetActive(true);

        hideTitle.onClick = OnHideButtonClick;
        hideButton.onClick = OnHideButtonClick;
        showButton.onClick = OnShowButtonClick;

        if (GameData.rewardIngots != null)
        {
            for (int i = 0; i < GameData.rewardIngots.Length; i++)
            {
                // The markers '&1', '&2' and so on in the prompt text are replaced by the
                // rewardIngots values in order.
                proptText.text = proptText.text.Replace("&" + (i + 1), GameData.rewardIngots[i].ToString());
            }
        }
	}

    void Update()
    {
        if (isShowing)
        {
            if (backGround.localScale.y < 1)
            {
                // With speed 5, a frame 0.1 s after the previous one adds 0.5, so opening takes
                // about 0.2 s. Any overshoot past 1 is clamped just below.
                backGround.localScale = new Vector3(1, backGround.localScale.y + speed * (float)(DateTime.Now - lastTime).TotalSeconds, 1);
                lastTime = DateTime.Now;
                if (backGround.localScale.y >= 1)
                {
                    backGround.localScale = Vector3.one;

                    if (GameData.GuidCheck(enGuid.PositionReward2))
                    {
                        MotoClientPeer.instance.guidPanel.guidList[13].ShowGuid();
                    }
                }
            }
        }
        else
        {
            if (backGround.localScale.y > 0)
            {
                backGround.localScale = new Vector3(1, backGround.localScale.y - speed * (float)(DateTime.Now - lastTime).TotalSeconds, 1);
                lastTime = DateTime.Now;
                if (backGround.localScale.y <= 0)
                {
                    // Once fully closed, the show button comes back, the other panels are restored
                    // and game time resumes at normal speed.
                    backGround.localScale = new Vector3(1, 0, 1);
                    showButton.gameObject.SetActive(true);

                    MotoClientPeer.instance.ShowMultPanels(this.gameObject);
                    Time.timeScale = 1;
                }
            }
        }
    }

    public void OnShowButtonClick(UnityEngine.Object btn)
    {
        isShowing = true;
        lastTime = DateTime.Now;
        MotoClientPeer.instance.HideMultPanels(this.gameObject);
    }

    public void OnHideButtonClick(UnityEngine.Object btn)
    {
        lastTime = DateTime.Now;
        isShowing = false;
    }

    
}
