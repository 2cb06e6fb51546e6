using UnityEngine;

public class terrain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate()
	{
		// Inside FixedUpdate, deltaTime is the fixed step, so this moves one unit per second along
		// world z.
		transform.Translate(Vector3.forward * Time.deltaTime, Space.World);
	}
}
