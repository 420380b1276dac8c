/*
 * Shows a short text message that floats upward and then disappears.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Xml.Serialization;

public class MovePromptPanel : MonoBehaviour {

    public Transform promptObject;
    public UILabel promptLabel;

    private float speed = 50;

    void Start()
    {
        
    }

    void Update()
    {
        // While the prompt is active it rises at speed (50) units per second from the origin set
        // in ShowPanel. For example, reaching y 200 takes about 4 seconds, after which the whole
        // panel is deactivated.
        if (promptObject.gameObject.activeSelf)
        {
            if (promptObject.transform.localPosition.y < 200)
            {
                promptObject.transform.localPosition = new Vector3(promptObject.transform.localPosition.x, promptObject.transform.localPosition.y + Time.deltaTime * speed, promptObject.transform.localPosition.z); 
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public void ShowPanel(string promptString)
    {
        promptLabel.text = promptString;
        promptObject.localPosition = Vector3.zero;
        this.gameObject.SetActive(true);
    }
}
