/*
 * Shows one hover tooltip for inventory items, heroes, medicines, food and car parts or weapons,
 * and keeps it next to whatever is being described. Each frame Update picks a target: an object
 * forced through needSpeShowObj comes first, otherwise the object under the UI camera's cursor,
 * matched against a fixed chain of icon components. For a new target it hides every panel with
 * SetAllDisactive, then one Show method fills a single panel and points Back at that panel's
 * background sprite. RefreshPosition reads Back's size to place the tooltip beside the target
 * while describePosDirty is set. For equip-type weapon, armor and decoration icons, the weapon and
 * armor methods and the decoration method call themselves once on clone panels built in Start, so
 * the hero's currently worn items appear alongside.
 */
using UnityEngine;

public class QuickDetail : MonoBehaviour {

	
	/// <summary>
	/// Background sprite of the panel currently shown. Each Show method reassigns it, and
	/// RefreshPosition reads its width and height, so it must be set before the first reposition.
	/// </summary>
	public UISprite Back = null;
	
	public GameObject weaponDetail = null;
	/// <summary>
	/// Second weapon panel built in Start. It shows the weapon the selected hero wears next to the
	/// hovered one.
	/// </summary>
	GameObject weaponDetailClone = null;

	public GameObject armorDetail = null;
	GameObject armorDetailClone = null;

	public GameObject decorationDetail = null;
	/// <summary>
	/// Holds two panels, matching the two decoration slots that ShowDecorationQuickDetail loops
	/// over. The worn decorations other than the hovered one are drawn into these.
	/// </summary>
	GameObject[] decorationDetailClone = null;

	public GameObject foodDetail = null;
	public GameObject heroDetail = null;
	public UILabel HeroName = null;
	public UILabel HeroJob = null;
	public UILabel HeroTip = null;
	/// <summary>
	/// Filled in parallel with hero.totalAttri by index, so it needs at least as many entries as
	/// that list.
	/// </summary>
	public UILabel[] HeroAttri = null;
	public UISprite HeroBack = null;

	public GameObject medDetail = null;
	public UILabel MedName = null;
	public UILabel MedNums = null;
	public UISprite MedBack = null;

	public GameObject carPartDetail = null;
	public GameObject carWeaponDetail = null;

	/// <summary>
	/// Object being described, or null when the tooltip is hidden. The hover branch of Update
	/// compares the hovered object against this to avoid refilling the panel on every frame.
	/// </summary>
	public GameObject nowShowObject = null;

	/// <summary>
	/// While true, Update repositions the tooltip each frame. Each Show path in Update sets it
	/// again.
	/// </summary>
	public bool describePosDirty = false;
	/// <summary>
	/// Counts the dirty frames. At 120 the repositioning stops and the tooltip stays where it was
	/// last placed.
	/// </summary>
	public int refreshTimeCount = 0;

	public GameObject heroList = null;
	public GameObject enemyList = null;

	/// <summary>
	/// Set from outside this class. While it is non-null it overrides hover handling, and Update
	/// rebuilds the panel for it on every frame rather than only when the target changes.
	/// </summary>
	public GameObject needSpeShowObj = null;

	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one returned. Awake runs before any
	/// Start, which lets other scripts' Start methods use Instance.
	/// </summary>
	static QuickDetail _instance;
	public static QuickDetail Instance{
		get{
			return _instance;
		}
	}
	void Awake(){

		_instance = this;
	}

	// Use this for initialization
	void Start () {
		// Each clone is parented under this object with unit scale and shifted left by the
		// original panel's Back width minus one, so its edge overlaps by one unit. For example, a
		// width of 300 gives a local x of -299.
		weaponDetailClone = (GameObject)Object.Instantiate(weaponDetail,Vector3.zero,Quaternion.identity);
		weaponDetailClone.transform.parent = gameObject.transform;
		weaponDetailClone.transform.localScale = Vector3.one;
		weaponDetailClone.transform.localPosition = new Vector3(-weaponDetail.transform.Find("Back").GetComponent<UISprite>().width + 1,0f,0f);

		armorDetailClone = (GameObject)Object.Instantiate(armorDetail,Vector3.zero,Quaternion.identity);
		armorDetailClone.transform.parent = gameObject.transform;
		armorDetailClone.transform.localScale = Vector3.one;
		armorDetailClone.transform.localPosition = new Vector3(-armorDetail.transform.Find("Back").GetComponent<UISprite>().width + 1,0f,0f);

		decorationDetailClone = new GameObject[2];
		for (int i = 0; i < decorationDetailClone.Length; i++) {
			decorationDetailClone[i] = (GameObject)Object.Instantiate(decorationDetail,Vector3.zero,Quaternion.identity);
			decorationDetailClone[i].transform.parent = gameObject.transform;
			decorationDetailClone[i].transform.localScale = Vector3.one;
			// The decoration clones stack leftwards, one panel width per slot, with a one-unit
			// overlap at each seam. With a width of 200: i=0 gives -200+1+0 = -199, and i=1 gives
			// -400+1+1 = -398.
			decorationDetailClone[i].transform.localPosition = new Vector3(-(i+1) * decorationDetail.transform.Find("Back").GetComponent<UISprite>().width + 1 + i,0f,0f);
		}
	}


