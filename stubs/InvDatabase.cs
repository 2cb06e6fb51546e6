// Stand-in for the UI kit's inventory example item database (NGUI InvDatabase).
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour
{
	private static readonly List<InvDatabase> active = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	// The databases that are currently enabled, in the order they were enabled.
	public static InvDatabase[] list { get { return active.ToArray(); } }

	void OnEnable() { if (!active.Contains(this)) active.Add(this); }

	void OnDisable() { active.Remove(this); }

	// The first item with this id in any enabled database, or null.
	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in active)
		{
			foreach (InvBaseItem item in db.items)
			{
				if (item != null && item.id == id) return item;
			}
		}
		return null;
	}
}
