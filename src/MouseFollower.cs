/*
 * While the left mouse button is held, this moves the object to the cursor just past the main
 * camera's near plane and lets each listed trail emit; otherwise it stops every listed trail from
 * emitting.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;
using System.Collections.Generic;

public class MouseFollower : MonoBehaviour 
{
	public List<TrailRenderer_Base> Trails;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		if(Input.GetMouseButton(0))
		{
			Trails.ForEach(a=>a.Emit = true);
			
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,Camera.main.nearClipPlane+.01f));
		}
		else
		{
			Trails.ForEach(a=>a.Emit = false);
		}
	}
}
