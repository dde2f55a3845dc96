/*
 * Drives one box in a row. InitBox gives the box its item and index, rolls a box type and picks a
 * matching sprite from the manager's lists. TakeMe reacts to a landing according to the type. Most
 * types start a timed collapse; random forces a jump to a random lane. Each type reports a mission
 * event. DesMe collapses an active box without a landing. DropFloor shakes the box for the delay,
 * checks for a fall death at MyIndex, destroys the box and spawns effects at its position.
 */
using UnityEngine;
using System.Collections;

public class State_Box : MonoBehaviour {

    public BoxType _Boxtype;
    public int MyIndex;
    public GameObject Target;
    public item Item;
    public DiractionMove Dir;

    public void InitBox(int index,ItemType ThisItem)
    {
       
        Item.InitItem(ThisItem);
        MyIndex = index;

        // Rolls 0 to 2 map to block, lost and random, and any higher roll maps to normal. Example:
        // with con_Block_Type 6, normal comes up 3 times in 6. With a value of 3 or less, normal
        // never occurs.
        int x = Random.Range(0, _data_confix.con_Block_Type);

        if( x== 0)
        {
          _Boxtype = BoxType.block;
        }
        else if (x == 1)
        {
          _Boxtype = BoxType.lost;
        }
        else if (x == 2)
        {
          _Boxtype = BoxType.random;
        }
        else
        {
          _Boxtype = BoxType.normal;
        }

        if (_Boxtype == BoxType.normal)
        {
            Target.GetComponent<SpriteRenderer>().sprite = manager.mg.BoxNormal[Random.Range(0, manager.mg.BoxNormal.Length)];
        }
        if (_Boxtype == BoxType.block)
        {
            Target.GetComponent<SpriteRenderer>().sprite = manager.mg.BoxBlock[Random.Range(0, manager.mg.BoxBlock.Length)];
        }
        if (_Boxtype == BoxType.lost)
        {
            Target.GetComponent<SpriteRenderer>().sprite = manager.mg.BoxLost[Random.Range(0, manager.mg.BoxLost.Length)];
        }
        if (_Boxtype == BoxType.random)
        {
            Target.GetComponent<SpriteRenderer>().sprite = manager.mg.BoxRandom;
        }
    }
    public void TakeMe()
    {

        if (_Boxtype == BoxType.lost )
        {
            StartCoroutine(DropFloor(0.2f, true));
            mission_.Event_Keeper(MISSION_Keeper.blockLost);
        }
        if (_Boxtype == BoxType.normal) 
        {
            StartCoroutine(DropFloor(_data_editor.ins_timeNormalBox, true));
            mission_.Event_Keeper(MISSION_Keeper.blockNormal);
        }
        if (_Boxtype == BoxType.block)
        {
            // The very long delay keeps a block box standing for the rest of play.
            StartCoroutine(DropFloor(1000000, true));
            mission_.Event_Keeper(MISSION_Keeper.blockStone);
        }
        if (_Boxtype == BoxType.random)
        {
            // All three lanes are equally likely, and the jump goes through the controller's usual
            // move path.
            int w = Random.Range(0, 3);
            if (w == 0)
            {
                manager.mg.Ctr._CharacterMove(DiractionMove.Left);
            }
            if (w == 1)
            {
                manager.mg.Ctr._CharacterMove(DiractionMove.Right);
            }
            if (w == 2)
            {
                manager.mg.Ctr._CharacterMove(DiractionMove.Center);
            }
            
            mission_.Event_Keeper(MISSION_Keeper.blockRandom);
        }
        
       
    }
    public void DesMe()
    {
        // Inactive boxes are skipped, so a hidden box does not start a coroutine.
        if (gameObject.activeSelf)
        {
            StartCoroutine(DropFloor(0.3f, false));
        }
    }
    IEnumerator DropFloor(float time, bool isTake)
    {
        if (isTake)
        {
            // During a super jump, landed boxes wait 10000 s, so they stay standing while the
            // jumps chain.
            if (manager.mg.Ctr.isSpuperGumpanyCount)
            {
                time = 10000;
            }
            
        }

        iTween.ShakePosition(Target, Target.transform.localScale * 0.02f, time);
        yield return new WaitForSeconds(time); 
  
        manager.mg.checkDropDead(MyIndex);
        // Destroy takes effect at the end of the frame, so the position read below for the effects
        // is still valid.
        Destroy(gameObject);

        int x = Random.Range(0, manager.mg.ground_ex.Length);
        manager.mg._Effect(manager.mg.ground_ex[x], gameObject.transform.position);
        manager.mg._Effect(manager.mg.effect_hit, gameObject.transform.position);
    }
}
