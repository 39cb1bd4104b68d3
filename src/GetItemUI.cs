using UnityEngine;

/// <summary>
/// An item icon that shows where an item was gained, then flies to the UI element that counts it
/// (target) and is gone on arrival. It runs on real time, so it still flies while the game is
/// slowed or paused.
/// </summary>
public class GetItemUI : MonoBehaviour
{
	public GameObject target;

	// Seconds the icon stays where it appeared before it flies.
	public float stayTime = 0.5f;
	// Seconds the flight takes.
	public float flyTime = 0.6f;

	private float timeCount;
	private Vector3 startPos;

	void Start()
	{
		startPos = transform.position;
	}

	void Update()
	{
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}
		timeCount += RealTime.deltaTime;
		if (timeCount < stayTime)
		{
			startPos = transform.position;
			return;
		}
		// Eases in, so the icon speeds up as it nears the target.
		float t = Mathf.Clamp01((timeCount - stayTime) / flyTime);
		transform.position = Vector3.Lerp(startPos, target.transform.position, t * t);
		if (t >= 1f)
		{
			Destroy(gameObject);
		}
	}
}
