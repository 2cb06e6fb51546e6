/*
 * Ends the game when this child collider enters a trigger whose GameObject name is exactly
 * "water", "dieTrigger", "left" or "right"; water also spawns a splash effect at this position.
 */
using UnityEngine;

public class PlayerDie : MonoBehaviour {

    private FingerEvent player;
    public ParticleSystem dieInWaterEffect;
	// Use this for initialization
    void Start()
    {
        // Expects a FingerEvent on the parent object.
        player = gameObject.transform.parent.GetComponent<FingerEvent>();
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("water"))
        {
            print("chet 01");
            player.isLife = false;
            Instantiate(dieInWaterEffect, gameObject.transform.position, dieInWaterEffect.transform.rotation);
            MapGuide.gameStatus = GameStatus.OVER;
        }
        else if (other.name.Equals("dieTrigger") || other.name.Equals("left") || other.name.Equals("right"))
        {
            print("chet 02");
            player.isLife = false;
            MapGuide.gameStatus = GameStatus.OVER;
        }
    }
}
