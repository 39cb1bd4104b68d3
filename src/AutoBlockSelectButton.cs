/*
 * On PS4 only (otherwise destroyed), clears the controller selection one frame after enabling and
 * restores the saved selection on disable.
 */
using UnityEngine;

public class AutoBlockSelectButton : MonoBehaviour {
	public GameObject lastSelect;
	public bool saveSelect;
	// Use this for initialization
	void Awake () {
		if (PlayerPrefs.GetString ("Platform") != "PS4") {
			Destroy (this);
		}
	}

	void Update()
	{
		if (saveSelect) {
			saveSelect = false;
			lastSelect = UICamera.selectedObject;
			UICamera.selectedObject = null;
		}
	}

	void OnEnable () {		
		saveSelect = true;
	}

	void OnDisable()
	{
		UICamera.selectedObject = lastSelect;
	}
}
