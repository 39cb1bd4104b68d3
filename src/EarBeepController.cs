/*
 * Drives a shared ear-beep sound through a singleton set in Awake. While earBeepTime is positive,
 * the volume rises by 0.2 per second until it passes 0.05, then stays at 0.05 while earBeepTime
 * counts down. After that the volume falls by 0.05 per second, and playback stops once it reaches
 * zero.
 */
using UnityEngine;

public class EarBeepController : MonoBehaviour
{
    public float earBeepTime;
    public AudioSource earBeepAudio;
    static EarBeepController _instance;
    public static EarBeepController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }
	
	// Update is called once per frame
	void Update ()
    {
	    if (earBeepTime > 0f)
        {
            if (!earBeepAudio.isPlaying)
            {
                earBeepAudio.Play();
            }
            // The countdown only runs once the volume has reached the cap. The fade-out from 0.05
            // therefore takes about one second after the time runs out.
            if (earBeepAudio.volume <= 0.05f)
            {
                earBeepAudio.volume += RealTime.deltaTime * 0.2f;
            }
            else
            {
                earBeepAudio.volume = 0.05f;
                earBeepTime -= RealTime.deltaTime ;
            }
        }
        else
        {
            if (earBeepAudio.volume > 0f)
            {
                // Playback is restarted if it stopped while some volume remains, so the fade-out
                // is still heard.
                if (!earBeepAudio.isPlaying)
                {
                    earBeepAudio.Play();
                }
                earBeepAudio.volume -= RealTime.deltaTime * 0.05f;
            }
            else
            {
                if (earBeepAudio.isPlaying)
                {
                    earBeepAudio.Stop();
                }
            }
        }
	}
}
