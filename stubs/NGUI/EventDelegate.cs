// Stand-in for NGUI's EventDelegate: a target MonoBehaviour and the name of a method to call on it.
// Both fields are serialized, so Instantiate points a copied delegate at the copied target.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[SerializeField]
	MonoBehaviour target;
	[SerializeField]
	string method;

	public EventDelegate ()
	{
	}

	public EventDelegate (MonoBehaviour target, string methodName)
	{
		this.target = target;
		method = methodName;
	}

	public string methodName { get { return method; } }

	public void Execute ()
	{
		if (target != null) {
			Engine.Call (target, method);
		}
	}

	public static void Execute (List<EventDelegate> list)
	{
		foreach (EventDelegate d in list) {
			d.Execute ();
		}
	}
}
