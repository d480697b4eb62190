/*
 * Plays the click clip once per call, only while MotoState.check_sound is on.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundClick : MonoBehaviour
{
    public AudioClip click;

    public void play_click()
    {
        if (MotoState.check_sound)
        {
            GetComponent<AudioSource>().PlayOneShot(click);
        }
    }
}
