/*
 * Relays a click on this object to the linked BuildingController's upgrade handler.
 */
using UnityEngine;

public class BuildingUpgradeButton : MonoBehaviour {

	public BuildingController buildingController;

	void OnClick()
	{
		buildingController.UpgradeBuildingButtonClicked ();
	}

}
