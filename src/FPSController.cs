using UnityEngine;


public class FPSController : MonoBehaviour 
{ 
	
	public Animator CamAnimator;
	
	public Animator WeaponAnimator;
	
	public float moveSpeed;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
		// Running and Fire must exist as bool parameters on these animators.
		CamAnimator.SetBool("Running",Input.GetKey(KeyCode.W));
		WeaponAnimator.SetBool("Fire",Input.GetKey(KeyCode.Space));
		
		// Holding W moves forward at moveSpeed units per second.
		if(Input.GetKey(KeyCode.W))
			transform.position = transform.position + transform.forward * moveSpeed * Time.deltaTime;
	}
}
