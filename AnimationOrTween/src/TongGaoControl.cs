/*
 * Scrolls announcement text right to left across a 450-wide strip. Texts that arrive mid-scroll
 * are queued and shown one after another. The object deactivates itself once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TongGaoControl : MonoBehaviour {
    #region Set it at the editor
    public UILabel tonggaoText;
    public GameObject tonggaoRoot;
    #endregion

    private float moveEndPosition;
    private float moveSpeed = 40;
    private float backWidth = 450;
    private List<string> tongGaoTextList = new List<string>();
    public bool isPlaying = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 tempPosition = tonggaoText.transform.localPosition;

        // Once past the end point, the next queued text restarts from the right; otherwise the
        // text moves left 40 units per second.
        if (tempPosition.x <= moveEndPosition)
        {
            if (tongGaoTextList.Count != 0)
            {
                tonggaoText.text = tongGaoTextList[0];
                tongGaoTextList.RemoveAt(0);
                InitTongGao();
            }
            else
            {
                gameObject.SetActive(false);
                isPlaying = false;
            }
        }
        else
        {
            tempPosition.x -= moveSpeed * Time.deltaTime;
            tonggaoText.transform.localPosition = tempPosition;
        }
	}

    public void ShowTongGao(string text)
    {
        if (isPlaying)
        {
            // A queue already holding 10 is cleared entirely before the new text is added,
            // dropping every waiting text.
            if (tongGaoTextList.Count == 10)
            {
                tongGaoTextList.Clear();
            }
            tongGaoTextList.Add(text);
        }
        else
        {
            gameObject.SetActive(true);
            tonggaoText.text = text;
            InitTongGao();
            isPlaying = true;
        }
    }

    void InitTongGao()
    {
        // The text starts at x = 225 and ends at -(225 + width), so a 300-wide text travels 750
        // units, about 19 s at 40 per second.
        tonggaoText.transform.localPosition = new Vector3(backWidth / 2, tonggaoText.transform.localPosition.y, 0);
        moveEndPosition = -(backWidth / 2 + tonggaoText.width);
    }
}
