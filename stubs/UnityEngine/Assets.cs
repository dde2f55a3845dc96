// Stand-in for Unity's asset and rendering types that the game touches: they keep what they are
// told. An AudioSource prints the clip it plays unless muted.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();

		public void SetTextureOffset (string property, Vector2 offset)
		{
			offsets [property] = offset;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool mute;

		public void Play ()
		{
			// Play ignores loop and volume and only prints, where Unity plays the clip, repeating
			// it when loop is set.
			PlayOneShot (clip);
		}

		public void PlayOneShot (AudioClip sound)
		{
			if (!mute && sound != null) {
				Console.WriteLine ("Sound: " + sound.name);
			}
		}
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class Animator : Behaviour
	{
		public string state = "";
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public Dictionary<string, int> integers = new Dictionary<string, int> ();

		public void Play (string stateName)
		{
			state = stateName;
		}

		public void Play (string stateName, int layer, float normalizedTime)
		{
			// Layer and normalizedTime are ignored; Unity starts the state there.
			state = stateName;
		}

		public void SetBool (string key, bool value)
		{
			bools [key] = value;
		}

		public void SetInteger (string key, int value)
		{
			integers [key] = value;
		}
	}

	public sealed class Animation : Behaviour
	{
		public string playing;

		public void Play (string clipName)
		{
			playing = clipName;
		}

		public void Stop ()
		{
			playing = null;
		}
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;
	}

	public static class GUILayout
	{
		public static bool Button (string text)
		{
			Engine.guiButtons.Add (text);
			return Engine.guiClick == text;
		}
	}
}
