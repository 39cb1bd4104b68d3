using UnityEngine;

public class AdjustPos : MonoBehaviour {
    public bool stopped = false;
    public float upSpeed = 0;

	// Update is called once per frame
	void Update () {
        if(!stopped)
        {
            // NGUI RealTime is unscaled, so the object keeps rising while timeScale is zero.
            transform.position += new Vector3(0, upSpeed * RealTime.deltaTime, 0);
        }
	}
}
