/*
 * Keeps a building button's hover label and AddInfo marker in step each frame and passes releases
 * to BuildingController. The name child shows only while hovered. AddInfo also stays on for
 * building 7 whenever the stored weapons, armors and decorations exceed maxItemNum. LateUpdate
 * refreshes the controller's button once, on the first frame.
 */
using UnityEngine;

public class CampBuildingButton : MonoBehaviour {
	
	public BuildingController buildingController;

	public bool inited;
	
	void Update()
	{
		int tempTotalNum = RePlayer.Instance.PlayerData.weapons.Count + RePlayer.Instance.PlayerData.armors.Count + RePlayer.Instance.PlayerData.decorations.Count;
		if (UICamera.hoveredObject == gameObject)
		{
			transform.Find ("name").gameObject.SetActive (true);
		}
		else
		{
			transform.Find ("name").gameObject.SetActive (false);
		}
		// For example, 40 stored items with maxItemNum 35 keeps AddInfo shown on building 7 with
		// no hover.
		if (UICamera.hoveredObject == gameObject || (buildingController.buildingID == 7 
													 && tempTotalNum  > RePlayer.Instance.PlayerData.maxItemNum)) 
		{
			if (transform.Find ("AddInfo").gameObject.activeInHierarchy == false)
			{
				transform.Find ("AddInfo").gameObject.SetActive (true);
			}
		} 
		else if (UICamera.hoveredObject != gameObject 
				 && (buildingController.buildingID != 7  
					|| tempTotalNum  <= RePlayer.Instance.PlayerData.maxItemNum)
				 )
		{
			if (transform.Find ("AddInfo").gameObject.activeInHierarchy == true)
			{
				transform.Find ("AddInfo").gameObject.SetActive (false);
			}
		}
	}

	void LateUpdate()
	{
		if (inited == false) {
			inited = true;
			buildingController.RefreshBuildingButton ();
		}
	}
	
	void OnPress(bool bPress)
	{
		// Only the release of a press triggers the building action.
		if (!bPress)
		{
			buildingController.BuildingButtonPressed ();
		}
	}
}
