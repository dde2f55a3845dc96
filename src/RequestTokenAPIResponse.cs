/*
 * Response type for the token registration request, relying on the base class for success, error
 * and the parsed JSON.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestTokenAPIResponse : APIResponse{
	
	public bool receive_status;

	public RequestTokenAPIResponse(WWW www):base(www){
		
	}

	public override void createObjectWithJSON(Dictionary<string, object> dictionary)
	{
		
	}
}
