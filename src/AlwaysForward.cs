using UnityEngine;


public class AlwaysForward : MonoBehaviour 
{ 
	public float Speed;

	public float yRotation;
	
	// Update is called once per frame
	void Update () {
		
		// Speed and yRotation apply per frame, so motion scales with frame rate.
		transform.position = transform.position + transform.forward * Speed;
		transform.Rotate(Vector3.up, yRotation);

	}
}