	// Update is called once per frame
	void Update () {
		// Forces the panel visible and repositions it on every dirty frame, so a moving target is
		// followed. After 120 frames the flag and counter reset.
		if(nowShowObject != null && describePosDirty)	{
			refreshTimeCount ++;
			GetComponent<UIPanel>().alpha = 1f;
			RefreshPosition();
			if(refreshTimeCount >= 120){
				describePosDirty = false;
				refreshTimeCount = 0;
			}
		}

		// Forced target. Every frame this hides all panels and sets describePosDirty, so the
		// 120-frame counter restarts its effect continually while the object stays set.
		if(needSpeShowObj != null){
			nowShowObject = needSpeShowObj;
			SetAllDisactive();
			describePosDirty = true;
			//显示单位或者武器itemicon的详情
			if(needSpeShowObj.GetComponent<CarWeaponController>() != null && needSpeShowObj.GetComponent<CarWeaponController>().carWeaponData != null){
				// Car weapons and car heroes are only described when the cursor manager has no
				// chosen fight target source. Otherwise the panels stay hidden, because
				// SetAllDisactive has already run, even though nowShowObject is set.
				if(CursorManager.Instance.nowChooseCarFightTargetSource == null)
					ShowCarWeaponDetail(needSpeShowObj.GetComponent<CarWeaponController>().carWeaponData,false);
			}else if(needSpeShowObj.GetComponent<CarHeroController>() != null  && needSpeShowObj.GetComponent<CarHeroController>().heroData != null){
				if(CursorManager.Instance.nowChooseCarFightTargetSource == null)
					ShowHeroQuickDetail(needSpeShowObj.GetComponent<CarHeroController>().heroData);
			}else if(needSpeShowObj.GetComponent<Hero>() != null && needSpeShowObj.GetComponent<Hero>().heroData != null){
				// Checked last, so an object that also carries a car controller with data is
				// described as that car unit instead.
				ShowHeroQuickDetail(needSpeShowObj.GetComponent<Hero>().heroData);
			}
		}
		else if(UICamera.hoveredObject != null && !HeroList.Instance.draggingHeroIcon){

			// Runs only when the hovered object differs from the shown one. DisableDescribe nulls
			// nowShowObject, so hovering an object that matches nothing re-runs this chain on
			// every frame.
			if(UICamera.hoveredObject != nowShowObject){
				// Remembered so the sound below plays only when the described object actually
				// changes.
				GameObject lastObject = nowShowObject;

				// The first matching component in this chain wins. Each test requires the
				// component to exist, be enabled and carry non-null data. A hero icon also must
				// not be in the dragged state.
				if(UICamera.hoveredObject.GetComponent<WeaponIcon>() != null &&UICamera.hoveredObject.GetComponent<WeaponIcon>().enabled &&  UICamera.hoveredObject.GetComponent<WeaponIcon>().weaponData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowWeaponQuickDetail(weaponDetail,nowShowObject.GetComponent<WeaponIcon>().weaponData);
					describePosDirty = true;
				}
				else if(UICamera.hoveredObject.GetComponent<HeroIcon>() != null &&UICamera.hoveredObject.GetComponent<HeroIcon>().enabled &&  UICamera.hoveredObject.GetComponent<HeroIcon>().heroData != null  && !UICamera.hoveredObject.GetComponent<HeroIcon>().draged){
					//战斗中在头像列表不查看详细信息
					if(FightController.Instance.fightState != FightState.fightStarted){
						// Outside a started fight the hero icon is described normally. During a
						// fight the tooltip is hidden instead.
						nowShowObject = UICamera.hoveredObject;
						SetAllDisactive();
						ShowHeroQuickDetail(nowShowObject.GetComponent<HeroIcon>().heroData);
						describePosDirty = true;
					}else{
						// Hiding nulls nowShowObject, so while the cursor stays on this icon the
						// chain runs again on each frame.
						DisableDescribe();
					}
				}
				else if(UICamera.hoveredObject.GetComponent<ArmorIcon>() != null &&UICamera.hoveredObject.GetComponent<ArmorIcon>().enabled &&  UICamera.hoveredObject.GetComponent<ArmorIcon>().armorData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowArmorQuickDetail(armorDetail,nowShowObject.GetComponent<ArmorIcon>().armorData);
					describePosDirty = true;
				}
				else if(UICamera.hoveredObject.GetComponent<DecorationIcon>() != null &&UICamera.hoveredObject.GetComponent<DecorationIcon>().enabled &&  UICamera.hoveredObject.GetComponent<DecorationIcon>().decorationData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowDecorationQuickDetail(decorationDetail,nowShowObject.GetComponent<DecorationIcon>().decorationData);
					describePosDirty = true;
				}
				else if(UICamera.hoveredObject.GetComponent<FoodIcon>() != null &&UICamera.hoveredObject.GetComponent<FoodIcon>().enabled &&  UICamera.hoveredObject.GetComponent<FoodIcon>().foodData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowFoodQuickDetail(nowShowObject.GetComponent<FoodIcon>().foodData);
					describePosDirty = true;
				}
				else if(UICamera.hoveredObject.GetComponent<MedIcon>() != null &&UICamera.hoveredObject.GetComponent<MedIcon>().enabled &&  UICamera.hoveredObject.GetComponent<MedIcon>().medData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowMedQuickDetail(nowShowObject.GetComponent<MedIcon>().medData);
					describePosDirty = true;
				}
				else if(UICamera.hoveredObject.GetComponent<CarPartIcon>() != null &&UICamera.hoveredObject.GetComponent<CarPartIcon>().enabled && UICamera.hoveredObject.GetComponent<CarPartIcon>().carPartData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					// Any car part icon that is not of the equipped type is treated as a recipe,
					// which makes the Recipe label visible.
					ShowCarPartDetail(UICamera.hoveredObject.GetComponent<CarPartIcon>().carPartData,UICamera.hoveredObject.GetComponent<CarPartIcon>().carPartIconType != CarPartIconType.equiped);
					describePosDirty = true;
				}

				else if(UICamera.hoveredObject.GetComponent<CarWeaponIcon>() != null &&UICamera.hoveredObject.GetComponent<CarWeaponIcon>().enabled && UICamera.hoveredObject.GetComponent<CarWeaponIcon>().carWeaponData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					// The stock count label is shown only for shop-type car weapon icons.
					ShowCarWeaponDetail(UICamera.hoveredObject.GetComponent<CarWeaponIcon>().carWeaponData, UICamera.hoveredObject.GetComponent<CarWeaponIcon>().carWeaponIconType == CarPartIconType.shop);
					describePosDirty = true;
				}else if(UICamera.hoveredObject.GetComponent<ShowWeaponQuickDetail>() != null && UICamera.hoveredObject.GetComponent<ShowWeaponQuickDetail>().enabled && UICamera.hoveredObject.GetComponent<ShowWeaponQuickDetail>().weaponData != null){
					nowShowObject = UICamera.hoveredObject;
					SetAllDisactive();
					ShowWeaponQuickDetail(weaponDetail,nowShowObject.GetComponent<ShowWeaponQuickDetail>().weaponData,0.8f);
					describePosDirty = true;
				}
				else{
					// A hovered object with none of the handled components hides the tooltip.
					DisableDescribe();
				}


				// The click sound plays once per newly described object. It stays silent when the
				// chain ended in DisableDescribe, because nowShowObject is then null.
				if(describePosDirty && nowShowObject != lastObject && nowShowObject != null){
					NGUITools.PlaySound(Resources.Load("Sound/LittleSharp") as AudioClip , 0.1f);
				}



			}
		}else{
			// Reached when nothing is hovered or a hero icon is being dragged. The tooltip is
			// hidden on every such frame.
			DisableDescribe();


		}

	}

