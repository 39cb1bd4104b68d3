/*
 * Gives each dead villager a random left or right facing and a size from 0.7 to 1.
 */
using UnityEngine;

public class DeadVillager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The integer overload excludes 2, so the result is 0 or 1 and the x sign flips half the
        // time.
        transform.localScale = new Vector3((Random.Range(0, 2) == 0 ? 1 : -1), 1, 1);
        transform.localScale *= Random.Range(.7f, 1f);
	}
}
