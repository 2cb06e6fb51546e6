/*
 * On click, picks a random item from the first InvDatabase list, gives it a random quality and
 * level, and equips it on the assigned equipment; with no equipment or no items it does nothing.
 */
using UnityEngine;

/// <summary>
/// Simple script that will generate a new item on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int qualityCount = 12;
		int index = Random.Range(0, items.Count);
		var baseItem = items[index];
		// The item's position in that list is passed as its ID.
		var item = new InvGameItem(index, baseItem);

		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