	/// <summary>
	/// Places this object at the described object's world position plus an offset. A sprite target
	/// uses the sprite's size, and a collider target uses its collider height. A target with
	/// neither gets a zero offset, so the tooltip sits on it. All pixel sizes are converted to
	/// world units through the scale of the object named "UI Root".
	/// </summary>
	void RefreshPosition(){
		float xOffset = 0f;
		float yOffset = 0f;
		if(nowShowObject.GetComponent<UISprite>() != null){
			// Targets right of x = 0 push the tooltip left, and the rest push it right, by half
			// the scaled panel width minus the icon width. For example, a Back width of 400, a
			// parent scale of 1, an icon width of 100 and a root scale of 0.0025 give 0.5 × 300 ×
			// 0.0025 = 0.375.
			if(nowShowObject.transform.position.x > 0f){
				xOffset = - 0.5f * (Back.width * Back.transform.parent.localScale.x - nowShowObject.GetComponent<UISprite>().width) * GameObject.Find("UI Root").transform.localScale.x;
			}else{
				xOffset = 0.5f * (Back.width * Back.transform.parent.localScale.x - nowShowObject.GetComponent<UISprite>().width) * GameObject.Find("UI Root").transform.localScale.x;
			}
			
			// Targets above y = 0 move the tooltip down by half the icon height. Targets below
			// move it up by the full scaled panel height plus half the icon height.
			if(nowShowObject.transform.position.y > 0f){
				yOffset = - 0.5f * nowShowObject.GetComponent<UISprite>().height * GameObject.Find("UI Root").transform.localScale.x;
			}else{
				yOffset = (Back.height * Back.transform.parent.localScale.x + 0.5f* nowShowObject.GetComponent<UISprite>().height) * GameObject.Find("UI Root").transform.localScale.x;
			}
		}else if(nowShowObject.GetComponent<BoxCollider>() != null){
			// Collider targets never shift sideways. The collider height is converted with the
			// fixed factor used in each branch below.
			xOffset = 0f;
			if(needSpeShowObj != null && needSpeShowObj.GetComponent<Hero>() != null && needSpeShowObj.GetComponent<Hero>().heroData != null){
				yOffset = Back.height * Back.transform.parent.localScale.x * GameObject.Find("UI Root").transform.localScale.x  + nowShowObject.GetComponent<BoxCollider>().size.y * 0.186f* needSpeShowObj.transform.localScale.x;
			}else if(nowShowObject.transform.position.y > 0f){
				yOffset = - 0.5f * nowShowObject.GetComponent<BoxCollider>().size.y * 0.186f;
			}else{
				yOffset = Back.height * Back.transform.parent.localScale.x * GameObject.Find("UI Root").transform.localScale.x  + 0.5f * nowShowObject.GetComponent<BoxCollider>().size.y *0.186f;
			}

		}
		
		// Only x and y are offset, so the tooltip keeps the target's depth.
		transform.position = nowShowObject.transform.position + new Vector3(xOffset,yOffset,0f);
		
	}

	/// <summary>
	/// Hides every detail panel, both originals and clones. The clones come from Start, so this
	/// must not run before Start has completed.
	/// </summary>
	public void SetAllDisactive(){
		weaponDetail.SetActive(false);
		weaponDetailClone.SetActive(false);
		armorDetail.SetActive(false);
		armorDetailClone.SetActive(false);
		heroDetail.SetActive(false);
		medDetail.SetActive(false);
		decorationDetail.SetActive(false);
		carPartDetail.SetActive(false);
		carWeaponDetail.SetActive(false);
		foodDetail.SetActive(false);
		for (int i = 0; i < decorationDetailClone.Length; i++) {
			decorationDetailClone[i].SetActive(false);
		}

	}

