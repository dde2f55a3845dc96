// Stand-in for the NGUI widgets the game uses: they keep what they are told in public fields.
// A button runs its onClick delegates when it gets the OnClick message while enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	void OnClick ()
	{
		if (isEnabled) {
			EventDelegate.Execute (onClick);
		}
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public Color color = Color.white;
	public float fillAmount = 1;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

public class UIGrid : MonoBehaviour
{
	const float Cell = 100;
	public bool repositionNow;

	void Update ()
	{
		if (repositionNow) {
			repositionNow = false;
			Reposition ();
		}
	}

	/// <summary>Lines up the active children in a column, one cell apart.</summary>
	public void Reposition ()
	{
		int row = 0;
		for (int i = 0; i < transform.childCount; i++) {
			Transform child = transform.GetChild (i);
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3 (0, -Cell * row++, 0);
			}
		}
	}
}

public class TweenRotation : Behaviour
{
	public Vector3 to;
}

public class TweenPosition : Behaviour
{
	public Vector3 to;
}

public static class NGUITools
{
	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange (int min, int max)
	{
		return Random.Range (min, max + 1);
	}
}
