/*
 * Drives the character's legacy Animation clips from the parent's FingerEvent flags, checked each
 * frame in priority order: pause, death, ground, flight, then jump.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    private FingerEvent playerstatus;
    // Use this for initialization
    void Start()
    {
        playerstatus = gameObject.transform.parent.GetComponent<FingerEvent>();
		// set the Animation wrap mode and play mode
        GetComponent<Animation>()["run2"].layer = 1;
        GetComponent<Animation>()["run2"].wrapMode = WrapMode.Loop;

        GetComponent<Animation>()["jump"].layer = 1;
        GetComponent<Animation>()["jump"].wrapMode = WrapMode.ClampForever;

       // Keeps run2 and jump on layer 1 in step when they crossfade.
       GetComponent<Animation>().SyncLayer(1);

       GetComponent<Animation>()["fly"].layer = 2;
       GetComponent<Animation>()["fly"].wrapMode = WrapMode.Loop;

       GetComponent<Animation>()["slip"].layer = 3;
       GetComponent<Animation>()["slip"].wrapMode = WrapMode.ClampForever;


       GetComponent<Animation>().Stop();
       GetComponent<Animation>().Play("run2");
    }


    // Update is called once per frame
    void Update()
    {
        if (MapGuide.gameStatus == GameStatus.PAUSE)
        {
            GetComponent<Animation>().Stop();
            return;
        }
        if (!playerstatus.isLife)
        {
            GetComponent<Animation>().CrossFade("slip", 0.2f);
            return;
        }

        if (playerstatus.isGround)
        {

            // Zeroes fly's weight so the higher layer stops masking the run.
            GetComponent<Animation>().Blend("fly", 0, 0);
            if (playerstatus.isLife)
            {
                GetComponent<Animation>().CrossFade("run2", 0.3f);
            }

        }
        else if (FingerEvent.isFly)
        {
            
            GetComponent<Animation>().CrossFade("fly", 0.7f);
        }
        else if (!playerstatus.isJump)
        {
            // Clears fly the same way before moving into the jump pose.
            GetComponent<Animation>().Blend("fly", 0, 0);
            GetComponent<Animation>().CrossFade("jump", 0.5f);
        }
    }
}
