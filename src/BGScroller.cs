using UnityEngine;

public class BGScroller : MonoBehaviour {
    public float scrollSpeed;
    public float tileSizeZ;

    Vector3 startPosition;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}

	// Update is called once per frame
	void Update () {
		// The offset wraps between 0 and tileSizeZ, so the background moves left and jumps back to
		// its start every tile.
		float newPosition = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.left * newPosition;
	}
}
