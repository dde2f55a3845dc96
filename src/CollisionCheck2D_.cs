/*
 * Keeps each collider that enters the trigger for getEnter, then runs onEnter.
 */
using UnityEngine;

public class CollisionCheck2D_ : MonoBehaviour {
	public EventDelegate onEnter;
	private Collider2D _enter;

	void OnTriggerEnter2D(Collider2D other) {
		_enter = other;
		onEnter.Execute();
	}

	public Collider2D getEnter() {
		return _enter;
	}
}
