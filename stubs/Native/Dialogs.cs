// Stand-in for the native dialog plug-ins: a rate dialog the user answers by clicking RATED, REMIND
// or DECLINED, message pop-ups (printed), opening the rating page, and the iOS settings.
using System;
using UnityEngine;

public enum AndroidDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

public enum IOSDialogResult
{
	RATED,
	REMIND,
	DECLINED
}

public class AndroidRateUsPopUp : MonoBehaviour
{
	public Action<AndroidDialogResult> OnComplete = delegate { };

	public static AndroidRateUsPopUp Create (string title, string text, string url)
	{
		Debug.Log ("Dialog: " + title + " - " + text + " (" + url + ") [RATED] [REMIND] [DECLINED]");
		AndroidRateUsPopUp dialog = new GameObject ("AndroidRateUsPopUp").AddComponent<AndroidRateUsPopUp> ();
		// Instead of a native dialog, each answer becomes a child object whose OnClick message
		// reports it and destroys the pop-up.
		foreach (AndroidDialogResult result in Enum.GetValues (typeof(AndroidDialogResult))) {
			GameObject button = new GameObject (result.ToString ());
			button.transform.parent = dialog.transform;
			AndroidRateUsButton b = button.AddComponent<AndroidRateUsButton> ();
			b.dialog = dialog;
			b.result = result;
		}
		return dialog;
	}
}

public class AndroidRateUsButton : MonoBehaviour
{
	public AndroidRateUsPopUp dialog;
	public AndroidDialogResult result;

	void OnClick ()
	{
		dialog.OnComplete (result);
		Destroy (dialog.gameObject);
	}
}

public static class AndroidMessage
{
	public static void Create (string title, string message)
	{
		Debug.Log ("Message: " + title + " - " + message);
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage (string title, string message)
	{
		Debug.Log ("Message: " + title + " - " + message);
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage (string url)
	{
		Application.OpenURL (url);
	}
}

public class IOSNativeSettings
{
	public static readonly IOSNativeSettings Instance = new IOSNativeSettings ();
	public string AppleId;
}
