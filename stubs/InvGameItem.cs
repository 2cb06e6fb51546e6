// Stand-in for the UI kit's inventory example item instance (NGUI InvGameItem).
public class InvGameItem
{
	// Twelve grades, worst to best; the scripts pick one with Random.Range(0, 12).
	public enum Quality
	{
		Ruined,
		Broken,
		Damaged,
		Worn,
		Plain,
		Sturdy,
		Fine,
		Polished,
		Superior,
		Enchanted,
		Epic,
		Legendary,
	}

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}
