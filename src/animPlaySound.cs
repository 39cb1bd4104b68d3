/*
 * Plays one clip chosen at random from sound at the given volume.
 */
using UnityEngine;

public class AnimPlaySound : MonoBehaviour {
    public AudioClip[] sound;
    public float volumn = 1;

    public void PlaySound()
    {
        NGUITools.PlaySound(sound[Random.Range(0, sound.Length)], volumn);
    }
}
