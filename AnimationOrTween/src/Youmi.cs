/*
 * Singleton created at type initialization. On Android its constructor fetches the current Unity
 * activity, and ShowSpot calls showSpot on it; elsewhere ShowSpot does nothing. CloseSpot just
 * returns true.
 */
using UnityEngine;

public class Youmi
{
    AndroidJavaClass mJc;
    AndroidJavaObject mJo;
    private Youmi()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
    public static Youmi youmiInsta = new Youmi();

    public void ShowSpot()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJo.Call("showSpot");
        }
    }

    public bool CloseSpot()
    {
        return true;
    }
}
