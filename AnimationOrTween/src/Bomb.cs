/*
 * Shows a floating name label for a bomb and turns touching it into a pickup. Start creates the
 * label under the shared panel and starts a one-second delay. Each frame the label is placed or
 * hidden. After the delay, the first trigger contact calls the player's SetBomb and destroys both
 * label and bomb.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour {
	public Transform nameTransform;
	public AudioSource audioSource;

	private GameObject bombNameObject;
	private bool isVisible = false;
	private bool isExploded = false;
	
	void Start () 
	{
		//名字生成
		bombNameObject = NGUITools.AddChild(PlayerControl.instance.bombNamePanel,PlayerControl.instance.preBombName as GameObject);
		//名字坐标更新
		SetNamePosition();
		//延迟启用触发
		StartCoroutine(DoEnableBombTrigger());
	}
	
	void Update () 
	{
		// 更新名字坐标
		SetNamePosition();
	}

	/// <summary>
	/// Sets isExploded after one second, so trigger contacts right after spawning are ignored.
	/// </summary>
	IEnumerator DoEnableBombTrigger()
	{
		yield return new WaitForSeconds(1.0f);
		isExploded = true;
	}
	
	void SetNamePosition()
	{
		if(isVisible)
		{
			//读取自身与玩家的距离
			var distance = Vector3.Distance(PlayerControl.instance.motorControl.transform.position,this.transform.position);
			// The label shows only within 100 units of the player's motor; farther away it is
			// hidden and placing is skipped.
			if(distance <= 100f)
			{
				if(!bombNameObject.activeSelf)
				{
					bombNameObject.SetActive(true);
				}
			}
			else
			{
				if(bombNameObject.activeSelf)
				{
					bombNameObject.SetActive(false);
				}
				return;
			}
			//坐标点转换
			Vector3 namePosition = PlayerControl.instance.gameCamera.WorldToScreenPoint(nameTransform.position);
			// Moves the origin to screen centre and scales to UI units, e.g. y 600 on a 1000-high
			// screen gives 100 times the ratio.
			namePosition.y = (namePosition.y-Screen.height/2) * GameData.UI_RESOLUTION_RATIO_Y;
			namePosition.x = (namePosition.x-Screen.width/2) * GameData.UI_RESOLUTION_RATIO_X;
			namePosition.z = 0f;
			bombNameObject.transform.localPosition = namePosition;
		}
		else
		{
			if(bombNameObject.activeSelf)
			{
				bombNameObject.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(!isExploded)
		{
			return;
		}
		
		PlayerControl.instance.SetBomb();
		
		Destroy(bombNameObject);
		Destroy(this.gameObject);
	}

	void OnBecameVisible()
	{
		isVisible = true;
	}

	void OnBecameInvisible()
	{
		// The label is also destroyed in OnTriggerEnter, so it may already be gone here.
		if(bombNameObject!=null)
		{
			bombNameObject.SetActive(false);
		}
		isVisible = false;
	}
}
