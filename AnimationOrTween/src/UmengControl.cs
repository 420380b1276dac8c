/*
 * Holds the Umeng analytics setup and the choice of ad network. The constructor checks the package
 * name through AdControl and then starts analytics, and ad account data is registered per enADType
 * with AddAdData. InitAd reads the ad type from Umeng online config keyed by channel plus app
 * name. On success it pushes the registered accounts to the Android side; AdControl.ShowSpot calls
 * it before each ad. The remaining methods forward level, purchase and custom events to Umeng.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The pair of ad account identifiers stored for one ad type.
/// </summary>
public class clADData
{
	public string appID = string.Empty;
	public string appKey = string.Empty;
	public clADData(string _appID, string _appKey)
	{
		appID = _appID;
		appKey = _appKey;
	}
}


public class UmengControl 
{
    /// <summary>
    /// AdControl.ShowSpot reads this field, so it has to be assigned before an ad is shown.
    /// </summary>
    public static UmengControl umengControl;

    string releaseChannelName;
    string appName;

    public string appAdConfigName;

    public enADType curAdType = enADType.NULL;

    public Dictionary<enADType,clADData> adData = new Dictionary<enADType,clADData>();

    public UmengControl(string packageName, string appKey, string secret, string releaseChannelName, string appName)
    {
        this.appName = appName;
        this.releaseChannelName = releaseChannelName;
        // This check runs first. On a mismatch CheckPackageName never returns, so analytics is
        // never started.
        AdControl.instance.CheckPackageName(packageName);
        Umeng.Analytics.StartWithAppKeyAndChannelId(appKey, releaseChannelName);
    }

    public void AddAdData(enADType adtype, string appId, string appKey)
    {
        // Dictionary.Add throws if the same ad type is added twice.
        adData.Add(adtype, new clADData(appId, appKey));
    }

    private bool InitOnlineConfig()
    {
        Umeng.Analytics.UpdateOnlineConfig();
        // The key is releaseChannelName followed directly by appName. A value that matches no
        // listed enADType name yields NULL.
        string adType = Umeng.Analytics.GetConfigParamForKey(releaseChannelName + appName);
        if (adType == enADType.NULL.ToString())
        {
            curAdType = enADType.NULL;
        }
        else if (adType == enADType.APPX.ToString())
        {
            curAdType = enADType.APPX;
        }
        else if (adType == enADType.SSP.ToString())
        {
            curAdType = enADType.SSP;
        }
        else if (adType == enADType.AD_360.ToString())
        {
            curAdType = enADType.AD_360;
        }
        else
        {
            curAdType = enADType.NULL;
        }

        return curAdType != enADType.NULL;
    }

    public bool InitAd()
    {
        // Once a type has been chosen, the online config is not read again.
        if (curAdType != enADType.NULL)
            return true;

        if (InitOnlineConfig())
        {
            // Fails if the remote config names a type with no data added, and clears curAdType so
            // that later calls try again.
            if (!adData.ContainsKey(curAdType))
            {
                curAdType = enADType.NULL;
                return false;
            }

            // Every registered account is sent, not just the one for the chosen type.
            foreach (var ad in adData)
            {
                AdControl.instance.AddAdData(ad.Key.ToString(), ad.Value.appID, ad.Value.appKey);
            }
            return true;
        }

        return false;
    }

    //开始关卡计数
    public void StartLevel(string levelName)
    {
        Umeng.GA.StartLevel(levelName);
    }

    //完成关卡计数
    public void FinishLevel(string levelName) 
    {
        Umeng.GA.FinishLevel(levelName);
    }

    //关卡失败计数
    public void FailLevel(string levelName) 
    {
        Umeng.GA.FailLevel(levelName);
    }

    //使用金钱型道具购买
    public void Use(string key)
    {
        Umeng.GA.Use(key, 1, 0.0);
    }

    //记录玩家购买道具行为
    //propName: 道具名
    //amount: 数量
    //unitPrice: 价格
    public void BuyProp(string propName, int amount, double unitPrice) 
    {
        Umeng.GA.Buy(propName, amount, unitPrice);
    }

    public void TradeCar()
    {
        Umeng.Analytics.Event("TradeCar");
    }

    public void StartLevelWithCarID(string levelName, string carLv, string carID)
    {
        // The event label joins the three values with ';'. For example, level L1, car level 3 and
        // car 7 give 'L1;3;7'.
        Umeng.Analytics.Event("StartLevelWithCarID", levelName + ";" + carLv + ";" + carID);
    }

    public void FinishLevelWithCarID(string levelName, string carLv, string carID)
    {
        Umeng.Analytics.Event("FinishLevelWithCarID", levelName + ";" + carLv + ";" + carID);
    }

    public void FailLevelWithCarID(string levelName, string carLv, string carID)
    {
        Umeng.Analytics.Event("FailLevelWithCarID", levelName + ";" + carLv + ";" + carID);
    }

    public void ShiJia(string day)
    {
        Umeng.Analytics.Event("ShiJia", day);
    }
}
