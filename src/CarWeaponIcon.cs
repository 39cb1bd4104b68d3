using UnityEngine;

/// <summary>
/// Icon for a car weapon, either a recipe to mount or a mounted slot, like CarPartIcon; Update
/// redraws its art, rarity colour, cost, lock and new-marker every frame from carWeaponData.
/// </summary>
public class CarWeaponIcon : MonoBehaviour
{

	public CarWeaponData carWeaponData;

	public CarPartAndWeaponUnlockData targetRecipe;

	public CarPartIconType carWeaponIconType;

	// Update is called once per frame
	void Update ()
	{
		if (this.carWeaponData != null && this.carWeaponData.name != null && this.carWeaponData.name != string.Empty) {
			if (this.carWeaponIconType == CarPartIconType.recipe){
				// The active slot's name is "CarWeapon" plus its index into carWeapons; a recipe
				// identical in name and level to that slot's weapon is dimmed and made
				// unclickable.
				CarWeaponData slotWeapon = GetActiveSlotWeapon();
				if (slotWeapon != null && slotWeapon.name == this.carWeaponData.name && slotWeapon.lv == this.carWeaponData.lv){
					this.GetComponent<UISprite>().alpha = 0.5f;
					this.GetComponent<BoxCollider>().enabled = false;
				}else{
					this.GetComponent<UISprite>().alpha = 1.0f;
					this.GetComponent<BoxCollider>().enabled = true;
				}
			}else{
				this.GetComponent<UISprite>().alpha = 1.0f;
			}

			this.transform.Find ("Icon").GetComponent<UISprite> ().spriteName = carWeaponData.name;

			// Setting the colour overwrites alpha, so the dimming chosen above is kept around it.
			float alpha = this.GetComponent<UISprite>().alpha;

			// Rarity colours are indexed by level plus one, so level 0 uses rareData[1].
			this.GetComponent<UISprite>().color = ReGameController.Instance.rareData[carWeaponData.lv + 1].rareColor;

			this.GetComponent<UISprite>().alpha = alpha;

			if (this.transform.Find("RecipeIcon") != null){
				this.transform.Find("RecipeIcon").GetComponent<UISprite>().alpha = 0;
			}

			if (this.transform.Find ("UpgradeCost") != null) {
				if (this.carWeaponIconType == CarPartIconType.recipe) {
					if (RePlayer.Instance.HaveItem (new GetResource (0, carWeaponData.costMoney))) {
						this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().color = GlobalData.PositiveColor;
					} else {
						this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().color = GlobalData.NegativeColor;
					}
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().alpha = 1;
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().text = carWeaponData.costMoney.ToString ();
				} else {
					this.transform.Find ("UpgradeCost").GetComponent<UILabel> ().alpha = 0;
				}
			}

			if (this.transform.Find ("Lock") != null) {
				// Weapons above the operating room level show the lock; the same check blocks
				// mounting in OnPress.
				if (this.carWeaponData.lv > ReGameController.Instance.worldData.campBuildingLv[3]) {
					if (!this.transform.Find("Lock").gameObject.activeInHierarchy){
						this.transform.Find("Lock").gameObject.SetActive(true);
					}
				} else {
					if (this.transform.Find("Lock").gameObject.activeInHierarchy){
						this.transform.Find("Lock").gameObject.SetActive(false);
					}
				}
			}

			if (this.carWeaponIconType == CarPartIconType.recipe && this.transform.Find ("New") != null) {
				if (targetRecipe != null && targetRecipe.recipe != string.Empty){
					if (this.transform.Find ("New").gameObject.activeInHierarchy != !targetRecipe.seen){
						this.transform.Find ("New").gameObject.SetActive (!targetRecipe.seen);
					}
				}
			}
		} else {
			// With no weapon data the whole icon is hidden.
			this.GetComponent<UISprite>().alpha = 0;
		}
	}

	/// <summary>
	/// The weapon mounted in the slot the build list was opened for, or null when no weapon slot
	/// is open or it is empty.
	/// </summary>
	private CarWeaponData GetActiveSlotWeapon()
	{
		if (CarUIController.Instance.activeCarPart == null || !CarUIController.Instance.activeCarPart.name.Contains("CarWeapon"))
		{
			return null;
		}
		int slot = int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarWeapon", string.Empty));
		if (slot >= RePlayer.Instance.PlayerData.carData.carWeapons.Count)
		{
			return null;
		}
		return RePlayer.Instance.PlayerData.carData.carWeapons[slot];
	}

	void OnHover (bool isOver)
	{
		// Hovering a recipe marks it seen, which hides its "New" marker on the next Update.
		if (this.carWeaponIconType == CarPartIconType.recipe && targetRecipe != null && targetRecipe.recipe != string.Empty) {
			targetRecipe.seen = true;
		}
	}

	void OnPress (bool bpress)
	{
		if (bpress) {
			// Only the left button acts; any other press plays the error sound.
			if (Input.GetMouseButtonDown (0)) {
				if (this.carWeaponIconType == CarPartIconType.recipe) {
					if (CarUIController.Instance.activeCarPart != null && CarUIController.Instance.activeCarPart.name.Contains("CarWeapon")) {
						if (carWeaponData.lv > ReGameController.Instance.worldData.campBuildingLv[3]) {
							ReGameController.Instance.ShowTextOnMouse ("卡车等级不足，无法装配");
							NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
							return;
						}

						if (!RePlayer.Instance.HaveItem (new GetResource (0, carWeaponData.costMoney))) {
							ReGameController.Instance.ShowTextOnMouse ("资金不足，无法装配");
							NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
							return;
						}

						RePlayer.Instance.PlayerData.carData.EquipCarWeapon (carWeaponData, int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarWeapon", string.Empty)));

						NGUITools.PlaySound (Resources.Load ("Sound/MachineBig") as AudioClip);

						CarUIController.Instance.CloseBuildList ();

						// Money is taken only after the level and funds checks pass and the
						// weapon is mounted.
						RePlayer.Instance.CostItem (new GetResource (0, carWeaponData.costMoney));
					}
				} else if (this.carWeaponIconType == CarPartIconType.equiped) {
					CarUIController.Instance.CarPartButtonClicked(this.transform.parent.gameObject);
				}
			} else {
				NGUITools.PlaySound (Resources.Load ("Sound/WrongClick") as AudioClip);
			}
		}
	}
}
