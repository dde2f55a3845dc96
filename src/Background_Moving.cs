/*
 * Scrolls this tile along MoveDiraction times the shared speed while the manager's Moving flag is
 * set and the player is alive.
 */
using UnityEngine;

public class Background_Moving : MonoBehaviour {

    public Vector3 MoveDiraction;

    public Transform _endpost;
    public SpriteRenderer _spr;

	// Update is called once per frame
	void Update () {

        if (Background_Manager.Moving && !manager.mg.Ctr.isDead)
        {
            transform.Translate(MoveDiraction * Background_Manager.speed *  Time.deltaTime);
        }
	}

    public void changeImage(Sprite spr)
    {
     _spr.sprite=spr;   
    }
}
