using UnityEngine;

public class NoTIme : MonoBehaviour
{
    private bool isPlay;
	// Use this for initialization
	void Start () {
	    isPlay = true;
	}
	
	// Update is called once per frame
	void Update () {
	    // isPlay is never reset, so the warning plays once per scene.
	    if (isPlay && MapGuide.isNoTime())
	    {
	        isPlay = false;
            GetComponent<AudioSource>().Play();
	    }
	}
}
