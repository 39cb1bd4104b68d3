/*
 * Records the run distance each time CarFightController's totalLength passes the last recorded
 * point by 0.3 times trackScale.
 */
using UnityEngine;

public class CarTrackCreater : MonoBehaviour {
	
	public float trackScale;

	public GameObject CarTrackPrefab;

	public float lastCreateTotalLength;

	// Update is called once per frame
	void Update () {
		if (CarFightController.Instance.totalLength >= lastCreateTotalLength + 0.3f * trackScale) {
			lastCreateTotalLength = CarFightController.Instance.totalLength;
		}
	}
}
