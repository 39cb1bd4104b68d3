using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class ConstForce : MonoBehaviour 
{ 
	public float speed;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Applies to every SmokePlume here, following the object's current facing.
		foreach(var smoke in GetComponents<SmokePlume>())
			smoke.ConstantForce = transform.forward*speed;
	}
}
