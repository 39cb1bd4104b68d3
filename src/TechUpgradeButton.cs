/*
 * Buys the next level of a technology whose index is the parent object's numeric name, charging
 * its cost and raising the level.
 */
using UnityEngine;

public class TechUpgradeButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick(){
		// The cost is computed from the tech's craftResource and the player's current level, so it
		// is charged before AddPlayerTechLv raises that level.
		RePlayer.Instance .CostItem (TechController.Instance.GetTechCost ( ReGameDataController .Instance .reTechData [int.Parse(transform .parent.name) ].craftResource ,RePlayer .Instance .PlayerData .technologyLv [int.Parse(transform .parent.name) ]));
		RePlayer.Instance .AddPlayerTechLv (int.Parse(transform .parent.name));
		
		NGUITools .PlaySound (Resources .Load ("Sound/Shock")as AudioClip,0.5f );
	}
}
