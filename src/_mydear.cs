/*
 * Companion that hops across the active slots of upcoming states until a timer removes it. InitMe
 * starts two coroutines: Dead destroys the object after ins_timeMydear seconds. Each jump pass
 * picks a random active slot of manager._StateList[count], sends the _Jumper there and then moves
 * count one state ahead.
 */
using UnityEngine;
using System.Collections;

public class _mydear : MonoBehaviour {

    public Animator _anim;
    public _Jumper _isjump;

    private bool isdead;
    private int count ;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start () {

	}
	
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update () {
	
	}

    public void InitMe()
    {
        Debug.Log("InitMe _mydear");
        // Starts one state ahead of manager.CountState.
        count = manager.CountState + 1;
        StartCoroutine(Dead(_data_editor.ins_timeMydear));
        StartCoroutine(jump());
    }

    IEnumerator jump()
    {
        if (!isdead)
        {
            int[] X = new int[3];
            int Xcount = 0;
            // An out-of-range index or no active slot skips the jump, but the pass still waits and
            // advances count.
            if (count < manager._StateList.Count && manager._StateList[count] != null)
            {
                if (manager._StateList[count].stateObj[0] != null && manager._StateList[count].stateObj[0].gameObject.activeSelf)
                {
                    X[Xcount] = 0;
                    Xcount++;
                }
                if (manager._StateList[count].stateObj[1] != null && manager._StateList[count].stateObj[1].gameObject.activeSelf)
                {
                    X[Xcount] = 1;
                    Xcount++;
                }
                if (manager._StateList[count].stateObj[2] != null && manager._StateList[count].stateObj[2].gameObject.activeSelf)
                {
                    X[Xcount] = 2;
                    Xcount++;
                }
                // The upper bound is excluded: with Xcount 2, Select is 0 or 1 and indexes the
                // collected slots in X.
                int Select = Random.Range(0, Xcount);
                if (Xcount != 0)
                {
                    _anim.Play("f_jump",-1,0.0f);
                    Vector3 post = manager._StateList[count].stateObj[X[Select]].gameObject.transform.position;
                    _isjump.JumpTo(post);
                }
            }
        }
        yield return new WaitForSeconds(_data_confix.con_timeMydearJumprturn);
        count++;
        // Each pass starts a new coroutine for the next one; the chain ends when the object is
        // destroyed.
        StartCoroutine(jump());
    }

    IEnumerator Dead(float time_)
    {
        yield return new WaitForSeconds(time_);
        Desme();
    }

    public void Desme()
    {
        // isdead makes any remaining pass skip its jump.
        isdead = true;
        StopCoroutine(jump());
        Destroy(this.gameObject);
    }
}
