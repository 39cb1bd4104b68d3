using UnityEngine;

/// <summary>
/// No behaviour; it only serves as a component on the tactic panel.
/// </summary>
public class TacticUI : MonoBehaviour {
		

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
