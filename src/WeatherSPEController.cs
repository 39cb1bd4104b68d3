/*
 * Fades a weather particle effect and its sound in and out. Awake stores each emitter's full
 * emission rate as the target, and WeatherStart drops emission and volume to zero. Outside code
 * then sets starting or ending, and Update ramps linearly toward the target or down to zero.
 * Legacy ParticleEmitter entries are driven whenever that array has any entries; otherwise the
 * ParticleSystem array is driven through its emission multiplier. When a fade-out reaches zero,
 * the object waits three seconds and then deactivates itself.
 */
using UnityEngine;
using System.Reflection;

public class WeatherSPEController : MonoBehaviour {

    /// <summary>
    /// Legacy emitters; when this array has any entries, every method drives these and ignores
    /// emitters2.
    /// </summary>
    public ParticleEmitter[] emitters;
    /// <summary>
    /// Used only when emitters is empty, and only the emission rate-over-time multiplier is faded.
    /// </summary>
    public ParticleSystem[] emitters2;
    /// <summary>
    /// Seconds a fade-in takes: each frame adds target * deltaTime / startTime, so with startTime 4
    /// and a target of 100 the rate grows by 25 per second and arrives after about 4 seconds.
    /// </summary>
    public float startTime;
    /// <summary>
    /// Seconds a fade-out takes; applied the same way as startTime, but subtracted.
    /// </summary>
    public float endTime;
    /// <summary>
    /// Full emission values captured in Awake, indexed like the active emitter array; for
    /// ParticleSystem entries only maxNums is filled and minNums stays zero.
    /// </summary>
    private float[] minNums;
    private float[] maxNums;
    private AudioSource weatherSound;
    /// <summary>
    /// Set from outside to run the fade-in; Update clears it once the first emitter reaches its
    /// target, and it is checked before ending, so it wins if both are set.
    /// </summary>
    public bool starting;
    public bool ending;
    /// <summary>
    /// Seconds counted after the first emitter's rate reaches zero; reset by WeatherStart and when
    /// the object deactivates.
    /// </summary>
    public float endTimeDelay;

    // Use this for initialization
    void Awake()
    {      
            weatherSound = GetComponent<AudioSource>();
        // The rates read here are the ones set on the emitters before any fade runs, and they
        // become the fade targets.
        if (emitters.Length > 0)
        {
            minNums= new float[emitters.Length];
            maxNums = new float[emitters.Length];

            for (int i = 0; i < emitters.Length; i++)
            {
                minNums[i] = emitters[i].minEmission;
                maxNums[i] = emitters[i].maxEmission;
            }
        }
        else {
            minNums = new float[emitters2.Length];
            maxNums = new float[emitters2.Length];

            for (int i = 0; i < emitters2.Length; i++)
            {
                maxNums[i] = emitters2[i].emission.rateOverTimeMultiplier;
            }
        }
    }

   public  void WeatherStart() {
        if (emitters.Length > 0)
        {
            for (int i = 0; i < emitters.Length; i++)
            {
                
                emitters[i].minEmission = 0;
                emitters[i].maxEmission = 0;
            }
        }
        else {
            for (int i = 0; i < emitters2.Length; i++)
            {
                // emission returns a struct, so C# rejects assigning rateOverTimeMultiplier on the
                // returned value directly; the setter is called through reflection on a boxed copy
                // instead, and the module passes the value on to its particle system.
                System.Type t =emitters2[i].emission.GetType();
                PropertyInfo p = t.GetProperty("rateOverTimeMultiplier");
                p.SetValue(emitters2[i].emission, 0, null);
            }
        }
        if (weatherSound != null)
        {
            weatherSound.volume = 0;
        }
        endTimeDelay = 0;
    }
	// Update is called once per frame
	void Update () {

        if (starting)
        {
            if (emitters.Length > 0)
            {
                for (int i = 0; i < emitters.Length; i++)
                {
                    emitters[i].minEmission += minNums[i] * Time.deltaTime / startTime;
                    emitters[i].maxEmission += maxNums[i] * Time.deltaTime / startTime;
                }
                // Completion is judged on element 0 only, and the last step can overshoot the
                // target by up to one frame's increment.
                if (emitters[0].maxEmission >= maxNums[0])
                {
                    starting = false;
                    
                }
            }
            else {
                for (int i = 0; i < emitters2.Length; i++)
                {
                    System.Type t = emitters2[i].emission.GetType();
                    PropertyInfo p = t.GetProperty("rateOverTimeMultiplier");
                    float a = emitters2[i].emission.rateOverTimeMultiplier;
                    a += maxNums[i] * Time.deltaTime / startTime;
                    p.SetValue(emitters2[i].emission, a, null);

                }
                if (emitters2[0].emission.rateOverTimeMultiplier >= maxNums[0])
                {
                    starting = false;

                }
            }
            if (weatherSound != null)
            {
                // Volume rises at 1/startTime per second, so it reaches 1 about when the emission
                // reaches its target.
                weatherSound.volume += Time.deltaTime / startTime;
            }
        }
        else if (ending) {
            
                if (emitters.Length > 0)
                {
                    for (int i = 0; i < emitters.Length; i++)
                    {
                        emitters[i].minEmission -= minNums[i] * Time.deltaTime / endTime;
                        emitters[i].maxEmission -= maxNums[i] * Time.deltaTime / endTime;

                    }
                }
                else {
                    for (int i = 0; i < emitters2.Length; i++)
                    {
                        System.Type t = emitters2[i].emission.GetType();
                        PropertyInfo p = t.GetProperty("rateOverTimeMultiplier");
                        float a = emitters2[i].emission.rateOverTimeMultiplier;
                        a -=  maxNums[i] * Time.deltaTime / endTime;
                        p.SetValue(emitters2[i].emission, a, null);

                    }
                }
            if (weatherSound != null)
            {
                weatherSound.volume -= Time.deltaTime / endTime;
            }
            // Either array's first element at or below zero starts the three-second delay; the
            // decrements above keep running during it, so rates and volume keep falling below zero
            // until deactivation.
            if ((emitters.Length>0 && emitters[0].maxEmission <= 0)||
                (emitters2.Length > 0 && emitters2[0].emission.rateOverTimeMultiplier <=0))
            {
                endTimeDelay += Time.deltaTime;
                if (endTimeDelay > 3f)
                {
                    endTimeDelay = 0;
                    ending = false;
                    // Deactivating the GameObject stops further Update calls.
                    gameObject.SetActive(false);
                }
            }           
        }
		
	}
}
