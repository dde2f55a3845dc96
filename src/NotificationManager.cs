/*
 * Schedules local notifications through the Android notification plugin and registers the device
 * for cloud push messages. Received push messages are forwarded through
 * PushNotificationMessageLoaded. Local scheduling is static and needs no instance. Push setup
 * creates a hidden component and attaches the service handlers before registering with the
 * configured sender ID. A successful registration sends the device ID to the server through
 * RequestTokenAPIRequest.
 */
using UnityEngine;
using System;
using UnionAssets.FLE;

public class NotificationManager : MonoBehaviour
{
    private static NotificationManager _instance = null;

    public static NotificationManager instance {
        get {
            if (_instance == null) {
                GameObject _object = new GameObject ();
                _instance = _object.AddComponent<NotificationManager> ();
                _instance.init ();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Starts with an empty handler, so raising it with no subscribers does nothing.
    /// </summary>
    public static event Action<string> PushNotificationMessageLoaded = delegate(string obj) {
    };

    void init ()
    {
    }



    #region Local Notification
    /// <summary>
    /// Replaces any pending notifications with 30 new ones spaced three days apart. The delay is
    /// 3*3600*24*(i+1), so i=0 gives 259200 s (3 days) and i=29 gives 7776000 s (90 days).
    /// </summary>
    public static void AutoScheduleLocalNotification ()
    {
        CancelAllLocalNotifications ();
        for (int i = 0; i < 30; i++) {
            ScheduleLocalNotification (FenroRoSettings.instance.LocalNotificationTitle,
                FenroRoSettings.instance.LocalNotificationMessage,
                (3) * 3600 * 24 * (i + 1));
        }
    }

    public static void ScheduleLocalNotification (string title, string message, int seconds)
    {
        AndroidNotificationManager.instance.ScheduleLocalNotification (title, message, seconds);
    }

    public static void CancelAllLocalNotifications ()
    {
        AndroidNotificationManager.instance.CancelAllLocalNotifications ();
    }
    #endregion

    #region Push Notification
    public static void SetupPushNotification ()
    {
        instance.InitPushNotification ();
    }

    /// <summary>
    /// The handlers are attached before RgisterDevice so they are in place when the registration
    /// result arrives.
    /// </summary>
    void InitPushNotification ()
    {
        GoogleCloudMessageService.ActionCouldMessageLoaded += ActionCouldMessageLoaded;
        GoogleCloudMessageService.ActionCMDRegistrationResult += ActionCMDRegistrationResult;
        GoogleCloudMessageService.instance.RgisterDevice (FenroRoSettings.instance.SenderId);
    }

    void ActionCouldMessageLoaded (string message)
    {
        if (PushNotificationMessageLoaded != null) {
            PushNotificationMessageLoaded (message);
        }
    }

    void ActionCMDRegistrationResult (GP_GCM_RegistrationResult result)
    {
        if (result.isSuccess) {
            new RequestTokenAPIRequest () {
                token = result.RegistrationDeviceId
            }.Request (RequestTokenAPIResponse);
        }
    }

    /// <summary>
    /// Sends the iOS device token through the same request as the cloud-message path. It then
    /// removes itself from device_token_received so the token is sent once.
    /// </summary>
    void OnTokenReceived (UnionAssets.FLE.CEvent e)
    {
        IOSNotificationDeviceToken _token = e.data as IOSNotificationDeviceToken;
        Debug.Log ("OnTokenReceived");
        Debug.Log (_token.tokenString);
      
        new RequestTokenAPIRequest () {
            token = _token.tokenString
        }.Request (RequestTokenAPIResponse);
    

        ISN_Singleton<IOSNotificationController>.instance.removeEventListener ("device_token_received", OnTokenReceived);
    }

    void RequestTokenAPIResponse (APIResponse response)
    {
    }
    #endregion
}
