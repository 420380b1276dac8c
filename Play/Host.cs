// The Unity player's part: it loads the game's scenes, runs frames and carries out the typed
// commands between frames.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public class Host
{
    // In real time frames follow the clock; otherwise each frame is 1/30 s of game time after a
    // pause of 2 ms, so that a test's waits go fast while the network still answers.
    public bool realTime = true;
    public bool quit;
    readonly Stopwatch clock = Stopwatch.StartNew();
    double lastFrame;

    public Host(string serverAddress)
    {
        PlayerHost.Reset();
        SceneBuilder.Client(serverAddress);
    }

    // Runs one frame and says how long it stood for.
    public float Frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        float seconds = realTime ? (float)(now - lastFrame) : 1 / 30f;
        PlayerHost.Frame(seconds);
        lastFrame = now;
        Thread.Sleep(realTime ? 16 : 2);
        return seconds;
    }

    public void Wait(float seconds)
    {
        for (float waited = 0; waited < seconds && !PlayerHost.quitRequested; waited += Frame())
        {
        }
    }

    public string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3);
        string name = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "screen":
                return Screen();
            case "click":
                UIEventListener clicked = Find<UIEventListener>(name);
                clicked.onClick?.Invoke(clicked.gameObject);
                return string.Empty;
            case "press":
            case "release":
                UIEventListener pressed = Find<UIEventListener>(name);
                pressed.onPress?.Invoke(pressed.gameObject, words[0] == "press");
                return string.Empty;
            case "type":
                Find<UILabel>(name).text = words.Length > 2 ? words[2] : string.Empty;
                return string.Empty;
            case "key":
                PlayerHost.PressKey(Enum.Parse<KeyCode>(name));
                return string.Empty;
            case "wait":
                Wait(float.Parse(name, System.Globalization.CultureInfo.InvariantCulture));
                return string.Empty;
            case "quit":
                quit = true;
                return string.Empty;
            default:
                return "commands: screen | click NAME | press NAME | release NAME | type NAME TEXT | key Escape | key C | wait SECONDS | quit\n";
        }
    }

    // The labels and buttons a player would see: active, and not folded to a zero scale.
    static bool Shown(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0 || t.localScale.y == 0)
            {
                return false;
            }
        }
        return go.activeInHierarchy;
    }

    static T Find<T>(string name) where T : Component
    {
        GameObject go = PlayerHost.Objects.FirstOrDefault(g => g.name == name && g.GetComponent<T>() != null && Shown(g));
        return go != null ? go.GetComponent<T>() : throw new ArgumentException("no " + typeof(T).Name + " " + name + " on screen");
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject go in PlayerHost.Objects.Where(Shown))
        {
            UILabel label = go.GetComponent<UILabel>();
            if (label != null && label.text != string.Empty)
            {
                screen.AppendLine(go.name + ": " + label.text.Replace("\n", "\n    "));
            }
            if (go.GetComponent<UIEventListener>() != null)
            {
                screen.AppendLine("[" + go.name + "]");
            }
        }
        return screen.ToString();
    }
}
