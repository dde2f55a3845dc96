// Stand-in for Unity's PlayerPrefs: kept in memory, and in a JSON file when the host names one
// (read when it is named, written on each change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string> ();
		static string file;

		/// <summary>Host-facing: keep the prefs in this file from now on.</summary>
		public static void Open (string path)
		{
			file = path;
			values = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path)) : new Dictionary<string, string> ();
		}

		static void Set (string key, string value)
		{
			values [key] = value;
			if (file != null) {
				File.WriteAllText (file, JsonSerializer.Serialize (values));
			}
		}

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int v;
			string s;
			return values.TryGetValue (key, out s) && int.TryParse (s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static float GetFloat (string key)
		{
			float v;
			string s;
			return values.TryGetValue (key, out s) && float.TryParse (s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		public static string GetString (string key)
		{
			string s;
			return values.TryGetValue (key, out s) ? s : "";
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static void SetFloat (string key, float value)
		{
			Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}

		public static void SetString (string key, string value)
		{
			Set (key, value);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
			if (file != null) {
				File.WriteAllText (file, "{}");
			}
		}
	}
}
