// Stand-in for the Android plug-ins' singleton base: the first access makes the component on its own
// object, kept across scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T made;

	public static T instance {
		get {
			if (made == null) {
				made = new GameObject (typeof(T).Name).AddComponent<T> ();
				DontDestroyOnLoad (made);
			}
			return made;
		}
	}
}
