/*
 * Pickup on a state box. InitItem sets its type and image, and Keep hides it, notifies its
 * State_Box if one is set, and reports the type to the manager.
 */
using System.Xml.Serialization;
using UnityEngine;

public class item : MonoBehaviour {
    public ItemType itemtype;
    public State_Box SB_;

    // Use this for initialization
    public void InitItem( ItemType item  ){
        itemtype = item;
        gameObject.GetComponent<SpriteRenderer>().sprite = null;
        // ItemImage is indexed by the enum value; a null entry leaves the item with no visible
        // image.
        if(manager.mg.ItemImage[(int)itemtype] != null){
            GameObject go = (GameObject)Instantiate(manager.mg.ItemImage[(int)itemtype]);
            go.transform.parent = gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    public void Keep(){
        this.gameObject.SetActive(false);
        if(SB_!=null){
            SB_.TakeMe();
        }
        manager.mg.KeepItemThis(itemtype);
    }
}
