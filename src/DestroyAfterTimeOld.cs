/*
 * Destroys its GameObject once the accumulated time exceeds lifeTime; stopped pauses the count,
 * and useRealTime counts unscaled RealTime instead of scaled time.
 */
using UnityEngine;

public class DestroyAfterTimeOld : MonoBehaviour {
    public bool stopped;
    public float lifeTime;
    public float countTime;
    public bool useRealTime;
	
	// Update is called once per frame
	void Update ()
    {
        if (!stopped)
        {
            countTime += useRealTime ? RealTime.deltaTime : Time.deltaTime;
            if (countTime > lifeTime)
            {
                Destroy(gameObject);
            }
        }
	}
}
