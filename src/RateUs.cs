/*
 * Shows a rate-this-app dialog until the user rates, then raises didRate or didCancel. The
 * instance is created on demand as a component on a new GameObject and copies the configured app
 * ID into the iOS settings. The IS_RATE_US preference key is written only when the user rates, so
 * Remind and Decline leave the dialog able to appear again.
 */
using System;
using UnityEngine;

public class RateUs : MonoBehaviour {



    /// <summary>
    /// These are public fields rather than events and start with empty handlers. The null checks
    /// below still cover a caller assigning null.
    /// </summary>
    public static System.Action didRate = delegate {
    };
    public static System.Action didCancel = delegate {
    };

    private static RateUs _instance = null;

    public static RateUs instance {
        get {
            if (_instance == null) {
                GameObject _object = new GameObject ();
                _instance = _object.AddComponent<RateUs> ();
                IOSNativeSettings.Instance.AppleId = FenroRoSettings.instance.AppID;
            }
            return _instance;
        }
    }

    public static void Show ()
    {
        if (!PlayerPrefs.HasKey ("IS_RATE_US")) {
            instance.StartShow ();
        }
    }

    void StartShow ()
    {
        // Subscribes the Android overload of onRatePopUpClose to the dialog's completion.
        AndroidRateUsPopUp dialog = AndroidRateUsPopUp.Create ("Rate Us", FenroRoSettings.instance.RateUsText, FenroRoSettings.instance.RateUsUrl);
        dialog.OnComplete += onRatePopUpClose;
    }

    void onRatePopUpClose (AndroidDialogResult result)
    {
        switch (result) {
            case AndroidDialogResult.RATED:
                Rated ();
                break;
            case AndroidDialogResult.REMIND:
                NotRate ();
                break;
            case AndroidDialogResult.DECLINED:
                NotRate ();
                break;
        }
    }

    /// <summary>
    /// Maps the iOS dialog result the same way as the Android one: only RATED records the rating.
    /// </summary>
    void onRatePopUpClose (IOSDialogResult result)
    {
        switch (result) {
            case IOSDialogResult.RATED:
                Rated ();
                break;
            case IOSDialogResult.REMIND:
                NotRate ();
                break;
            case IOSDialogResult.DECLINED:
                NotRate ();
                break;
        }
    }

    void Rated ()
    {
        Debug.Log ("Rate button pressed");
        // Builds a market URI from the configured bundle ID and opens the rating page before
        // saving the flag.
        string url = "market://details?id=" + FenroRoSettings.instance.BundleID;
        AndroidNativeUtility.OpenAppRatingPage (url);
        PlayerPrefs.SetInt ("IS_RATE_US", 1);
        if (didRate != null)
            didRate ();
    }

    void NotRate ()
    {
        if (didCancel != null)
            didCancel ();
    }
}
