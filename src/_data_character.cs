/*
 * Static player state; _data_editor.LoadData refreshes token from PlayerPrefs.
 */
using UnityEngine;

public class _data_character : MonoBehaviour {
    public static int point;
    public static int token;
}
