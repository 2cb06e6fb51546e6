/*
 * Plays a Sounds value through UIUtil.PlaySound, naming the clip by its enum name.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public void PlaySound(Sounds sound, bool loop, float volume)
    {
        UIUtil.PlaySound(sound.ToString(), loop, volume);
    }
}
