// Stand-in for the game's push-token server: keeps and prints the "token" form field of each POST,
// answers {"receive_status": true}, and gives a session cookie to a client that brings none.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

static class PushServer
{
	static void Main (string[] args)
	{
		string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args [0] : "8765") + "/";
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add (prefix);
		listener.Start ();
		Console.WriteLine ("Push server listening on " + prefix);
		List<string> tokens = new List<string> ();
		while (true) {
			HttpListenerContext context = listener.GetContext ();
			HttpListenerRequest request = context.Request;
			if (request.HttpMethod == "POST") {
				string body = new StreamReader (request.InputStream, Encoding.UTF8).ReadToEnd ();
				string token = HttpUtility.ParseQueryString (body) ["token"];
				tokens.Add (token);
				Console.WriteLine ("Token " + tokens.Count + ": " + token);
			}
			HttpListenerResponse response = context.Response;
			if (request.Cookies ["session"] == null) {
				response.AppendHeader ("Set-Cookie", "session=" + Guid.NewGuid ().ToString ("N") + "; Path=/");
			}
			byte[] answer = Encoding.UTF8.GetBytes ("{\"receive_status\": true}");
			response.ContentType = "application/json";
			response.OutputStream.Write (answer, 0, answer.Length);
			response.Close ();
		}
	}
}
