/*
 * DestroyStep removes this footstep object when called.
 */
using UnityEngine;

public class FootStep : MonoBehaviour
{
	public void DestroyStep()
	{
		Destroy(gameObject);
	}
}
