/*
 * Copies the Game_Editor text resource into PlayerPrefs. Each line splits on '#' into key and
 * value, so 'speed#5' stores '5' under 'speed'; lines without '#' are skipped.
 */
using UnityEngine;
using System;

public class gameset : MonoBehaviour
{
	
	public static void load_gameset()
	{
		TextAsset _read = (TextAsset)Resources.Load( "Game_Editor" );
		string[] splitFileLines = _read.text.Split('\n');
		UnityEngine.Debug.Log(_read.text);
		for (int i = 0; i < splitFileLines.Length; i++)
		{
			string[] splitRawArrays = splitFileLines[i].Split('#');
			if (splitRawArrays.Length < 2) { continue; }
			string __key_ = splitRawArrays[0];
			string __value_ = splitRawArrays[1];
			PlayerPrefs.SetString(__key_,__value_);
		}
    }
}
