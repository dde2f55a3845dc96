using UnityEngine;

/// <summary>
/// Example inventory script showing how an item slot can be connected to the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Script that holds references to the player's equipment.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Slot associated with this equipment slot.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Equipped item belongs to the player's equipment and cannot be modified.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned, the slot shows nothing.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// You can't actually modify the equipped items. You must equip other items in their place.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no equipment assigned, the offered item is handed back unchanged, so nothing is
		// lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
