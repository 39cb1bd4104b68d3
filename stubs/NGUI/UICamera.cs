// Stand-in for NGUI's UICamera: the interface camera and the pointer state (hovered and selected
// objects). Nothing is rendered, so the host and the tests set hoveredObject; a raycast sees it.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The interface object under the pointer.
	/// </summary>
	static public GameObject hoveredObject;

	/// <summary>
	/// The object that has the keyboard focus.
	/// </summary>
	static public GameObject selectedObject;

	/// <summary>
	/// The camera of the first UICamera in the scene, else the main camera.
	/// </summary>
	static public Camera mainCamera
	{
		get
		{
			UICamera uiCam = Object.FindObjectOfType<UICamera>();
			Camera cam = uiCam != null ? uiCam.GetComponent<Camera>() : null;
			return cam != null ? cam : Camera.main;
		}
	}

	/// <summary>
	/// Whether an interface object is under the given screen position.
	/// </summary>
	static public bool Raycast (Vector3 inPos)
	{
		return hoveredObject != null && hoveredObject.activeInHierarchy;
	}
}
