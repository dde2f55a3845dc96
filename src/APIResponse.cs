/*
 * Base response that records either success or the WWW error. On success it keeps the raw text and
 * its parse as a JSON object, then passes that object to createObjectWithJSON so subclasses can
 * fill their fields before their own constructor bodies run.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public abstract class APIResponse{

	
	
	public APIRequest request;
	public string error;
	public bool success;
	public string responseString;
	public Dictionary<string, object> dictionary;

    public APIResponse(WWW www) {
        if (www.error == null) {
            this.success = true;
            this.responseString = www.text;
			Debug.Log("WWW Success : " + www.text);
            this.dictionary = Json.Deserialize(www.text) as Dictionary<string, object>;
            createObjectWithJSON(this.dictionary);
        } else {
			error = www.error;
			success = false;
            Debug.Log("WWW Error : " + www.error);
        }
	}
	
	public virtual void createObjectWithJSON(Dictionary<string, object> dictionary)
	{
		
	}
}
