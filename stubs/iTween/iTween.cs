// Stand-in for iTween: each call adds an iTween component that moves (world position) or scales
// (localScale) its object linearly over the given seconds of game time, then removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
	[SerializeField]
	bool scales;
	[SerializeField]
	Vector3 from, to, shake;
	[SerializeField]
	float time, elapsed;

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		Add (target, false, target.transform.position, position, Vector3.zero, time);
	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{
		Add (target, true, target.transform.localScale, scale, Vector3.zero, time);
	}

	public static void ScaleFrom (GameObject target, Vector3 scale, float time)
	{
		Vector3 present = target.transform.localScale;
		target.transform.localScale = scale;
		Add (target, true, scale, present, Vector3.zero, time);
	}

	public static void ShakePosition (GameObject target, Vector3 amount, float time)
	{
		Add (target, false, target.transform.position, target.transform.position, amount, time);
	}

	public static void ShakeScale (GameObject target, Vector3 amount, float time)
	{
		Add (target, true, target.transform.localScale, target.transform.localScale, amount, time);
	}

	static void Add (GameObject target, bool scales, Vector3 from, Vector3 to, Vector3 shake, float time)
	{
		iTween t = target.AddComponent<iTween> ();
		t.scales = scales;
		t.from = from;
		t.to = to;
		t.shake = shake;
		t.time = time;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		// Progress here is linear in time, unlike iTween, whose calls ease with easeOutExpo unless
		// another ease type is given.
		float t = elapsed >= time - 0.0001f ? 1 : elapsed / time;
		Vector3 value = Vector3.Lerp (from, to, t);
		if (t < 1) {
			value += new Vector3 (Random.Range (-1f, 1f) * shake.x, Random.Range (-1f, 1f) * shake.y, Random.Range (-1f, 1f) * shake.z);
		}
		if (scales) {
			transform.localScale = value;
		} else {
			transform.position = value;
		}
		if (t >= 1) {
			Destroy (this);
		}
	}
}
