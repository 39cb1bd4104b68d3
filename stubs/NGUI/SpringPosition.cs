// Stand-in for NGUI's SpringPosition: eases the object's local position toward a target each
// frame, faster with a higher strength, and disables itself once there.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool ignoreTimeScale = false;

	void Update ()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		Vector3 pos = transform.localPosition;
		// Each frame covers the share 1 - e^(-strength * delta) of the distance left.
		pos = Vector3.Lerp(pos, target, 1f - Mathf.Exp(-strength * delta));
		if ((target - pos).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}

	/// <summary>
	/// Starts the spring of the object (added if missing) toward the local position.
	/// </summary>
	static public SpringPosition Begin (GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}
