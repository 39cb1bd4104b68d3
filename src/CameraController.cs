/*
 * Moves the object this script sits on, which must also carry a Camera, from keyboard input each
 * frame. W/S and A/D pan it up, down and sideways within fixed limits, and I/O change its
 * orthographic size.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public float m_cameraSpeed = 2f;
	public float m_zoomSpeed = 5f;

    // Use this for initialization
    void Start () {
		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () {
		float dt = Time.deltaTime;
		Vector3 pos = gameObject.transform.position;
		float nexty = pos.y;
		if(Input.GetKey(KeyCode.W))
		{
			// Y is held between -1 and 4. With dt 0.02 and speed 2 the step is 0.04 units.
			nexty = Mathf.Min(nexty + dt * m_cameraSpeed, 4f);
			gameObject.transform.position = new Vector3(pos.x, nexty, pos.z);
		}else if(Input.GetKey(KeyCode.S))
		{
			nexty = Mathf.Max(nexty - dt * m_cameraSpeed, -1f);
			gameObject.transform.position = new Vector3(pos.x, nexty, pos.z);
		}


		if(Input.GetKey(KeyCode.A))
		{
			float next = Mathf.Max(pos.x - dt * m_cameraSpeed, -15f);
			// Uses nexty rather than pos.y so that a vertical move made earlier in the same frame
			// is kept.
			gameObject.transform.position = new Vector3(next, nexty, pos.z);
		}else if(Input.GetKey(KeyCode.D))
		{
			float next = Mathf.Min(pos.x + dt * m_cameraSpeed, 15f);
			gameObject.transform.position = new Vector3(next, nexty, pos.z);
		}

        // Zoom is scaled by deltaTime, so its rate per second does not depend on frame rate.
        if(Input.GetKey(KeyCode.I))
        {
            GetComponent<Camera>().orthographicSize -= Time.deltaTime * m_zoomSpeed;
        }else if(Input.GetKey(KeyCode.O))
        {
            GetComponent<Camera>().orthographicSize += Time.deltaTime * m_zoomSpeed;
        }

	}
}
