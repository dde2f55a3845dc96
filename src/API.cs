/*
 * Lazily creates one hidden GameObject that persists across scene loads and carries an API
 * component, used as the host for request coroutines.
 */
using UnityEngine;
using Facebook.MiniJSON;

public class API : MonoBehaviour {
    private static API _api;

    public static API api {
        get {
            if (_api == null) {
                GameObject go = new GameObject();                
                DontDestroyOnLoad(go);
                _api = go.AddComponent<API>();
            }
            return _api;
        }
    }

}
