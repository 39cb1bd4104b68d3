/*
 * Each frame, activates the target only while NGUI reports this object as hovered.
 */
using UnityEngine;

public class ShowOnHover : MonoBehaviour
{
	public GameObject showTarget;

	private void Update()
	{
		if (UICamera.hoveredObject == base.gameObject)
		{
			showTarget.SetActive(true);
		}
		else
		{
			showTarget.SetActive(false);
		}
	}
}
