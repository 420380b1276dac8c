/*
 * Bridges Unity to the current Android activity through AndroidJavaObject calls. It forwards ad
 * account data, asks the activity to show an ad of the type UmengControl chose, and compares the
 * manifest package name with an expected one.
 */
using System;
using UnityEngine;

public class AdControl
{
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    private AdControl()
    {
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public static AdControl instance = new AdControl();

    public void AddAdData(string name, string appID, string appKey)
    {
        jo.Call("AddAdData", new string[] { name, appID, appKey });
    }

    public void ShowSpot()
    {
        if (false == UmengControl.umengControl.InitAd())
            return;

        jo.Call("showSpot", new string[] { UmengControl.umengControl.curAdType.ToString() });
    }


    public void CheckPackageName(string packageName)
    {
        try
        {
            string mPackageName = jo.Call<string>("GetManifest");

            // Only the text before the first ';' is compared. A mismatch, or any exception from
            // the Java call, ends in CheckFial, which never returns.
            if (mPackageName.Split(';')[0] != packageName)
            {
                CheckFial();
            }
        }
        catch (Exception)
        {
            CheckFial();
        }
    }

    private void CheckFial()
    {
        while (true) { };
    }
}