	/// <summary>
	/// The rarity color is looked up at lv + 1, so a level-0 part uses rareData[1]. The Recipe
	/// label stays in the layout but is made transparent when isRecipe is false.
	/// </summary>
	void ShowCarPartDetail(CarPartData carPart,bool isRecipe){
		carPartDetail.SetActive(true);
		Back = carPartDetail.transform.Find("Back").GetComponent<UISprite>();
		carPartDetail.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[carPart.lv+1].rareColor;
		carPartDetail.transform.Find("Recipe").GetComponent<UILabel>().color = ReGameController.Instance.rareData[carPart.lv+1].rareColor;
		carPartDetail.transform.Find("Recipe").GetComponent<UILabel>().alpha = isRecipe ? 1:0;
		carPartDetail.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[carPart.lv+1].rareColor;


		carPartDetail.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(carPart.name);
		carPartDetail.transform.Find("Lv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + carPart.lv;
		// Nums is rebuilt line by line, and only non-zero stats get a line. A newline is added
		// only once the text is non-empty, so there is never a leading blank line.
		carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text = string.Empty;
		// The "+0;-0;0" format always shows a sign: 5 becomes "+5", -3 becomes "-3" and 0 becomes
		// "0". The "[-]" closes the color tag opened just before the number.
		if(carPart.carPartHp != 0)
			carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text += LTLocalization.GetText("耐久") +" "+ (carPart.carPartHp > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + carPart.carPartHp.ToString("+0;-0;0") + "[-]";
		
		if(carPart.speed != 0){
			if(carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text != string.Empty)
				carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text += "\n";
			// Speed is displayed multiplied by 100, so 0.35 shows as "+35km/h".
			carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text += LTLocalization.GetText("速度") +" "+ (carPart.speed > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + (carPart.speed*100).ToString("+0;-0;0") + "km/h[-]";
		}
		if(carPart.oilCost != 0){	
			if(carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text != string.Empty)
				carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text += "\n";
			// The colors are inverted here: a positive oil cost gets the negative color and a
			// reduction gets the positive one.
			carPartDetail.transform.Find("Nums").GetComponent<UILabel>().text += LTLocalization.GetText("油耗") + " " + (carPart.oilCost > 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + (carPart.oilCost*100).ToString("+0;-0;0") + "%[-]";
		}



		carPartDetail.transform.Find("Value").GetComponent<UILabel>().text = carPart.costMoney.ToString();
	}

	/// <summary>
	/// Public and also called from Update's forced-target branch. showNum only toggles the stock
	/// label's alpha, while its text is always filled.
	/// </summary>
	public void ShowCarWeaponDetail(CarWeaponData carWeapon, bool showNum){
		carWeaponDetail.SetActive(true);
		Back = carWeaponDetail.transform.Find("Back").GetComponent<UISprite>();
		carWeaponDetail.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[carWeapon.lv+1].rareColor;
		carWeaponDetail.transform.Find("Recipe").GetComponent<UILabel>().color = ReGameController.Instance.rareData[carWeapon.lv+1].rareColor;
		carWeaponDetail.transform.Find("Recipe").GetComponent<UILabel>().alpha = showNum ? 1:0;

		CarPartAndWeaponUnlockData cawu = RePlayer.Instance.PlayerData.FindCarWeaponRecipe(carWeapon.recipe);
		// A weapon whose recipe is not found in the player data shows a stock of 0.
		carWeaponDetail.transform.Find("Recipe").GetComponent<UILabel>().text = LTLocalization.GetText("库存") + string.Empty + (cawu==null?0:cawu.num);

		// Damage per second is shown as 10 × dam × acc / cd with no decimals. For example, dam 20,
		// acc 0.8 and cd 2 give 80.
		carWeaponDetail.transform.Find("Dps").GetComponent<UILabel>().text = (10*carWeapon.dam*carWeapon.acc/carWeapon.cd).ToString("f0");
		carWeaponDetail.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[carWeapon.lv+1].rareColor;

		carWeaponDetail.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(carWeapon.name);
		carWeaponDetail.transform.Find("Lv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + carWeapon.lv;



		carWeaponDetail.transform.Find("Dam").GetComponent<UILabel>().text = carWeapon.dam.ToString("f0");
		carWeaponDetail.transform.Find("Hit").GetComponent<UILabel>().text = (carWeapon.acc*100) + "%";
		carWeaponDetail.transform.Find("Speed").GetComponent<UILabel>().text = carWeapon.cd + LTLocalization.GetText("秒");
		// Reads the first two entries of distance as a minimum and maximum range.
		carWeaponDetail.transform.Find("Distance").GetComponent<UILabel>().text = carWeapon.distance[0] + "-"+carWeapon.distance[1]+LTLocalization.GetText("米");

		// Describe is rebuilt as a strong-against line and a weak-against line. Each lists the
		// target ids mapped through GlobalData.CarPartName, or the "none" key when the list is
		// empty. Both lines are colored, and the color is closed before any special effect line.
		carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text = string.Empty;

		carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += GlobalData.LabelPositiveColor + LTLocalization.GetText("强效") + " " ;
		if(carWeapon.goodTarget.Count != 0){
			for (int i = 0; i < carWeapon.goodTarget.Count; i++) {
				carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "[" + LTLocalization.GetText(GlobalData.CarPartName[carWeapon.goodTarget[i]]) + "]";
			}
		}else{
			carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += LTLocalization.GetText("无");
		}
		carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "\n" +GlobalData.LabelNegativeColor + LTLocalization.GetText("弱效") + " ";
		if(carWeapon.badTarget.Count != 0){
			for (int i = 0; i < carWeapon.badTarget.Count; i++) {
				carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "[" + LTLocalization.GetText(GlobalData.CarPartName[carWeapon.badTarget[i]]) + "]";
			}
		}else{
			carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += LTLocalization.GetText("无");
		}
		carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "[-]";
		// A special effect line, colored yellow, is added only when speEffect is non-empty.
		if(carWeapon.speEffect != null && carWeapon.speEffect != string.Empty){

			carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "\n" + "[FFFF00]" + LTLocalization.GetText("特效") +" "+ LTLocalization.GetText(carWeapon.speEffect);
			// The star count is round(speEffectRate / 0.5 - 1): a rate of 0.5 gives no stars, 1.0
			// gives one, and 1.5 gives two.
			for (int i = 0; i < Mathf.RoundToInt(carWeapon.speEffectRate/0.5f - 1); i++) {
				carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "★";
			}
			carWeaponDetail.transform.Find("Describe").GetComponent<UILabel>().text += "[-]";

		}

		
		carWeaponDetail.transform.Find("Value").GetComponent<UILabel>().text = carWeapon.costMoney.ToString();
	}

	void ShowMedQuickDetail(ReMedicineData med){
		medDetail.SetActive(true);
		Back = MedBack;
		
		// Unlike the other item panels, this one indexes rareData by med.lv itself, without adding
		// one.
		MedBack.color = ReGameController.Instance.rareData[med.lv].rareColor;
		MedName.color = ReGameController.Instance.rareData[med.lv].rareColor;
		MedName.text = LTLocalization.GetText(med.name);
		MedNums.text = string.Empty;
		
		
		// Each non-zero wound recovery value adds one line, and a newline goes in only between
		// lines.
		if(med.recoverWound.Infect != 0){
			MedNums.text += LTLocalization.GetText("感染") + " "+GlobalData.LabelPositiveColor+med.recoverWound.Infect+"[-]";
		}
		if(med.recoverWound.Injury != 0){
			if(MedNums.text != string.Empty)
				MedNums.text += "\n";
			MedNums.text += LTLocalization.GetText("外伤") + " "+GlobalData.LabelPositiveColor+med.recoverWound.Injury+"[-]";
		}
		if(med.recoverWound.Fracture != 0){
			if(MedNums.text != string.Empty)
				MedNums.text += "\n";
			MedNums.text += LTLocalization.GetText("骨折") + " "+GlobalData.LabelPositiveColor+med.recoverWound.Fracture+"[-]";
		}
	}

	void ShowFoodQuickDetail(ReFoodData foodData){
		foodDetail.SetActive(true);
		Back = foodDetail.transform.Find("Back").GetComponent<UISprite>();
		
		// Food rarity is looked up at lv + 1, the same way as car parts.
		foodDetail.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[foodData.lv+1].rareColor;
		foodDetail.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[foodData.lv+1].rareColor;
		foodDetail.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(foodData.name);
		// Spe shows the food's duration in days inside parentheses.
		foodDetail.transform.Find("Spe").GetComponent<UILabel>().text = "("+foodData.lastDay+LTLocalization.GetText("天")+")";

		foodDetail.transform.Find("OtherNums").GetComponent<UILabel>().text = ReGameDataController.Instance.GetSpeDescribeText(foodData.speAddData);

		
		foodDetail.transform.Find("Value").GetComponent<UILabel>().text = foodData.supplyCost.ToString();
	}

	/// <summary>
	/// target is either decorationDetail or one of its clones. Back always points at the original's
	/// background, so positioning follows the original panel.
	/// </summary>
	void ShowDecorationQuickDetail(GameObject target,ReDecorationData decoration){
		target.SetActive(true);
		Back = decorationDetail.transform.Find("Back").GetComponent<UISprite>();
		
		target.transform.Find("Equiped").Find("Sprite").GetComponent<UISprite>().color = ReGameController.Instance.rareData[decoration.rareLv].rareColor;
		target.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[decoration.rareLv].rareColor;
		target.transform.Find("Spe").GetComponent<UILabel>().color = ReGameController.Instance.rareData[decoration.rareLv].rareColor;
		target.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[decoration.rareLv].rareColor;
		
		// Unidentified decorations show "???" for the special name, the stat text and the value.
		// The name and colors are shown either way.
		target.transform.Find("Spe").GetComponent<UILabel>().text = decoration.identified ? decoration.GetSpeName() : "???";
		target.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(decoration.name);

		target.transform.Find("OtherNums").GetComponent<UILabel>().text = decoration.identified ? ReGameDataController.Instance.GetSpeDescribeText(decoration.speAddData) : "???";

		target.transform.Find("Value").GetComponent<UILabel>().text = decoration.identified ? decoration.value.ToString() : "???";
		// With the sell cursor active, the sell price is appended in parentheses as the value
		// times SellPriceRate, truncated to an int. For example, 150 × 0.3 shows "(45)".
		if(CursorManager.Instance.cursorType == CursorType.sell)
			target.transform.Find("Value").GetComponent<UILabel>().text += "(" + (decoration.identified ? ((int)(decoration.value * GlobalData.SellPriceRate)).ToString() : "???")+ ")";
		
		
		// The equipped marker is only managed when a hero with a non-empty name is selected.
		// Otherwise it is hidden.
		if(RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.name != string.Empty){
			bool isEquiped = false;
			for (int i = 0; i < 2; i++) {
				// Matches by reference against both decoration slots, so an equal but separate
				// data object does not count as worn.
				if(RePlayer.Instance.nowShowHero.decoration[i] == decoration){
					isEquiped = true;
					break;
				}
			}
			if(isEquiped){
				target.transform.Find("Equiped").gameObject.SetActive(true);
				target.transform.Find("Equiped").GetComponent<UILabel>().text = LTLocalization.GetText("当前装备");
			}else{
				target.transform.Find("Equiped").gameObject.SetActive(false);
			}
			
			// Needs UICamera.hoveredObject to be non-null. The comparison runs only for the
			// original panel, and because clones fail the target test, the recursion stops at one
			// level. Each worn decoration other than the hovered one fills the next clone, so at
			// most two clones are used.
			if(UICamera.hoveredObject.GetComponent<DecorationIcon>() != null && UICamera.hoveredObject.GetComponent<DecorationIcon>().enabled && UICamera.hoveredObject.GetComponent<DecorationIcon>().decorationIconType == DecorationIconType.equip && target == decorationDetail){
				int count = 0;
				for (int i = 0; i < 2; i++) {
					if(RePlayer.Instance.nowShowHero.decoration[i] != null && RePlayer.Instance.nowShowHero.decoration[i].name != string.Empty && RePlayer.Instance.nowShowHero.decoration[i] != decoration){
						ShowDecorationQuickDetail(decorationDetailClone[count],RePlayer.Instance.nowShowHero.decoration[i]);
						count++;
					}
				}
			}
			
		}else{
			target.transform.Find("Equiped").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reads the ArmorIcon on UICamera.hoveredObject, so it must only run while such an icon is
	/// hovered. That still holds in the recursive call for the clone.
	/// </summary>
	void ShowArmorQuickDetail(GameObject target,ReArmorData armor){
		target.SetActive(true);
		Back = armorDetail.transform.Find("Back").GetComponent<UISprite>();
		
		target.transform.Find("Equiped").Find("Sprite").GetComponent<UISprite>().color = ReGameController.Instance.rareData[armor.rareLv].rareColor;
		target.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[armor.rareLv].rareColor;
		target.transform.Find("Spe").GetComponent<UILabel>().color = ReGameController.Instance.rareData[armor.rareLv].rareColor;
		
		target.transform.Find("Spe").GetComponent<UILabel>().text = armor.identified ? armor.GetSpeName() : "???";
		target.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[armor.rareLv].rareColor;
		target.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(armor.name);
		target.transform.Find("HeavyLv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + armor.lv.ToString() + " "+LTLocalization.GetText(GlobalData.HeavyLevelName[armor.heavyLv]) + " "+ LTLocalization.GetText("防具");
		target.transform.Find("ArmorLv").GetComponent<UILabel>().text = string.Empty;
		// Recipe icons show the base armor label and reveal defense, speed and evade even when
		// unidentified. The value is also shown for them regardless of identification.
		bool isRecipe = UICamera.hoveredObject.GetComponent<ArmorIcon>().armorIconType == ArmorIconType.recipe;
		target.transform.Find("Def").GetComponent<UILabel>().text = LTLocalization.GetText(isRecipe?"基础护甲" : "护甲");
		target.transform.Find("DefNum").GetComponent<UILabel>().text = armor.identified || isRecipe? armor.def.ToString() :"???";
		// A zero stat gets no color tag. A positive stat gets the positive color and a negative
		// stat gets the negative color.
		string color = armor.speed == 0 ? string.Empty : armor.speed > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
		// Speed is shown as a percentage of its raw value, so 0.05 becomes "5%". Evade is shown
		// unscaled.
		target.transform.Find("SpeedNum").GetComponent<UILabel>().text = armor.identified || isRecipe ? color + (armor.speed*100).ToString() + "%" : "???";
		color = armor.evade == 0 ? string.Empty : armor.evade > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
		target.transform.Find("EvadeNum").GetComponent<UILabel>().text = armor.identified || isRecipe ? color + armor.evade.ToString()+ "%" : "???";


		target.transform.Find("OtherNums").GetComponent<UILabel>().text = armor.identified ? ReGameDataController.Instance.GetSpeDescribeText(armor.speAddData) : "???";
		target.transform.Find("Describe").GetComponent<UILabel>().text = LTLocalization.GetText(armor.detail);
		
		if(!isRecipe){
			target.transform.Find("Value").GetComponent<UILabel>().text = armor.identified ? armor.value.ToString() : "???";
		}else{
			target.transform.Find("Value").GetComponent<UILabel>().text = armor.value.ToString();
		}
		// The sell price is appended the same way as for decorations. It shows "???" for
		// unidentified armor, including recipe armor.
		if(CursorManager.Instance.cursorType == CursorType.sell)
			target.transform.Find("Value").GetComponent<UILabel>().text += "(" + (armor.identified ? ((int)(armor.value * GlobalData.SellPriceRate)).ToString() : "???")+ ")";
		
		
		target.transform.Find("CountryIcon").GetComponent<UISprite>().spriteName = armor.country;
		target.transform.Find("CountryIcon").GetComponent<UISprite>().MakePixelPerfect();
		// After MakePixelPerfect sets the native size, the height is rescaled to keep the aspect
		// ratio at a width of 120, in integer math. For example, 240×80 becomes 120×40. The height
		// line must run before the width line because it divides by the old width.
		target.transform.Find("CountryIcon").GetComponent<UISprite>().height = target.transform.Find("CountryIcon").GetComponent<UISprite>().height * 120/target.transform.Find("CountryIcon").GetComponent<UISprite>().width;
		target.transform.Find("CountryIcon").GetComponent<UISprite>().width = 120;
		
		
		if(RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.name != string.Empty){
			// Compared by reference. When the hovered armor is not the worn one and the hover is
			// an equip-type icon, the worn armor fills armorDetailClone. The clone check prevents
			// further recursion.
			if(RePlayer.Instance.nowShowHero.armor == armor){
				target.transform.Find("Equiped").gameObject.SetActive(true);
				target.transform.Find("Equiped").GetComponent<UILabel>().text = LTLocalization.GetText("当前装备");
			}else{
				target.transform.Find("Equiped").gameObject.SetActive(false);
				if(UICamera.hoveredObject.GetComponent<ArmorIcon>() != null &&UICamera.hoveredObject.GetComponent<ArmorIcon>().enabled &&  UICamera.hoveredObject.GetComponent<ArmorIcon>().armorIconType == ArmorIconType.equip && target != armorDetailClone) {
					if(RePlayer.Instance.nowShowHero.armor != null && RePlayer.Instance.nowShowHero.armor.name != string.Empty)
						ShowArmorQuickDetail(armorDetailClone,RePlayer.Instance.nowShowHero.armor);
				}
			}
			
		}else{
			target.transform.Find("Equiped").gameObject.SetActive(false);
		}
	}

	void ShowHeroQuickDetail(HeroData hero){
		heroDetail.SetActive(true);
		Back = HeroBack;

		// Hero rarity is indexed at star + 1. The job and attribute labels are not colored.
		HeroBack.color = ReGameController.Instance.rareData[hero.star+1].rareColor;
		HeroName.text = LTLocalization.GetText(hero.name);
		HeroName.color =  ReGameController.Instance.rareData[hero.star+1].rareColor;
		HeroJob.text =  LTLocalization.GetText(hero.jobName);
		// Each attribute value label also fills its child "text" label with the matching
		// GlobalData.AttriName entry.
		for (int i = 0; i < hero.totalAttri.Count; i++) {
			HeroAttri[i].text = hero.totalAttri[i].ToString();
			HeroAttri[i].transform.Find("text").GetComponent<UILabel>().text = LTLocalization.GetText( GlobalData.AttriName[i]); 
		}
		
		// Dead heroes show the death-reason key followed by the reason, and living heroes clear
		// the tip.
		if(hero.dead){
			HeroTip.text = LTLocalization.GetText("死于") + " "+ hero.deadReason;
		}else{
			HeroTip.text = string.Empty;
		}
	}


	void ShowWeaponQuickDetail(GameObject target,ReWeaponData weapon){
		// Uses a scale of 1, which restores a weaponDetail that an earlier 0.8-scale call shrank.
		ShowWeaponQuickDetail(target,weapon,1);
	}
	void ShowWeaponQuickDetail(GameObject target,ReWeaponData weapon,float scale){
		target.SetActive(true);
		// The scale is applied to weaponDetail itself and stays in effect until the next weapon
		// detail call.
		weaponDetail.transform.localScale = Vector3.one * scale;
		
		Back = weaponDetail.transform.Find("Back").GetComponent<UISprite>();
		
		target.transform.Find("Equiped").Find("Sprite").GetComponent<UISprite>().color = ReGameController.Instance.rareData[weapon.rareLv].rareColor;
		target.transform.Find("Back").GetComponent<UISprite>().color = ReGameController.Instance.rareData[weapon.rareLv].rareColor;
		target.transform.Find("Spe").GetComponent<UILabel>().color = ReGameController.Instance.rareData[weapon.rareLv].rareColor;
		
		// Unidentified weapons show the "unidentified" key here and "???" for every number below,
		// but the score and type line are always shown.
		target.transform.Find("Spe").GetComponent<UILabel>().text = !weapon.identified ? LTLocalization.GetText("未鉴定"): weapon.GetSpeName();
		target.transform.Find("Name").GetComponent<UILabel>().color = ReGameController.Instance.rareData[weapon.rareLv].rareColor;
		target.transform.Find("Name").GetComponent<UILabel>().text = weapon.name;
		target.transform.Find("Type").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + weapon.lv.ToString() +" "+LTLocalization.GetText(GlobalData.HeavyLevelName[weapon.heavyLv]) + " "+ LTLocalization.GetText(ReGameController.Instance.reWeaponTypeData[weapon.weaponType].typeName);
		target.transform.Find("Rare").GetComponent<UILabel>().text = string.Empty;
		target.transform.Find("Score").GetComponent<UILabel>().text = weapon.Score.ToString("f1");
		target.transform.Find("Dam").GetComponent<UILabel>().text = !weapon.identified ? "???": weapon.minDam.ToString("f0")+"-"+weapon.maxDam.ToString("f0");
		target.transform.Find("Hit").GetComponent<UILabel>().text = !weapon.identified ? "???": (weapon.acc*100).ToString()+"%";
		target.transform.Find("Speed").GetComponent<UILabel>().text = !weapon.identified ? "???": weapon.speed.ToString();
		// Crit is shown as rate percent and multiplier. For example, 0.15 and 2 give "15%/x2".
		target.transform.Find("Crit").GetComponent<UILabel>().text = !weapon.identified ? "???": (weapon.critRate*100).ToString()+"%/x"+weapon.critDam;
		// The armor-piercing label is hidden entirely when the value is zero, rather than showing
		// 0.
		if(weapon.antiDef != 0f){
			target.transform.Find("AntiDef").GetComponent<UILabel>().gameObject.SetActive(true);
			target.transform.Find("AntiDef").GetComponent<UILabel>().text = weapon.antiDef.ToString();
		}else{
			target.transform.Find("AntiDef").GetComponent<UILabel>().gameObject.SetActive(false);
		}


		target.transform.Find("OtherNums").GetComponent<UILabel>().text = !weapon.identified ? "???" : ReGameDataController.Instance.GetSpeDescribeText(weapon.speAddData);
		target.transform.Find("Value").GetComponent<UILabel>().text = !weapon.identified ? "???": weapon.value.ToString();
		if(CursorManager.Instance.cursorType == CursorType.sell)
				target.transform.Find("Value").GetComponent<UILabel>().text += "(" + (!weapon.identified ? "???" : ((int)(weapon.value * GlobalData.SellPriceRate)).ToString())+ ")";

		// The description is left empty when the data controller's Version equals CheckVersion.
		target.transform.Find("Describe").GetComponent<UILabel>().text = ReGameDataController.Instance.Version == Version.CheckVersion ? string.Empty:LTLocalization.GetText(weapon.detail);
		target.transform.Find("CountryIcon").GetComponent<UISprite>().spriteName = weapon.country;
		target.transform.Find("CountryIcon").GetComponent<UISprite>().MakePixelPerfect();
		// This uses the same aspect-preserving resize as armor, but to a width of 160. The height
		// again has to be computed before the width is overwritten.
		target.transform.Find("CountryIcon").GetComponent<UISprite>().height = target.transform.Find("CountryIcon").GetComponent<UISprite>().height * 160/target.transform.Find("CountryIcon").GetComponent<UISprite>().width;
		target.transform.Find("CountryIcon").GetComponent<UISprite>().width = 160;

		if(RePlayer.Instance.nowShowHero != null && RePlayer.Instance.nowShowHero.name != string.Empty){
			// When the hovered equip-type weapon is not the worn one, the worn weapon fills
			// weaponDetailClone. The clone check stops the recursion after one level.
			if(RePlayer.Instance.nowShowHero.weapon == weapon){
				target.transform.Find("Equiped").gameObject.SetActive(true);
				target.transform.Find("Equiped").GetComponent<UILabel>().text = LTLocalization.GetText("当前装备");
			}else{
				target.transform.Find("Equiped").gameObject.SetActive(false);
				if(UICamera.hoveredObject.GetComponent<WeaponIcon>() != null &&UICamera.hoveredObject.GetComponent<WeaponIcon>().enabled &&  UICamera.hoveredObject.GetComponent<WeaponIcon>().weaponIconType == WeaponIconType.equip && target != weaponDetailClone) {
					if(RePlayer.Instance.nowShowHero.weapon != null && RePlayer.Instance.nowShowHero.weapon.name != string.Empty)
						ShowWeaponQuickDetail(weaponDetailClone,RePlayer.Instance.nowShowHero.weapon);
				}
			}
			
		}else{
			target.transform.Find("Equiped").gameObject.SetActive(false);
		}


		//显示武器适合位置
		
		for (int i = 0; i < 4; i++) {
			// Four slots are shown. Self squares light up where this weapon type may stand, and
			// Target squares light up where it can hit. The rest are gray.
			target.transform.Find("PosBack").Find("Self"+i).GetComponent<UISprite>().color = ReGameController.Instance.reWeaponTypeData[weapon.weaponType].suitPos[i] ? GlobalData.PositiveColor : Color.gray;
			target.transform.Find("PosBack").Find("Target"+i).GetComponent<UISprite>().color = ReGameController.Instance.reWeaponTypeData[weapon.weaponType].atkPos[i] ? GlobalData.NegativeColor : Color.gray;
		}
		
		// The warning appears only for a hovered ShowWeaponQuickDetail whose suitPos is false. The
		// localization key holds a literal backslash-n, which is turned into a real newline after
		// lookup.
		if(UICamera.hoveredObject.GetComponent<ShowWeaponQuickDetail>() != null && !UICamera.hoveredObject.GetComponent<ShowWeaponQuickDetail>().suitPos){
			// The percentage is (1 - WrongAtkRangeAccMulti) × 100 with no decimals. For example, a
			// multiplier of 0.7 shows "30%".
			target.transform.Find("BadPosText").GetComponent<UILabel>().text = LTLocalization.GetText("武器不适合当前站位\\n命中率下降").Replace("\\n","\n") + ((1f - GlobalData.WrongAtkRangeAccMulti)*100).ToString("f0") + "%";
			target.transform.Find("BadPosText").GetComponent<UILabel>().alpha = 1;
		}else{
			target.transform.Find("BadPosText").GetComponent<UILabel>().alpha = 0;
		}
	}

	/// <summary>
	/// Hides by setting the panel alpha to zero rather than deactivating the object, so Update
	/// keeps running. Clearing nowShowObject makes the next hover re-evaluate.
	/// </summary>
	public void DisableDescribe(){
		nowShowObject = null;
		GetComponent<UIPanel>().alpha = 0f;
		// While a fight is ending, the panel above enemyList is also faded out.
		if(FightController.Instance.fightEnding){
			(enemyList.transform.parent.GetComponent<UIPanel>()).alpha = 0f;
		}

		// When the hero details' IllMenu exists, its three cure bars are collapsed to zero height.
		Transform illMenu = RePlayer.Instance.heroDetails.transform.Find("RightMenu").Find("IllMenu");
		if(illMenu != null){
			illMenu.Find("Infect").Find("curebar").localScale = new Vector3(1f,0f,1f);
			illMenu.Find("Injury").Find("curebar").localScale = new Vector3(1f,0f,1f);
			illMenu.Find("Fracture").Find("curebar").localScale = new Vector3(1f,0f,1f);
		}
	}



}
