/*
 * Each frame, swaps the background music for a one-shot fail clip on death, and loops the poison
 * clip on this object's AudioSource while the player is poisoned.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour {

    private FingerEvent player;

    public AudioClip positing;
	public AudioClip failSound;

	private bool isPlayFailSound;

    public AudioSource background;
	// Use this for initialization
	void Start () {
	    player = gameObject.GetComponent<FingerEvent>();
		isPlayFailSound = true;
	}
	
	// Update is called once per frame
	void Update () {
	    if (!player.isLife && isPlayFailSound)
	    {
		    // The flag is cleared so the fail clip starts once instead of restarting every frame.
		    isPlayFailSound = false;
	        background.Stop();
            background.loop = false;
	        background.clip = failSound;
	        background.Play();
	    }

        // Stopping and starting depend on the current clip, so the poison loop begins only once
        // per poisoning.
        if (!player.isPoisong && GetComponent<AudioSource>().clip == positing)
        {
            GetComponent<AudioSource>().Stop();
        }
        if (player.isPoisong && GetComponent<AudioSource>().clip != positing)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = positing;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
	}
}
