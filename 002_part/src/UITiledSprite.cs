using UnityEngine;

/// <summary>
/// Tiled Sprite is able to repeat the texture infinitely horizontally or vertically.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	//override type to tiled 
	public override Type type
	{
		get
		{
			// Always reads as Tiled, whatever type is stored, so the texture repeats.
			return Type.Tiled;
		}
	}
}
