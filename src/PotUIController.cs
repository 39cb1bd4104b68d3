/*
 * Drives the pot panel. Each frame, Update polls world and player state to lock or unlock the
 * supply-rate tab and buttons and to switch the cook button between digesting, nothing-selected
 * and ready states. A supply-rate pick is held in tempSupplyRateID until ChangeSupplyRateSured
 * commits it, swaps the team buff and starts a 168-hour cooldown. Cooking runs in order:
 * FoodRecipeClicked sets targetFoodIcon.foodData, CookButtonClicked charges the cost and starts a
 * timed event, and CookFinished then grants recipe experience and a food buff scaled by the
 * result. RefreshFoodRecipeList builds the recipe grid and runs on enable and on BuildingUpgraded.
 */
using UnityEngine;
using System.Collections.Generic;

public class PotUIController : MonoBehaviour {
	public GameObject supplyRateTab;
	public List<GameObject> supplyRateButton;
	public int tempSupplyRateID;
	public GameObject sureChangeButton;
	public UILabel changeLeftTime;
	public GameObject checkMark;
	public GameObject tempCheckMark;

	public UIGrid foodRecipeGrid;
	public FoodIcon targetFoodIcon;

	public UIButton cookButton;	
	public UILabel cookLeftTime;	
	public UILabel cookCost;	
	public UILabel cookSuccessRate;	

	public GameObject talkUI;

	/// <summary>
	/// Assigned in Awake, so the most recently woken panel becomes Instance.
	/// </summary>
	private static PotUIController _instance;
	public static PotUIController Instance { get { return _instance; } }

	// Use this for initialization
	void Awake () {
		_instance = this;	
		// A value of -1 means no supply rate is picked and awaiting confirmation.
		tempSupplyRateID = -1;
	}

    void OnEnable()
    {
        // Clears any unconfirmed pick each time the panel is shown.
        tempSupplyRateID = -1;
        RefreshFoodRecipeList();
    }

    void BuildingUpgraded() {
		RefreshFoodRecipeList();
	}
	
