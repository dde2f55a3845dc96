// Stand-in for Unity's static services the game calls: Time, Input, Random, Debug, Application,
// Screen and Handheld. Output that a device would show (a movie, an opened address) is printed.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Space,
		Q,
		W,
		E,
		A,
		S,
		B,
		Z
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keysDown.Contains (key);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static int seed {
			set { generator = new System.Random (value); }
		}

		public static int Range (int min, int max)
		{
			return max <= min ? min : generator.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// Unity's float Range includes max; NextDouble here stays below 1.
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message)
		{
			Console.WriteLine ("Error: " + message);
		}
	}

	public static class Application
	{
		public static void LoadLevel (int index)
		{
			Engine.RequestScene (index);
		}

		public static AsyncOperation LoadLevelAsync (int index)
		{
			return Engine.RequestScene (index);
		}

		public static void OpenURL (string url)
		{
			// Only printed; Unity opens the address in the browser or a linked app.
			Console.WriteLine ("OpenURL: " + url);
		}
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum FullScreenMovieControlMode
	{
		Full,
		Minimal,
		CancelOnInput,
		Hidden
	}

	public enum FullScreenMovieScalingMode
	{
		None,
		AspectFit,
		AspectFill,
		Fill
	}

	public static class Handheld
	{
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			// Only printed; Unity plays the movie full screen.
			Console.WriteLine ("Movie: " + path);
		}
	}
}
