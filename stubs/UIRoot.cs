// Stand-in for the UI kit's root scaler (NGUI UIRoot).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	// The virtual screen height, in UI units, that the UI is laid out for.
	public int manualHeight = 720;
}
