// Stand-in for the iOS plug-ins' singleton base: made and kept as the Android plug-ins' one is.
using UnityEngine;

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour
{
}
