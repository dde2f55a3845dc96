// Stand-in for NGUI's inventory example: base items in databases, game items made from them,
// an equipment of one item per slot, and item slots that swap a held item on click.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot
	{
		None,
		Weapon,
		Shield,
		Body,
		Head,
		Hands,
		Legs,
		Feet
	}

	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
}

public class InvGameItem
{
	public enum Quality
	{
		Ruined,
		Broken,
		Damaged,
		Worn,
		Plain,
		Sturdy,
		Fine,
		Superior,
		Excellent,
		Masterwork,
		Rare,
		Legendary
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem (int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase> ();
	public List<InvBaseItem> items = new List<InvBaseItem> ();

	void OnEnable ()
	{
		list.Add (this);
	}

	void OnDisable ()
	{
		list.Remove (this);
	}

	/// <summary>The item at index id of the first active database that has one there.</summary>
	public static InvBaseItem FindByID (int id)
	{
		foreach (InvDatabase db in list) {
			if (id >= 0 && id < db.items.Count) {
				return db.items [id];
			}
		}
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	[SerializeField]
	InvGameItem[] items = new InvGameItem[Enum.GetValues (typeof(InvBaseItem.Slot)).Length];

	public InvGameItem Equip (InvGameItem item)
	{
		return Replace (item.baseItem.slot, item);
	}

	/// <summary>Puts the item (or nothing) in the slot and gives back what was there; an item
	/// that does not belong in the slot is given back unchanged.</summary>
	public InvGameItem Replace (InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) {
			return item;
		}
		InvGameItem previous = items [(int)slot];
		items [(int)slot] = item;
		return previous;
	}

	public InvGameItem GetItem (InvBaseItem.Slot slot)
	{
		return items [(int)slot];
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace (InvGameItem item);

	void OnClick ()
	{
		held = Replace (held);
	}

	void Update ()
	{
		UILabel label = GetComponent<UILabel> ();
		if (label != null) {
			InvGameItem item = observedItem;
			label.text = item != null ? item.baseItem.name : "";
		}
	}
}
