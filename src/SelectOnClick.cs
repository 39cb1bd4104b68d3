/*
 * When clicked, makes the assigned GameObject NGUI's selected object, if set.
 */
using UnityEngine;

public class SelectOnClick : MonoBehaviour
{
	public GameObject onClick;

	private void OnClick()
	{
		if (onClick != null)
		{
			UICamera.selectedObject = onClick;
		}
	}
}
