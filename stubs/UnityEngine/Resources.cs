// Stand-in for Unity's Resources folder: text assets from Resources/<path>.txt beside the program,
// audio clips named after Resources/<path>.wav, and assets that a stand-in SDK ships.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Func<Object>> shipped = new Dictionary<string, Func<Object>> ();
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		/// <summary>For stand-in SDKs: an asset that Load gives for this path.</summary>
		public static void Ship (string path, Func<Object> make)
		{
			shipped [path] = make;
		}

		public static Object Load (string path)
		{
			return Load (path, typeof(Object));
		}

		public static Object Load (string path, Type type)
		{
			Object asset;
			if (!loaded.TryGetValue (path, out asset) || asset == null) {
				asset = Find (path);
				loaded [path] = asset;
			}
			return asset != null && type.IsInstanceOfType (asset) ? asset : null;
		}

		static Object Find (string path)
		{
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			Func<Object> make;
			if (File.Exists (file + ".txt")) {
				return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file + ".txt") };
			}
			if (File.Exists (file + ".wav")) {
				return new AudioClip { name = Path.GetFileName (path) };
			}
			return shipped.TryGetValue (path, out make) ? make () : null;
		}
	}
}
