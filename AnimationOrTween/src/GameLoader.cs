/*
 * Loads GameScene asynchronously and shows its progress each frame as a whole percentage in the
 * label.
 */
using UnityEngine;
using System.Collections;

public class GameLoader : MonoBehaviour {
	public UILabel loadProgress;
	
	AsyncOperation async;
	
	void Start () 
	{
		StartCoroutine(LoadGameScene());
	}
	
	void Update () 
	{
		loadProgress.text = (int)(async.progress*100) + "%";
	}
	
	IEnumerator LoadGameScene()
	{
		async = Application.LoadLevelAsync("GameScene");
		yield return async;	
	}
}
