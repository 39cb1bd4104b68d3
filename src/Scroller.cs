/*
 * Makes this object follow m_movingCam as a parallax layer, offset from its starting spot.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

	public GameObject m_movingCam;
	public float m_scrollingSpeed = 1f;
	private Vector3 m_starPosition;

	// Use this for initialization
	void Start () {
		m_starPosition = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_movingCam != null)
		{
			// The speed scales the camera's x and y. At 1 the layer moves with the camera and at
			// 0.5 it moves half as far. Z keeps its current value.
			gameObject.transform.position = new Vector3(m_starPosition.x + m_movingCam.transform.position.x * m_scrollingSpeed, m_starPosition.y + m_movingCam.transform.position.y * m_scrollingSpeed, gameObject.transform.position.z);
		}
	}
}
