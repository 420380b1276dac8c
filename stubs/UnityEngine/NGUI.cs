// Stand-in for NGUI, the UI kit the game's panels are built with: widgets keep the text and values
// the scripts give them, and the host presses and clicks their event listeners.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;

    // Pixel width of the printed text, at 20 pixels a character.
    public int width => text.Length * 20;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 50;
    readonly List<string> paragraphs = new List<string>();

    public void Add(string text)
    {
        paragraphs.Add(text);
        if (paragraphs.Count > paragraphHistory)
        {
            paragraphs.RemoveAt(0);
        }
        textLabel.text = string.Join("\n", paragraphs);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
}
