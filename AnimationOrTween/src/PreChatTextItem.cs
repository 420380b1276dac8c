using UnityEngine;

/// <summary>
/// Holds no behaviour; attached to a chat text item object.
/// </summary>
public class PreChatTextItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
