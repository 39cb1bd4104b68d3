/*
 * Deactivates its GameObject after lifeTime seconds of scaled time, zeroing the counter first so a
 * later re-enable counts afresh.
 */
using UnityEngine;

public class DisableAfterTime : MonoBehaviour {
    public float lifeTime;
    public float countTime;

    // Update is called once per frame
    void Update()
    {
        countTime += Time.deltaTime;
        if (countTime > lifeTime)
        {
            countTime = 0;
            gameObject.SetActive(false);
        }
    }
}
