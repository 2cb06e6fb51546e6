/*
 * Each physics step, sets the UIRoot's manual height: ManualHeight when the screen is no taller
 * than ManualWidth:ManualHeight, otherwise the height that keeps the width at ManualWidth.
 */
using UnityEngine;

public class UIRootExtend : MonoBehaviour {

	private UIRoot _UIRoot;

	public int ManualWidth = 640;
	public int ManualHeight = 960;

	void Awake(){
		_UIRoot = this.GetComponent<UIRoot> ();
	}

	void FixedUpdate(){
		if ((float)Screen.height / Screen.width > (float)ManualHeight / ManualWidth) {
			// Example: on 640x1136 the ratio 1.775 beats 1.5, so the height becomes 640 / 640 *
			// 1136 = 1136.
			_UIRoot.manualHeight = Mathf.RoundToInt(((float)ManualWidth / Screen.width)* Screen.height);
		} else {
			_UIRoot.manualHeight = ManualHeight;
		}
	}
}
