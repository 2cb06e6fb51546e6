// Stand-in for the UI kit's inventory example item database (NGUI InvDatabase).
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The enabled databases on active objects of the loaded scene, in scene order.
	public static InvDatabase[] list
	{
		get
		{
			List<InvDatabase> found = new List<InvDatabase>();
			foreach (GameObject go in Engine.All())
			{
				if (!go.activeInHierarchy) continue;
				foreach (InvDatabase db in go.GetComponents<InvDatabase>())
				{
					if (db.enabled) found.Add(db);
				}
			}
			return found.ToArray();
		}
	}

	// The first item with this id in any of those databases, or null.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
		{
			foreach (InvBaseItem item in db.items)
			{
				if (item != null && item.id == id) return item;
			}
		}
		return null;
	}
}
