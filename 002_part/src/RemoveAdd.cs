/*
 * Hides the _RemoveAdd object at start when the "CheckHideAdd" PlayerPrefs flag is 1, and
 * RemoveAddButton sets that flag.
 */
using UnityEngine;

public class RemoveAdd : MonoBehaviour {

	public GameObject _RemoveAdd;

	private int _hideAdd;

	// Use this for initialization
	void Start () {
		CheckHideAdd ();

		if (_hideAdd == 1) {
			_RemoveAdd.SetActive(false); 

		}
		
	}

	void CheckHideAdd() {
		_hideAdd = PlayerPrefs.GetInt("CheckHideAdd"); 
		print ("HideAdded ");
	}

	public void RemoveAddButton(){

		// Only stores the flag; the object is hidden the next time Start runs.
		PlayerPrefs.SetInt ("CheckHideAdd", 1);

	}



}
