// Stand-in for the UI kit's inventory example item template (NGUI InvBaseItem).
public class InvBaseItem
{
	public int id;
	public string name;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}
