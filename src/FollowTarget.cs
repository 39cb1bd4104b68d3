/*
 * Each frame keeps this object at followTarget's position plus offSet. It destroys itself once the
 * target is null, or once the target is inactive unless noAutoDestroy is set.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour
{
	public GameObject followTarget;
	public Vector3 offSet;
	public bool noAutoDestroy;

	void Update ()
	{
		if(followTarget!=null)
		{
			if(!followTarget.activeInHierarchy && !noAutoDestroy)
			{
				Destroy(gameObject);
			}
			else
			{
				transform.position = followTarget.transform.position + offSet;
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
