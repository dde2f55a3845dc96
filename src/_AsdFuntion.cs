/*
 * Sets up ads, local and push notifications, and rating callbacks once per application run, and
 * shows the banner whenever an instance starts. The static InitApplication flag survives scene
 * loads, so later instances only refresh the static ads reference and the banner. While enabled,
 * each instance listens for ad completion, failure and close events; every handler unmutes the
 * music muted for the ad, then runs the matching inspector delegate. _Fb and _Tw both share the
 * saved TOPPOINT score.
 */
using UnityEngine;

public class _AsdFuntion : MonoBehaviour
{
    public bool onDesktop;

    //admob
    public AdmobPosition AdmobPostion;
    public int localNotifDay = 1;
    public AdOrientation AdOrientation_;

    public bool isLocalNotification = true;

    public bool isRemoteNotification = true;

    public bool isShowAdmob = true;

    public EventDelegate AdsComplete;
    public EventDelegate AdsFailToLoad;
    public EventDelegate AdsClose;

    public static bool InitApplication;
    public static _AsdFuntion ads = null;
    void Start()
    {
        ads = this;
        if (InitApplication == false)
        {
            InitApplication = true;

            Advertising.Instance();

            if (isLocalNotification == true)
            {
                setNotiLocal();
            }

            if (isRemoteNotification == true)
            {
                NotificationManager.SetupPushNotification();
            }
            // Hooked only once, so these callbacks stay bound to the first instance.
            RateUs.didRate += didRate;
            RateUs.didCancel += didCancel;
        }
        ads.ShowAdmod(true);
    }
    void setNotiLocal()
    {
        NotificationManager.CancelAllLocalNotifications();
        // Cancelling first keeps reruns from piling up. Thirty notifications follow, with delays
        // of 86400 × localNotifDay × (i+1): for localNotifDay 1 that is 86400, 172800, and so on
        // up to 2592000.
        for (int i = 0; i < 30; i++)
        {
            NotificationManager.ScheduleLocalNotification(FenroRoSettings.instance.LocalNotificationTitle, FenroRoSettings.instance.LocalNotificationMessage, 86400 * localNotifDay * (i + 1));

        }
    }

    public void ShowAdmod(bool _isshow)
    {
        if (_isshow == true)
        {
            // A missing removeads key reads as 0, so the banner shows until that key is set to
            // another value.
            if (PlayerPrefs.GetInt("removeads") == 0 && isShowAdmob == true)
            {
                Advertising.ShowAdmob(AdOrientation_, AdmobPostion);
            }
        }
        else
        {
            Advertising.HideAdmob();
        }
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops a disabled or destroyed instance
        // from receiving ad events.
        Advertising.didComplete += didComplete;
        Advertising.didFailToLoad += didFailToLoad;
        Advertising.didClose += didClose;

    }

    void OnDisable()
    {
        Advertising.didComplete -= didComplete;
        Advertising.didFailToLoad -= didFailToLoad;
        Advertising.didClose -= didClose;
    }

    public static void _Fb()
    {
        FacebookManager.linkCaption = "My Score: " + PlayerPrefs.GetInt("TOPPOINT").ToString();
        FacebookManager.linkName = FenroRoSettings.instance.Name;
        FacebookManager.link = FenroRoSettings.instance.StoreUrl;
        FacebookManager.Share();
    }
    public static void _Tw()
    {
        TwitterManager.Tweet("My Score: " + PlayerPrefs.GetInt("TOPPOINT").ToString());
    }

    /// <summary>
    /// Runs the completion delegate without an ad and, unlike didComplete, does not unmute music.
    /// Its callers, the desktop path and the ads-removed path, never muted it.
    /// </summary>
    public void DiractdidComplete()
    {
        Debug.Log("DiractdidComplete");
        AdsComplete.Execute();
    }

    void didRate()
    {
        PlayerPrefs.SetInt("review", 1);
    }

    void didCancel()
    {
    }

    void didComplete(AdvertisingType type)
    {
        Sound_.sound.UnmuteBGsound();
        Debug.Log("didComplete");
        AdsComplete.Execute();
    }
    void didFailToLoad(AdvertisingType type)
    {
        Sound_.sound.UnmuteBGsound();
        Debug.Log("didFailToLoad");
        AdsFailToLoad.Execute();
    }
    void didClose(AdvertisingType type)
    {
        Sound_.sound.UnmuteBGsound();
        Debug.Log("didClose");
        AdsClose.Execute();
    }
}
