using System;
using UnityEngine;

/// <summary>
/// UIUtil's drawing and sound helpers, plus the ease curve used by UIPuller and the camera shake.
/// </summary>
[Serializable]
public class Util : UIUtil
{
	/// <summary>
	/// Ease curve t*t*(3-2t) on 0..1: 0 and 1 stay in place, with zero slope at both ends.
	/// </summary>
	public static float Smooth (float t) { return t*t*(3-2*t); }
}
