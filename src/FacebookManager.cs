/*
 * Wraps the Facebook SDK behind static calls for login, feed sharing, posting a score and fetching
 * app scores, and reports each outcome through static events. Every public entry point goes
 * through a component instance that is created on demand. If the user is not logged in, the
 * requested action is stored in facebookManagerEvent, FB.Init and then FB.Login run, and
 * OnLoggedIn resumes that action. Share content is read from the static string fields when the
 * feed dialog opens, so callers set those fields before calling Share. A login failure raises only
 * didFailToLogin, whichever action asked for the login.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;

public class FacebookManager : MonoBehaviour
{

    /// <summary>
    /// Comma-separated scope passed to FB.Login. It stays empty unless setGamePermission or a
    /// caller sets it.
    /// </summary>
    public static string permission = string.Empty;

    /// <summary>
    /// Action to resume after a login started by StartLogin. It is read only in OnLoggedIn and is
    /// overwritten by each StartLogin call.
    /// </summary>
    private FacebookManagerEvent facebookManagerEvent;

    /// <summary>
    /// Feed dialog content, passed to FB.Feed in this order by OnShare. Every field defaults to an
    /// empty string.
    /// </summary>
    public static string toId = string.Empty;
    public static string link = string.Empty;
    public static string linkName = string.Empty;
    public static string linkCaption = string.Empty;
    public static string linkDescription = string.Empty;
    public static string picture = string.Empty;
    public static string mediaSource = string.Empty;
    public static string actionName = string.Empty;
    public static string actionLink = string.Empty;
    public static string reference = string.Empty;

    public static event Action didLogin = null;
    public static event Action didFailToLogin = null;
    public static event Action didShare = null;
    public static event Action didFailToShare = null;
    public static event Action didUpdateScore = null;
    public static event Action didFailToUpdateScore = null;
    public static event Action<ArrayList> didGetFriendScores = null;
    public static event Action didFailToGetFriendScores = null;

    public static void setGamePermission ()
    {
        permission = "user_friends,publish_actions";
    }

    private static FacebookManager _instance = null;

    /// <summary>
    /// Creates a new GameObject carrying this component on first use, so no scene setup is needed.
    /// Later calls return the same component while it exists.
    /// </summary>
    public static FacebookManager instance {
        get {
            if (_instance == null) {
                GameObject _object = new GameObject ();
                _instance = _object.AddComponent<FacebookManager> ();
            }
            return _instance;
        }
    }

    public static bool IsLoggedIn {
        get {
            return FB.IsLoggedIn;
        }
    }

    public static void Login ()
    {
        instance.StartLogin (FacebookManagerEvent.Login);
    }

    /// <summary>
    /// Runs FB.Init on every call, whether or not the SDK was initialised before. SetInit continues
    /// the flow once initialisation finishes.
    /// </summary>
    public void StartLogin (FacebookManagerEvent _facebookManagerEvent)
    {
        facebookManagerEvent = _facebookManagerEvent;
        FB.Init (SetInit,OnHideUnity);
    }

    /// <summary>
    /// If a session already exists, the stored action resumes at once. Otherwise FB.Login asks for
    /// the scopes in permission, and LoginCallback continues.
    /// </summary>
    void SetInit ()
    {
        Debug.Log ("IsLoggedIn : " + FB.IsLoggedIn);
        if (FB.IsLoggedIn)
            OnLoggedIn ();
        else
            FB.Login (permission, LoginCallback);
    }

    /// <summary>
    /// Pauses game time (timeScale 0) while the SDK hides the game and restores normal speed (1)
    /// when the game is shown again.
    /// </summary>
    void OnHideUnity (bool isGameShown)
    {
        if (!isGameShown)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }
        
    void LoginCallback (FBResult result)
    {
        if (FB.IsLoggedIn)
            OnLoggedIn ();
        else
        if (didFailToLogin != null) 
            didFailToLogin ();
    }

    /// <summary>
    /// Dispatches on the action recorded by StartLogin. A plain login only raises didLogin, while
    /// Share, UpdateScore and FriendScores go on to send their requests.
    /// </summary>
    void OnLoggedIn ()
    {
        if (facebookManagerEvent == FacebookManagerEvent.Login) {
            if (didLogin != null)
                didLogin ();
        } else if (facebookManagerEvent == FacebookManagerEvent.Share) {
            OnShare ();
        } else if (facebookManagerEvent == FacebookManagerEvent.UpdateScore) {
            OnUpdateScore ();
        } else if (facebookManagerEvent == FacebookManagerEvent.FriendScores) {
            OnFriendScores ();
        }
    }


    public static void Share ()
    {
        instance.StartShare ();
    }


    void StartShare ()
    {
        if (FB.IsLoggedIn)
            OnShare ();
        else
            StartLogin (FacebookManagerEvent.Share);
    }

    /// <summary>
    /// Each argument is the current value of the matching static field, given in FB.Feed's
    /// parameter order. The result arrives in FacebookFeedCallBack.
    /// </summary>
    void OnShare ()
    {
        FacebookDelegate onFacebookFeedCallback = FacebookFeedCallBack;
        FB.Feed (
            toId = toId,
            link = link,
            linkName = linkName,
            linkCaption = linkCaption,
            linkDescription = linkDescription,
            picture = picture,
            mediaSource = mediaSource,
            actionName = actionName,
            actionLink = actionLink,
            reference = reference,
            callback: onFacebookFeedCallback
        );
    }

    /// <summary>
    /// A null Error is reported as didShare and anything else as didFailToShare. Subscribers
    /// receive no details of the result.
    /// </summary>
    void FacebookFeedCallBack (FBResult result)
    {
        if (result.Error == null) {
            if (didShare != null)
                didShare ();
        } else {
            if (didFailToShare != null)
                didFailToShare ();
        }
    }

    public static void UpdateScore (int _score)
    {
        instance.StartUpdateScore (_score);
    }

    /// <summary>
    /// Holds the score between StartUpdateScore and OnUpdateScore, since a login may run in
    /// between. A later call made before the post goes out replaces it.
    /// </summary>
    private int score;

    void StartUpdateScore (int _score)
    {
        score = _score;
        if (FB.IsLoggedIn)
            OnUpdateScore ();
        else
            StartLogin (FacebookManagerEvent.UpdateScore);
    }

    void OnUpdateScore ()
    {
        Debug.Log ("Score: " + score);
        // The score is sent as a string form field. For example, 1500 becomes score="1500" in a
        // POST to /me/scores.
        Dictionary<string,string> _params = new Dictionary<string, string> ();
        _params.Add ("score", "" + score);
        FB.API ("/me/scores", HttpMethod.POST, FacebookUpdateScoreCallBack, _params);
    }

    void FacebookUpdateScoreCallBack (FBResult result)
    {
        if (result.Error == null) {
            Debug.Log (result.Text);
            if (didUpdateScore != null)
                didUpdateScore ();
        } else {
            Debug.Log (result.Error);
            if (didFailToUpdateScore != null)
                didFailToUpdateScore ();
        }
    }

    public static void GetFriendScores ()
    {
        instance.StartFriendScores ();
    }

    void StartFriendScores ()
    {
        if (FB.IsLoggedIn)
            OnFriendScores ();
        else
            StartLogin (FacebookManagerEvent.FriendScores);
    }

    void OnFriendScores ()
    {
        // Requests the scores list under the configured app ID rather than under the user's own
        // node.
        FB.API ("/" + FBSettings.AppId + "/scores", HttpMethod.GET, FacebookFriendScoresCallBack);
    }

    void FacebookFriendScoresCallBack (FBResult result)
    {
        if (result.Error == null) {
            Debug.Log ("Text : " + result.Text);
            // Expects a JSON object whose data key holds the score entries. Those entries go to
            // FacebookFriend.CreateModel, and the list it returns is passed to didGetFriendScores.
            Dictionary<string, object> dict = Json.Deserialize (result.Text) as Dictionary<string, object>;
            List<object> _items = dict ["data"] as List<object>;
            ArrayList _models = FacebookFriend.CreateModel (_items);
            if (didGetFriendScores != null)
                didGetFriendScores (_models);
        } else {
            Debug.Log ("Error : " + result.Error);
            if (didFailToGetFriendScores != null)
                didFailToGetFriendScores ();
        }
    }
}
