/*
 * Each frame places this object at the mouse's world point under the UI camera, plus offset.
 */
using UnityEngine;

public class FollowMouseObj : MonoBehaviour {
	public Vector3 offset;
	void Update () {
		transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition) + offset;
	}
}
