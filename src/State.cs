/*
 * Sets the three lane jump targets from a row of boxes, then plays the row's pop-in animation.
 * Init publishes the position of each lane whose isCkilck flag is set to TargetMover. Each lane
 * whose flag is clear is then pointed at one randomly chosen set-lane position instead. The flags
 * are then passed to the UI. StartAnimation_Show runs one AnimStart coroutine per non-null box.
 * Each shrinks the box's floor and item to zero and scales them back up after the given delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class State : MonoBehaviour {

    public int MyIndex;
    public State_Box[] stateObj;
    public bool Last;
    public bool[] isCkilck =new bool[3];

    public void Init()
    {
        
        // TargetList holds the positions of lanes whose flag is set, and ListDouF holds the
        // indices of lanes whose flag is clear, both filled in Left, Center, Right order.
        Vector3[] TargetList = new Vector3[3];
        int CountTargetList = 0;
        int CountDouF = 0;
        int[] ListDouF = new int[3];
        bool isCanDou =false;

        if (!isCkilck[0])
        {
            isCanDou = true;
            ListDouF[CountDouF] = 0;
            CountDouF++;
        }
        else
        {
            TargetMover.Left = stateObj[0].Target.gameObject.transform.position;
            TargetList[CountTargetList] = TargetMover.Left;
            CountTargetList++;
        }

        if (!isCkilck[1])
         {
            isCanDou =true;
            ListDouF[CountDouF] = 1;
            CountDouF++;
        }
        else
        {
            TargetMover.Center = stateObj[1].Target.gameObject.transform.position;
            TargetList[CountTargetList] = TargetMover.Center;
            CountTargetList++;
        }

        if (!isCkilck[2])
         {
            isCanDou =true;
            ListDouF[CountDouF] = 2;
            CountDouF++;
        }
        else
        {
            TargetMover.Right = stateObj[2].Target.gameObject.transform.position;
            TargetList[CountTargetList] = TargetMover.Right;
            CountTargetList++;
        }

        // Example: with flags {true,false,true}, TargetList is [Left, Right] and ListDouF is [1].
        // q is 0 or 1, so Center takes the Left or the Right position. Only the first two cleared
        // lanes are read.
        if(isCanDou)
        {
            // If no flag is set, CountTargetList is 0, so q is 0 and TargetList[0] is still the
            // zero vector.
            int q = Random.Range(0, CountTargetList);
 
            if(CountDouF >0)
            {
                if (ListDouF[0] == 0)
                {
                    TargetMover.Left = TargetList[q];
                }
                if (ListDouF[0] == 1)
                {
                    TargetMover.Center = TargetList[q];
                }
                if (ListDouF[0] == 2)
                {
                    TargetMover.Right = TargetList[q];
                }
            }
            if(CountDouF >1)
            {
                if (ListDouF[1] == 0)
                {
                    TargetMover.Left = TargetList[q];
                }
                if (ListDouF[1] == 1)
                {
                    TargetMover.Center = TargetList[q];
                }
                if (ListDouF[1] == 2)
                {
                    TargetMover.Right = TargetList[q];
                }
            }
        }
        // Runs after all TargetMover values are final, so the UI sees the same lane flags that
        // shaped the targets.
        manager.mg.UI.CheckBtmClick(isCkilck[0], isCkilck[1], isCkilck[2]);
    }


    public void StartAnimation_Show(float time_)
    {
        if(stateObj[0] !=null)
        StartCoroutine(AnimStart(time_,0));
        if(stateObj[1] !=null)
        StartCoroutine(AnimStart(time_,1));
        if (stateObj[2] != null)
        StartCoroutine(AnimStart(time_,2));

    }
    IEnumerator AnimStart(float time_,int index)
    {
        // The original scales are saved before zeroing, so the tweens can restore them.
        Vector3 sc_floor =stateObj[index].Target.transform.localScale;
        Vector3 sc_item = stateObj[index].Item.gameObject.transform.localScale;
        stateObj[index].Target.gameObject.transform.localScale = Vector3.zero;
        stateObj[index].Item.gameObject.transform.localScale = Vector3.zero;
        yield return new WaitForSeconds(time_);
        iTween.ScaleTo(stateObj[index].Target.gameObject, sc_floor, 0.3f);
        // The item starts growing 0.1 s after the floor, so it appears on top of it.
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(stateObj[index].Item.gameObject, sc_item, 0.3f);
    }
}
