/*
 * On start, looks up each listed ID in InvDatabase, gives the item a random quality and a level
 * within its range, and equips it on this object's InvEquipment, adding one if needed. Unknown IDs
 * only log a warning, and the script then removes itself.
 */
using UnityEngine;

/// <summary>
/// Simple script that will equip a list of items by their IDs on startup.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(id, bi);
					// Random.Range with int arguments excludes the upper bound, so this yields 0
					// to 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Removes only this script, even when the list is empty; the equipment component stays.
		Destroy(this);
	}
}