	// Update is called once per frame
	void Update () {
		// The tab unlocks once campBuildingLv[8] reaches 1, and RefreshSupplyRateMenu runs only
		// while it is unlocked.
		if(ReGameController.Instance.worldData.campBuildingLv[8] >= 1){			
			supplyRateTab.GetComponent<UIToggle>().enabled = true;
			supplyRateTab.transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
            RefreshSupplyRateMenu();
            TutorialController.Instance.MainTutorialStart(32);
        }else{
			supplyRateTab.GetComponent<UIToggle>().enabled = false;
			supplyRateTab.transform.Find("Lock").GetComponent<UISprite>().alpha = 1;
		}

		// A cookFood with a non-empty name means a food buff is still active. This branch takes
		// priority over whatever recipe is selected.
		if(RePlayer.Instance.PlayerData.cookFood != null && RePlayer.Instance.PlayerData.cookFood.name != null && RePlayer.Instance.PlayerData.cookFood.name != string.Empty){
            cookButton.isEnabled = false;
            cookButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("消化中");
            cookButton.GetComponent<UISprite>().spriteName = "消化中";
            cookCost.gameObject.SetActive(false);
            cookLeftTime.alpha = 1;
            // Buff time is kept in hours (CookFinished sets it to lastDay * 24), so dividing by 24
            // shows days. For example, 48 shows as 2.0.
            cookLeftTime.text =  LTLocalization.GetText("剩余持续时间") + ": " + ((RePlayer.Instance.PlayerData.cookBuff.time/24).ToString("f1") + LTLocalization.GetText("天"));
            // Remaining days divided by total days. For example, 48 hours left on a 4-day food
            // gives a fill of 0.5.
            targetFoodIcon.transform.Find("CdCover").GetComponent<UISprite>().fillAmount = (RePlayer.Instance.PlayerData.cookBuff.time/24)/RePlayer.Instance.PlayerData.cookFood.lastDay;
            cookSuccessRate.alpha = 1;
            // cookResult is stored by CookFinished and indexes SuccessText as an int.
            cookSuccessRate.text = LTLocalization.GetText(GlobalData.SuccessText[(int)RePlayer.Instance.PlayerData.cookResult]);
        }else if(targetFoodIcon.foodData == null || targetFoodIcon.foodData.name == null || targetFoodIcon.foodData.name == string.Empty){
            targetFoodIcon.transform.Find("CdCover").GetComponent<UISprite>().fillAmount = 0;
            cookButton.isEnabled = false;
            cookButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("烹饪");
            cookButton.GetComponent<UISprite>().spriteName = "制造按钮";
            cookCost.gameObject.SetActive(false);
            cookLeftTime.alpha = 0;
            cookSuccessRate.alpha = 0;            
        }else{
            targetFoodIcon.transform.Find("CdCover").GetComponent<UISprite>().fillAmount = 0;
            // Cost is supplyCost * cookCostRate rounded to an int. For example, 10 * 1.25 = 12.5
            // gives 12, because RoundToInt rounds halves to even. CookButtonClicked charges the
            // same amount.
            if(RePlayer.Instance.HaveItem(new GetResource(1,Mathf.RoundToInt(targetFoodIcon.foodData.supplyCost * RePlayer.Instance.PlayerData.cookCostRate))))
            {
                cookButton.isEnabled = true;   
                cookCost.color = Color.white;
            }else{
                cookButton.isEnabled = false; 
                cookCost.color = Color.red;
            }
            cookCost.gameObject.SetActive(true);
            cookCost.text = Mathf.RoundToInt((targetFoodIcon.foodData.supplyCost * RePlayer.Instance.PlayerData.cookCostRate)).ToString();
            cookButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("烹饪");
            cookButton.GetComponent<UISprite>().spriteName = "制造按钮";
            cookLeftTime.alpha = 0;      
            cookSuccessRate.alpha = 1;      
            // Shows the value from GetCookSuccessRate unclamped, so it can go below 0 or above
            // 100.
            cookSuccessRate.text = LTLocalization.GetText("成功率") + GetCookSuccessRate(targetFoodIcon.foodData) + "%";            
        }

        // The localized text holds a literal backslash-n sequence, which Replace turns into a real
        // line break.
        cookSuccessRate.transform.Find("QuestionMark").GetComponent<SimpleDetailText>().text = 
            LTLocalization.GetText("菜谱的熟练度越高，烹饪成功率越高。\\n完全掌握一张菜谱，可以根据稀有度提升整体烹饪成功率1%到6%。").Replace("\\n", "\n") 
            + "\n" + LTLocalization.GetText("目前已掌握菜谱") + " " + RePlayer.Instance.PlayerData.foodRecipeFinished
            + "\n" + LTLocalization.GetText("提升烹饪成功率") + " " + RePlayer.Instance.PlayerData.cookSuccessRateAdd.ToString("f0") + "%";

        // Every button is first locked and given its description, and the level checks below
        // unlock some again. Button i shows (-20 + 10*i)% for all three stats, so index 0 shows
        // -20 and index 4 shows 20. Index 2 is the neutral option, matching the (tar - 2) * 0.1
        // values in ChangeSupplyRateSured.
        for(int i = 0; i < supplyRateButton.Count; i ++){
            supplyRateButton[i].GetComponent<UIButton>().isEnabled = false;
            supplyRateButton[i].transform.Find("Lock").GetComponent<UISprite>().alpha = 1;
            if(i == 2){
                supplyRateButton[i].transform.Find("Describe").GetComponent<UILabel>().text = LTLocalization.GetText("无影响");
            }else{
                supplyRateButton[i].transform.Find("Describe").GetComponent<UILabel>().text = 
                    LTLocalization.GetText("伤势抗性") + (i < 2 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + (-20 + 10 * i) + "%[-]" + "\n" +
                    LTLocalization.GetText("士气") + (i < 2 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor)  + (-20 + 10 * i) + "%[-]" + "\n" +
                    LTLocalization.GetText("经验") + (i < 2 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor)  + (-20 + 10 * i) + "%[-]";
            }
        }

        // Unlock order by campBuildingLv[8]: index 2 from above -1, index 1 from above 0, index 3
        // from above 1, index 0 from above 2 and index 4 from above 3.
        if(ReGameController.Instance.worldData.campBuildingLv[8] > -1){
            supplyRateButton[2].GetComponent<UIButton>().isEnabled = true;
            supplyRateButton[2].transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
        }
        if(ReGameController.Instance.worldData.campBuildingLv[8] > 0){
            supplyRateButton[1].GetComponent<UIButton>().isEnabled = true;
            supplyRateButton[1].transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
        }
        if(ReGameController.Instance.worldData.campBuildingLv[8] > 1){
            supplyRateButton[3].GetComponent<UIButton>().isEnabled = true;
            supplyRateButton[3].transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
        }
        if(ReGameController.Instance.worldData.campBuildingLv[8] > 2){
            supplyRateButton[0].GetComponent<UIButton>().isEnabled = true;
            supplyRateButton[0].transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
        }
        if(ReGameController.Instance.worldData.campBuildingLv[8] > 3){
            supplyRateButton[4].GetComponent<UIButton>().isEnabled = true;
            supplyRateButton[4].transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
        }
    }

    public void RefreshSupplyRateMenu() {
        // Places the confirmed mark on the current supplyRateID button, then shifts it 43 units
        // down in local space.
        checkMark.transform.position = supplyRateButton[RePlayer.Instance.PlayerData.supplyRateID].transform.position;
		checkMark.transform.localPosition -= new Vector3(0, 43, 0);
		// The pending mark is hidden when nothing is picked or while the cooldown runs.
		if(tempSupplyRateID == -1 || RePlayer.Instance.PlayerData.supplyRateChangeLeftTime > 0){
			tempCheckMark.SetActive(false);
		}else{
			tempCheckMark.SetActive(true);
			tempCheckMark.transform.position = supplyRateButton[tempSupplyRateID].transform.position;
		}

		// Confirm is enabled only with no cooldown and a pick that differs from the current ID.
		// ChangeSupplyRateSured relies on this because it does not check for -1 itself.
		if(RePlayer.Instance.PlayerData.supplyRateChangeLeftTime > 0){
			sureChangeButton.GetComponent<UIButton>().isEnabled = false;
			changeLeftTime.alpha = 1;
			changeLeftTime.text = LTLocalization.GetText("剩余冷却时间") + ": " + ((RePlayer.Instance.PlayerData.supplyRateChangeLeftTime/24).ToString("f1") + LTLocalization.GetText("天"));
		}else if(tempSupplyRateID != -1 && RePlayer.Instance.PlayerData.supplyRateID != tempSupplyRateID){
			sureChangeButton.GetComponent<UIButton>().isEnabled = true;
			changeLeftTime.alpha = 1;
			changeLeftTime.text = LTLocalization.GetText("更改冷却时间: 7天");
		}else{
			sureChangeButton.GetComponent<UIButton>().isEnabled = false;
			changeLeftTime.alpha = 0;
		}
    }
    public void ChangeSupplyRate(GameObject ButtonClicked){
    	if(RePlayer.Instance.PlayerData.supplyRateChangeLeftTime <= 0){
			// The clicked button's GameObject name must parse as an integer index into
			// supplyRateButton. Clicks during the cooldown are ignored.
			tempSupplyRateID = int.Parse(ButtonClicked.name);
		}
    }

    public void ChangeSupplyRateSured(){
    	NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);
    	// Cooldown is in hours: 24 * 7 = 168. RefreshSupplyRateMenu and Update show it divided by
    	// 24 as days.
    	RePlayer.Instance.PlayerData.supplyRateChangeLeftTime = 24 * 7;
		int ori  = RePlayer.Instance.PlayerData.supplyRateID;
		int tar  = tempSupplyRateID;
		RePlayer.Instance.PlayerData.supplyRateID = tar;
		checkMark.GetComponent<TweenScale>().ResetToBeginning();
		checkMark.GetComponent<TweenScale>().PlayForward();
		// ID 2 carries no buff. Other IDs add a buff named by the percentage 50 + 25*ID (ID 0
		// gives 50, ID 4 gives 150), and removal finds the old buff by rebuilding that same name,
		// so both formulas must stay identical.
		if(ori != 2){
			string removeStr = LTLocalization.GetText("配给率") + (50 + (ori) * 25) + "%";
    		RePlayer.Instance.PlayerData.TeamRemoveBuff(removeStr);
		}
		if(tar != 2){
			HeroBuffData newBuff = new HeroBuffData();
			newBuff.name = LTLocalization.GetText("配给率") + (50 + (tar) * 25) + "%";
			newBuff.time = 999f;
			// Each stat gets (tar - 2) * 0.1 and supMulti gets (tar - 2) * 0.25. For example, tar
			// 4 gives +0.2 and +0.5, and tar 0 gives -0.2 and -0.5.
			newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.woundResist] = (tar - 2) * 0.1f;
			newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = (tar - 2) * 0.1f;
			newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.expRateMulti] = (tar - 2) * 0.1f;
			newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.supMulti] = (tar - 2) * 0.25f;
    		RePlayer.Instance.PlayerData.TeamAddBuff(newBuff);
    	}
    }

    /// <summary>
    /// Grants any food that needs no recipe once its lv is at or below campBuildingLv[8]. It then
    /// adds a grid entry for each known recipe, skipping foods with hideIfCheck while running the
    /// check version.
    /// </summary>
    public void RefreshFoodRecipeList() {
    	for(int i = 0; i < ReGameDataController.Instance.reFoodData.Count;i++){
    		bool hasRecipe = RePlayer.Instance.PlayerData.HaveFoodRecipe(ReGameDataController.Instance.reFoodData[i].name);
    		if(ReGameDataController.Instance.reFoodData[i].needRecipe == false
    			&& ReGameDataController.Instance.reFoodData[i].lv <= ReGameController.Instance.worldData.campBuildingLv[8] 
    			&& hasRecipe == false){
    			RePlayer.Instance.PlayerData.AddFoodRecipe(ReGameDataController.Instance.reFoodData[i].name, false);
    			hasRecipe = true;
    		}
            if(ReGameDataController.Instance.Version != Version.CheckVersion || ReGameDataController.Instance.reFoodData[i].hideIfCheck == false){
    		    if(hasRecipe){
    			    // The child name is lv followed by a two-digit index. For example, lv 3 at
    			    // index 7 gives "307". Find uses this name, so repeated refreshes reuse
    			    // entries instead of duplicating them.
    			    string becomeSmallName = ReGameDataController.Instance.reFoodData[i].lv + i.ToString("00");
    			    Transform foodRecipe = foodRecipeGrid.transform.Find(becomeSmallName);
    			    if(foodRecipe == null){
    				    foodRecipe = NGUITools.AddChild(foodRecipeGrid.gameObject, RePrefabController.Instance.foodRecipePrefab).transform;
    				    foodRecipe.name = becomeSmallName;
    				    foodRecipe.GetComponent<FoodIcon>().foodData = ReGameDataController.Instance.reFoodData[i];
    				    foodRecipe.GetComponent<FoodIcon>().foodIconType = FoodIconType.recipe;
    				    foodRecipe.transform.localScale = Vector3.one * 1.25f;
    			    }
                    if(RePlayer.Instance.PlayerData.GetFoodRecipe(ReGameDataController.Instance.reFoodData[i].name).seen == false){
                         // The New badge is only switched on here, never off.
                         foodRecipe.transform.Find("New").gameObject.SetActive(true);
                    }
    		    }
            }
    	}
    	foodRecipeGrid.Reposition();
		foodRecipeGrid.transform.parent.GetComponent<UIScrollView>().UpdateScrollbars();
        // Restores the target icon to the food currently being digested, or clears it.
        if(RePlayer.Instance.PlayerData.cookFood != null && RePlayer.Instance.PlayerData.cookFood.name != string.Empty){
            targetFoodIcon.foodData = RePlayer.Instance.PlayerData.cookFood;
        }else{
            targetFoodIcon.foodData = null;
        }
    }
    /// <summary>
    /// Selection changes only when nothing is being digested. Clicking the selected recipe again
    /// deselects it, and clicking another replaces it.
    /// </summary>
    public void FoodRecipeClicked(ReFoodData foodData){
    	NGUITools.PlaySound(Resources.Load("Sound/Rot") as AudioClip);
        if(RePlayer.Instance.PlayerData.cookFood == null ||
           RePlayer.Instance.PlayerData.cookFood.name == null ||
           RePlayer.Instance.PlayerData.cookFood.name == string.Empty)
        {
    	    if(targetFoodIcon.foodData != foodData){
    		    targetFoodIcon.foodData = foodData;
    		    NGUITools.PlaySound(Resources.Load("Sound/GetFood") as AudioClip);
    		}else if(targetFoodIcon.foodData == foodData){
    		    targetFoodIcon.foodData = null;
    		    NGUITools.PlaySound(Resources.Load("Sound/GetFood") as AudioClip);
    		}else{
                NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
    		}
        }else{
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }
    }

    public void CookButtonClicked(){
    	NGUITools.PlaySound(Resources.Load("Sound/FoodCrafting") as AudioClip);
		// Charges the same rounded cost that Update checked with HaveItem.
		RePlayer.Instance.CostItem(new GetResource(1,Mathf.RoundToInt(targetFoodIcon.foodData.supplyCost * RePlayer.Instance.PlayerData.cookCostRate)));
    	// Starts a 2.75-length event with a random roll from 0 to 100 and the computed success
    	// rate, passing the string "CookFinished" and this gameObject.
    	LocalEventController.Instance.StartDoingStuff(
    			LTLocalization.GetText("烹饪") + ":" + LTLocalization.GetText(targetFoodIcon.foodData.name), 2.75f, "CookFinished", Random.Range(0f,100f), GetCookSuccessRate(targetFoodIcon.foodData), gameObject);
    }
    /// <summary>
    /// Returns the rounded exp of the first recipe with a matching name, or 0 if the player lacks
    /// it.
    /// </summary>
    public int GetFoodExp(ReFoodData foodData){
    	for(int i = 0;i < RePlayer.Instance.PlayerData.foodRecipes.Count;i++){
    		if(RePlayer.Instance.PlayerData.foodRecipes[i].name == foodData.name){
    			return Mathf.RoundToInt(RePlayer.Instance.PlayerData.foodRecipes[i].exp);
    		}
    	}
    	return 0;
    }
    /// <summary>
    /// Rate = 30 + 5*campBuildingLv[8] - 10*lv + round(exp/2) + cookSuccessRateAdd. For example,
    /// level 2, lv 3, exp 40 and a bonus of 4 give 30+10-30+20+4 = 34.
    /// </summary>
    public float GetCookSuccessRate(ReFoodData foodData){
    	return 30 + 5 * ReGameController.Instance.worldData.campBuildingLv[8] - 10 * foodData.lv 
    			+ Mathf.RoundToInt(0.5f * GetFoodExp(foodData)) + RePlayer.Instance.PlayerData.cookSuccessRateAdd;
    }
    /// <summary>
    /// The result picks an exp range and a buff multiplier. A result outside the four cases keeps a
    /// multiplier of 1 and adds no exp.
    /// </summary>
    public void CookFinished(EventInteractResult result){
		// Records that this food has been cooked at least once.
		ReGameDataController.playerPrefData.playerPrefData.SetKey("FoodCollectionID" + targetFoodIcon.foodData.name, 1);
		HeroBuffData foodBuff = new HeroBuffData();
		foodBuff.name = targetFoodIcon.foodData.name;
		foodBuff.time = targetFoodIcon.foodData.lastDay * 24;
		float mulAdd = 1;
		switch(result){
		case(EventInteractResult.BigSuccess):
			AddFoodExp(targetFoodIcon.foodData.name, Random.Range(15f,20f), targetFoodIcon.foodData.lv);
			mulAdd = Random.Range(1.5f,1.75f);
			break;
		case(EventInteractResult.Success):
			AddFoodExp(targetFoodIcon.foodData.name, Random.Range(10f,15f), targetFoodIcon.foodData.lv);
			mulAdd = Random.Range(0.75f,1.25f);
			break;
		case(EventInteractResult.Fail):
			AddFoodExp(targetFoodIcon.foodData.name, Random.Range(5f,10f), targetFoodIcon.foodData.lv);
			mulAdd = Random.Range(0.1f,0.5f);
			break;
		case(EventInteractResult.BigFail):
			AddFoodExp(targetFoodIcon.foodData.name, Random.Range(1f,5f), targetFoodIcon.foodData.lv);
			mulAdd = - Random.Range(0.25f,0.5f);
			break;
		}
		// The multiplier is rounded to one decimal before scaling, so 1.63 becomes 1.6. The sign
		// test below uses the unrounded value, and a BigFail passes false to TeamAddBuff.
		foodBuff.speAddData = targetFoodIcon.foodData.speAddData * (float)(System.Math.Round(mulAdd,1));
		// The returned buff is kept as cookBuff, and Update reads its time to show remaining days
		// and the cover fill.
		RePlayer.Instance.PlayerData.cookBuff = RePlayer.Instance.PlayerData.TeamAddBuff(foodBuff, mulAdd < 0 ? false : true);
		RePlayer.Instance.PlayerData.cookFood = targetFoodIcon.foodData;
		RePlayer.Instance.PlayerData.cookResult = result;
		PopInfoManager.Instance.AddInfoTab("ReItemIcon", 
			targetFoodIcon.foodData.name,
			LTLocalization.GetText("烹饪") + LTLocalization.GetText(targetFoodIcon.foodData.name) + " " + LTLocalization.GetText(GlobalData.SuccessText[(int)result]) + "!",
			"eat");
		PotNpcTalk(result);
    }
    public  void PotNpcTalk(EventInteractResult result){
    	talkUI.GetComponent<TweenScale>().ResetToBeginning();
		talkUI.GetComponent<TweenScale>().PlayForward();
		talkUI.GetComponent<TweenAlpha>().ResetToBeginning();
		talkUI.GetComponent<TweenAlpha>().PlayForward();
	    switch(result){
		case(EventInteractResult.BigSuccess):
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = LTLocalization.GetText("(两眼放光，若隐若现的笑容)");
			break;
		case(EventInteractResult.Success):
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = LTLocalization.GetText("(满意地点点头)");
			break;
		case(EventInteractResult.Fail):
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = LTLocalization.GetText("(不满地撇撇嘴)");
			break;
		case(EventInteractResult.BigFail):
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = LTLocalization.GetText("(沮丧地摇头)");
			break;
		}
    }
    /// <summary>
    /// Gain = addNum * cookExpRate * (1 + 0.2*(6 - foodLv)), clamped to 0 to 100. For example, an
    /// addNum of 10 at rate 1 gives 20 for lv 1 and 10 for lv 6. Recipes already at 100 are
    /// skipped, so mastery is counted once.
    /// </summary>
    public void AddFoodExp(string foodName, float addNum, int foodLv){
    	for(int i = 0;i < RePlayer.Instance.PlayerData.foodRecipes.Count;i++){
    		if(RePlayer.Instance.PlayerData.foodRecipes[i].name == foodName && RePlayer.Instance.PlayerData.foodRecipes[i].exp != 100){
    			RePlayer.Instance.PlayerData.foodRecipes[i].exp = Mathf.Clamp(RePlayer.Instance.PlayerData.foodRecipes[i].exp 
    																	+ addNum * RePlayer.Instance.PlayerData.cookExpRate * (1 + 0.2f * (6 - foodLv)), 0 , 100);
    			// Exact comparison works because Clamp returns exactly 100 when capped. Mastery
    			// adds 1 + foodLv to the success bonus.
    			if(RePlayer.Instance.PlayerData.foodRecipes[i].exp == 100){
    				RePlayer.Instance.PlayerData.foodRecipeFinished++;
    				RePlayer.Instance.PlayerData.cookSuccessRateAdd += (1 + foodLv);
    			}
    			break;
    		}
    	}
    }
}
