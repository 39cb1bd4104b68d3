/*
 * Drives one car-part icon in the car UI: each frame it reads carPartData and the player's state
 * to set dimming, rarity tint, the cost label, and the lock and new markers, and on click it
 * equips the part. Recipe icons compare themselves with the slot CarUIController marks active and
 * charge money on equip, while equipped icons pass the click on to CarUIController. Hovering marks
 * a recipe as seen, which the next Update shows by hiding its new marker.
 */
using UnityEngine;

public class CarPartIcon : MonoBehaviour
{
	
	public CarPartData carPartData;

	public CarPartAndWeaponUnlockData targetRecipe;

	public CarPartIconType carPartIconType;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (this.carPartData != null && this.carPartData.name != null && this.carPartData.name != string.Empty) {
			if (this.carPartIconType == CarPartIconType.recipe){
				// The slot index comes from the active object's name: for CarPart2 the prefix is
				// stripped to parse 2, and the icon dims only if the player has more than 2 parts
				// and part 2 matches this icon's name and lv, so the recipe already fitted there
				// cannot be picked again.
				if (CarUIController.Instance.activeCarPart != null
					&& CarUIController.Instance.activeCarPart.name.Contains("CarPart")
					&& RePlayer.Instance.PlayerData.carData.carParts.Count > int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarPart", string.Empty))
					&& RePlayer.Instance.PlayerData.carData.carParts[int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarPart", string.Empty))] != null
					&& RePlayer.Instance.PlayerData.carData.carParts[int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarPart", string.Empty))].name == this.carPartData.name
					&& RePlayer.Instance.PlayerData.carData.carParts[int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarPart", string.Empty))].lv == this.carPartData.lv){
					
					this.GetComponent<UISprite>().alpha = 0.5f;

					// The collider is disabled while dimmed and enabled again once the recipe
					// no longer matches the active slot.
					this.GetComponent<BoxCollider>().enabled = false;
				}else{
					this.GetComponent<UISprite>().alpha = 1.0f;
					this.GetComponent<BoxCollider>().enabled = true;
				}
			}else{
				// Non-recipe icons always show at full opacity, and their collider is left as it
				// is.
				this.GetComponent<UISprite>().alpha = 1.0f;
			}

			this.transform.Find ("Icon").GetComponent<UISprite> ().spriteName = carPartData.name;

			// Assigning color also sets alpha, so the opacity chosen above is saved here and put
			// back after tinting.
			float alpha = this.GetComponent<UISprite>().alpha;

			// The rarity index is offset by one from lv, so a part at lv 0 uses rareData[1].
			this.GetComponent<UISprite>().color = ReGameController.Instance.rareData[carPartData.lv + 1].rareColor;

			this.GetComponent<UISprite>().alpha = alpha;

			if (this.transform.Find("RecipeIcon") != null){
				this.transform.Find("RecipeIcon").GetComponent<UISprite>().alpha = 0;
			}

			if (this.transform.Find ("UpgradeCost") != null) {
				if (this.carPartIconType == CarPartIconType.recipe) {
					// Resource 0 is used as money here and in OnPress, and the label takes the
					// positive colour only when the player holds costMoney of it.
					if (RePlayer.Instance.HaveItem (new GetResource (0, carPartData.costMoney))) {
						this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().color = GlobalData.PositiveColor;
					} else {
						this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().color = GlobalData.NegativeColor;
					}
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().alpha = 1;
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().text = carPartData.costMoney.ToString ();
				} else {
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().alpha = 0;
				}
			}

			if (this.transform.Find ("Lock") != null) {
				// A part is locked when its lv is above campBuildingLv[3], for example lv 3
				// against building level 2; OnPress applies the same gate.
				if (this.carPartData.lv > ReGameController.Instance.worldData.campBuildingLv[3]) {
					if (!this.transform.Find("Lock").gameObject.activeInHierarchy){
						this.transform.Find("Lock").gameObject.SetActive(true);
					}
				} else {
					if (this.transform.Find("Lock").gameObject.activeInHierarchy){
						this.transform.Find("Lock").gameObject.SetActive(false);
					}
				}
			}

			if (this.carPartIconType == CarPartIconType.recipe && this.transform.Find ("New") != null) {
				if (targetRecipe != null && targetRecipe.recipe != string.Empty){
					// SetActive is called only when the marker's current state differs from !seen.
					if (this.transform.Find ("New").gameObject.activeInHierarchy != !targetRecipe.seen){
						this.transform.Find ("New").gameObject.SetActive (!targetRecipe.seen);
					}
				}
			}
		} else {
			// Without usable data the whole icon is hidden.
			this.GetComponent<UISprite>().alpha = 0;
		}
	}

	void OnHover (bool isOver)
	{
		// Any hover event, entering or leaving, marks the recipe seen.
		if (this.carPartIconType == CarPartIconType.recipe && targetRecipe != null && targetRecipe.recipe != string.Empty) {
			targetRecipe.seen = true;
		}
	}

	void OnPress (bool bpress)
	{
		if (bpress) {
			// Only a left-button press is acted on, and any other press just plays the wrong-click
			// sound.
			if (Input.GetMouseButtonDown (0)) {
				if (this.carPartIconType == CarPartIconType.recipe) {
					if (CarUIController.Instance.activeCarPart != null) {
						// Level is checked before money, so a part that is both locked and
						// unaffordable reports only the level message.
						if (carPartData.lv > ReGameController.Instance.worldData.campBuildingLv[3]) {
							ReGameController.Instance.ShowTextOnMouse ("卡车等级不足，无法装配");
							NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
							return;
						}

						if (!RePlayer.Instance.HaveItem (new GetResource (0, carPartData.costMoney))) {
							ReGameController.Instance.ShowTextOnMouse ("资金不足，无法装配");
							NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
							return;
						}

						// Both failure checks return before anything changes, and money is taken
						// last, after equipping and closing the list.
						RePlayer.Instance.PlayerData.carData.EquipCarPart (carPartData);

						NGUITools.PlaySound (Resources.Load ("Sound/MachineBig") as AudioClip);

						CarUIController.Instance.CloseBuildList ();

						RePlayer.Instance.CostItem (new GetResource (0, carPartData.costMoney));
					}
				} else if (this.carPartIconType == CarPartIconType.equiped) {
					// Equipped icons forward their parent object to CarUIController as the clicked
					// button.
					CarUIController.Instance.CarPartButtonClicked(this.transform.parent.gameObject);
				}
			} else {
				NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
			}
		}
	}
}
