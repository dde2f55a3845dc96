/*
 * Builds a chain of background tiles and runs a shared, timed scroll flag. Start clears Moving and
 * spawns StartBGcount tiles. Each new tile is placed at the current BM_this tile's _endpost and
 * then becomes BM_this, so the next tile chains after it. Move_Bg turns Moving on for a set time,
 * which Update counts down. Hit destroys an entered "ground" object and adds one replacement tile
 * at the chain's end.
 */
using UnityEngine;
 
public class Background_Manager : MonoBehaviour {
 
    public GameObject Prefabs_Bg;
    public CollisionCheck2D_ c2d;
    public int StartBGcount;
    public Background_Moving BM_this;
    public Sprite[] imageBg ;

    /// <summary>
    /// Read by every Background_Moving tile to decide whether it scrolls this frame.
    /// </summary>
    public static bool Moving;
    public static float speed =1;

    private float Runtime=0;
    private float Maxtime=0;

    void Start () {
        Moving = false;
        Start_GenBackGround();
    }
	
	// Update is called once per frame
	void Update () {
        if (Moving)
        {
            if (Runtime < Maxtime)
            {
                Runtime += Time.deltaTime;
            }
            else
            {
                Moving = false;
            }
        }
	}

    public void Move_Bg( float _Time)
    {
        Maxtime = _Time;
        Runtime = 0;
        Moving = true;
    }

    public void Hit()
    {
        if (c2d.getEnter().gameObject.tag == "ground")
        {
            Destroy(c2d.getEnter().gameObject);
            GenNewBankground();
        }
    }
    public void Start_GenBackGround()
    {
        for (int x = 0; x < StartBGcount;x++)
        {
            GenNewBankground();
        }
    }
    public void GenNewBankground()
    {
        // BM_this must already point at a tile when the first spawn runs, because the new clone is
        // placed at its _endpost.
        GameObject clone = (GameObject)Instantiate(Prefabs_Bg, BM_this._endpost.position, Quaternion.identity);
        clone.transform.parent = this.gameObject.transform;
        BM_this = clone.GetComponent<Background_Moving>();
        // imageBg needs at least one sprite, since the random index is taken from its length.
        BM_this.changeImage(imageBg[Random.Range(0, imageBg.Length)]);
    }
}
