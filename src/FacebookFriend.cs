using UnityEngine;
using System.Collections;
using Facebook;
using Facebook.MiniJSON;
using System.Collections.Generic;

/// <summary>
/// One leaderboard entry shaped as {"user": {"id", "name"}, "score"}.
/// </summary>
public class FacebookFriend : Model {

	public string 	id;
	public string 	name;
	public int 	score;
	public string 	image_profile;


	/// <summary>
	/// Initializes a new instance of the <see cref="FacebookFriend"/> class.
	/// </summary>
	/// <param name="dictionary">Dictionary.</param>
	public FacebookFriend(Dictionary<string, object> dictionary) {

		// A missing key throws. If "user" is not a dictionary, this gives null and the next line
		// throws.
		Dictionary<string, object> user = dictionary["user"] as Dictionary<string, object>;

		this.id = System.Convert.ToString (user["id"]);
		this.name = System.Convert.ToString (user["name"]);
		// Scores outside the int range throw OverflowException.
		this.score = System.Convert.ToInt32 (dictionary["score"]);
		this.image_profile = "https://graph.facebook.com/" + this.id + "/picture";
	}

	
	/// <summary>
	/// Creates the model.
	/// </summary>
	/// <returns>The model.</returns>
	/// <param name="array">Array.</param>
	public static ArrayList CreateModel (List<object> array) {
		
		ArrayList resultList = new ArrayList();
		
		// Every element must be a Dictionary<string, object>, or the cast throws. An empty list
		// gives an empty ArrayList.
		foreach (Dictionary<string, object> dictionary in array) {
			resultList.Add(FacebookFriend.CreateModel(dictionary));
		}
		
		return resultList;
	}
	
	
	/// <summary>
	/// Creates the model.
	/// </summary>
	/// <returns>The model.</returns>
	/// <param name="dictionary">Dictionary.</param>
	public static FacebookFriend CreateModel(Dictionary<string, object> dictionary) {
		
		return new FacebookFriend (dictionary);
	}
}
