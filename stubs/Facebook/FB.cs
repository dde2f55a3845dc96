// Stand-in for the Facebook SDK: login, feed posts and the app's score list, answered on a later frame.
// The player and friends come from friends.txt beside it (id TAB name TAB score, the player first).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}

public delegate void FacebookDelegate (FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult (string text, string error)
	{
		Text = text;
		Error = error;
	}
}

public static class FBSettings
{
	public static string AppId = "100000000000001";
}

public static class FB
{
	class Person
	{
		public string id, name;
		public int score;
	}

	static List<Person> people;
	static int posts;

	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string AppId { get { return FBSettings.AppId; } }

	static List<Person> People {
		get {
			if (people == null) {
				people = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Facebook", "friends.txt"))
					.Select (l => l.Split ('\t')).Select (f => new Person { id = f [0], name = f [1], score = int.Parse (f [2]) }).ToList ();
			}
			return people;
		}
	}

	public static void Init (Action onInit, Action<bool> onHide)
	{
		Engine.Later (onInit);
	}

	public static void Login (string scope, FacebookDelegate callback)
	{
		// Login always succeeds a frame later as the first person in friends.txt, with no dialog,
		// where the real SDK asks the user and may report a cancel.
		Engine.Later (() => {
			IsLoggedIn = true;
			UserId = People [0].id;
			Debug.Log ("Facebook: " + People [0].name + " logs in (" + scope + ")");
			callback (new FBResult ("{\"user_id\":\"" + UserId + "\"}", null));
		});
	}

	public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, FacebookDelegate callback)
	{
		string[] parts = { toId, linkName, linkCaption, linkDescription, link, picture, mediaSource, actionName, actionLink, reference };
		Debug.Log ("Facebook post by " + People [0].name + ": " + string.Join (" | ", parts.Where (p => !string.IsNullOrEmpty (p))));
		string id = People [0].id + "_" + ++posts;
		Engine.Later (() => callback (new FBResult ("{\"id\":\"" + id + "\"}", null)));
	}

	public static void API (string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		string text = null, error = null;
		int score;
		if (IsLoggedIn && query == "/me/scores" && method == HttpMethod.POST && formData != null && int.TryParse (formData.GetValueOrDefault ("score"), out score)) {
			People [0].score = score;
			text = "true";
		} else if (IsLoggedIn && query == "/" + AppId + "/scores" && method == HttpMethod.GET) {
			text = JsonSerializer.Serialize (new { data = People.OrderByDescending (p => p.score).Select (p => new { user = new { p.id, p.name }, p.score }) });
		} else {
			// Any other request gets this error here, where the real SDK sends it to the Graph
			// API.
			error = "Unsupported request: " + method + " " + query;
		}
		Engine.Later (() => callback (new FBResult (text, error)));
	}
}
