/*
 * Plays the Resources clip named audioName plus a random number from 0 to randomNum-1; a setVolume
 * of 0 means full volume.
 */
using UnityEngine;

public class RandomSelfAudio : MonoBehaviour {
    public string audioName;
    public int randomNum;
    public float setVolume;
	// Use this for initialization
	void Start ()
    {
        GetComponent<AudioSource>().clip = Resources.Load(audioName + Random.Range(0, randomNum)) as AudioClip;
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().volume = setVolume == 0 ? 1 : setVolume;
    }
}
