// Stand-in for Unity's WWW and WWWForm: real HTTP to loopback addresses only (this machine reaches
// no outside host, so any other address ends at once with an error). A coroutine that yields a WWW
// resumes when the answer is in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		/// <summary>
		/// Requests give up after ten seconds and end with the exception message as error; Unity's
		/// WWW sets no such limit.
		/// </summary>
		static readonly HttpClient client = new HttpClient (new HttpClientHandler { UseCookies = false }) { Timeout = TimeSpan.FromSeconds (10) };
		readonly Task task;
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public Dictionary<string, string> responseHeaders { get; private set; }

		public WWW (string url) : this (url, null, null)
		{
		}

		public WWW (string url, WWWForm form) : this (url, form.data, null)
		{
		}

		public WWW (string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string> ();
			Uri uri;
			if (!Uri.TryCreate (url, UriKind.Absolute, out uri) || !uri.IsLoopback) {
				error = "Couldn't resolve host name";
				task = Task.CompletedTask;
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage (postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (postData != null) {
				request.Content = new ByteArrayContent (postData);
				request.Content.Headers.TryAddWithoutValidation ("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null) {
				foreach (KeyValuePair<string, string> h in headers) {
					request.Headers.TryAddWithoutValidation (h.Key, h.Value);
				}
			}
			task = Send (request);
		}

		async Task Send (HttpRequestMessage request)
		{
			try {
				HttpResponseMessage response = await client.SendAsync (request);
				bytes = await response.Content.ReadAsByteArrayAsync ();
				text = Encoding.UTF8.GetString (bytes);
				foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat (response.Content.Headers)) {
					responseHeaders [h.Key.ToUpperInvariant ()] = h.Value.First ();
				}
				if (!response.IsSuccessStatusCode) {
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }

		internal void Wait ()
		{
			task.Wait (TimeSpan.FromSeconds (10));
		}

		public Texture texture {
			get { return bytes != null && bytes.Length > 0 ? new Texture { name = url } : null; }
		}

		public static string EscapeURL (string s)
		{
			return WebUtility.UrlEncode (s);
		}
	}

	public sealed class WWWForm
	{
		readonly List<string> fields = new List<string> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (WWW.EscapeURL (fieldName) + "=" + WWW.EscapeURL (value));
		}

		public byte[] data { get { return Encoding.UTF8.GetBytes (string.Join ("&", fields)); } }
	}
}
