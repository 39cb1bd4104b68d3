/*
 * On enable or disable, makes the matching assigned GameObject NGUI's selected object, when one is
 * set.
 */
using UnityEngine;

public class SelectOnActive : MonoBehaviour
{
	public GameObject onEnable;
	public GameObject onDisable;

	private void OnEnable()
	{
		if (onEnable != null)
		{
			UICamera.selectedObject = onEnable;
		}
	}

	private void OnDisable()
	{
		if (onDisable != null)
		{
			UICamera.selectedObject = onDisable;
		}
	}
}
