// Stand-in for the UI kit's sliced sprite (NGUI UISlicedSprite).
using UnityEngine;

public class UISlicedSprite : MonoBehaviour
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
	}

	private Type mType = Type.Sliced;

	// How the sprite is drawn; a derived sprite may override it to force one kind.
	public virtual Type type
	{
		get { return mType; }
		set { mType = value; }
	}
}
