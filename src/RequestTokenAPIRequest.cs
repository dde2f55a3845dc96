/*
 * Posts the value of token as the "token" field to the configured push registration URL and wraps
 * the reply in a RequestTokenAPIResponse.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestTokenAPIRequest : APIRequest{

	public string token;
	
	public override WWW CreateWWW()
	{
		Dictionary<string, string> post = new Dictionary<string, string>();
		post.Add("token", token);
		return CreateWWW(APIRequestType.POST, FenroRoSettings.instance.RequestTokenUrl, null, post);
		
	}
	public override APIResponse CreateResponse(WWW www) {
		return new RequestTokenAPIResponse(www);
	}
}
