// Stand-in for the UI kit's inventory example equipment holder (NGUI InvEquipment).
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
	// What was equipped, in order.
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	public void Equip(InvGameItem item)
	{
		if (item != null) equippedItems.Add(item);
	}
}
