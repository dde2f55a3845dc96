/*
 * Builds HTTP requests with Unity's WWW and delivers a typed response to a callback. Subclasses
 * supply CreateWWW and CreateResponse. Request calls CreateWWW, then runs WaitForRequest as a
 * coroutine on the shared API object. When the reply arrives, WaitForRequest stores any cookie it
 * carries and passes the subclass's response to the callback. The static CreateWWW overloads
 * attach that stored cookie to later requests.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public abstract class APIRequest {
    public delegate void APICallback(APIResponse response);

    public event APICallback Callback;
    
    protected APIRequest() {
    }

    public virtual void Request(APICallback callback) {
        // Assignment replaces any handler added earlier, so only the latest callback is invoked.
        Callback = callback;
        WWW www = CreateWWW();
		Debug.Log("Request : " + www.url);
        API.api.StartCoroutine(WaitForRequest(www));
    }

    IEnumerator WaitForRequest(WWW www) {
        yield return www;

        if (www.responseHeaders.ContainsKey("SET-COOKIE")) {
            // Keeps only the text before the first semicolon, so "sid=abc; Path=/" stores
            // "sid=abc" and drops the cookie's attributes.
            string[] components =  System.Text.RegularExpressions.Regex.Split(www.responseHeaders["SET-COOKIE"], ";");
            PlayerPrefs.SetString("Cookie", components[0]); 
        }

        APIResponse response = CreateResponse(www);
        response.request = this;
        Callback(response);


    }

    public virtual APIResponse CreateResponse(WWW www) {
        return null;
    }

    public virtual WWW CreateWWW() {
        return null;
    }

    public static WWW CreateWWW(APIRequestType type, string url) {
        return CreateWWW(type, url, null);
    }

    public static WWW CreateWWW(APIRequestType type, string url, Dictionary<string, string> post) {
        return CreateWWW(type, url, null, post);
    }

    public static WWW CreateWWW(APIRequestType type, string url, string path, Dictionary<string, string> post) {
        if (path != null)
            url = url + "/" + path;

        WWW www;
        // With no parameters the request is a GET whatever the type, and it carries the stored
        // cookie when one exists.
        if (post == null) {
            if (PlayerPrefs.HasKey("Cookie")) {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Cookie", PlayerPrefs.GetString("Cookie"));
                www = new WWW(url, null, headers);
            } else {
                www = new WWW(url); 
            }
        } else if (type == APIRequestType.POST) {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> param in post) {
                form.AddField(param.Key, param.Value);
            }
            if (PlayerPrefs.HasKey("Cookie")) {
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Cookie", PlayerPrefs.GetString("Cookie"));
                www = new WWW(url, form.data, headers);
            } else {
                www = new WWW(url, form);
            }
        } else {
            // Non-POST types with parameters encode them into the query string, so {a:"1", b:"2"}
            // gives url?a=1&b=2. This branch sends no cookie header.
            int i = 0;
            foreach (KeyValuePair<string, string> param in post) {
                if (i == 0) url += "?";
                else url += "&";
                url += WWW.EscapeURL(param.Key) + "=" + WWW.EscapeURL(param.Value);
                i++;
            }
            www = new WWW(url);
        }
        
        return www;
    }
}
