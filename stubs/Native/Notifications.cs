// Stand-in for the native notification plug-ins: local notifications kept and printed, cloud
// messaging that registers the device with a new id on a later frame, the iOS token types.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public List<AndroidLocalNotification> notifications = new List<AndroidLocalNotification> ();

	public void ScheduleLocalNotification (string title, string message, int seconds)
	{
		// Only recorded and printed; nothing is ever shown.
		notifications.Add (new AndroidLocalNotification { title = title, message = message, seconds = seconds });
		Debug.Log ("Notification in " + seconds + " s: " + title + " - " + message);
	}

	public void CancelAllLocalNotifications ()
	{
		notifications.Clear ();
		Debug.Log ("Notifications cancelled");
	}
}

public class AndroidLocalNotification
{
	public string title;
	public string message;
	public int seconds;
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	public static Action<GP_GCM_RegistrationResult> ActionCMDRegistrationResult = delegate { };
	public static Action<string> ActionCouldMessageLoaded = delegate { };

	public void RgisterDevice (string senderId)
	{
		// Registration always succeeds a frame later with a made-up id here, without reaching the
		// messaging service as the real plug-in does.
		string id = Guid.NewGuid ().ToString ("N");
		Debug.Log ("Cloud messaging: device " + id + " registered for sender " + senderId);
		Engine.Later (() => ActionCMDRegistrationResult (new GP_GCM_RegistrationResult { isSuccess = true, RegistrationDeviceId = id }));
	}
}

public class GP_GCM_RegistrationResult
{
	public bool isSuccess;
	public string RegistrationDeviceId;
}

public class IOSNotificationController : ISN_Singleton<IOSNotificationController>
{
	public Dictionary<string, Action<UnionAssets.FLE.CEvent>> listeners = new Dictionary<string, Action<UnionAssets.FLE.CEvent>> ();

	public void removeEventListener (string name, Action<UnionAssets.FLE.CEvent> handler)
	{
		if (listeners.ContainsKey (name)) {
			listeners [name] -= handler;
		}
	}
}

public class IOSNotificationDeviceToken
{
	public string tokenString;
}

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public object data;
	}
}
