/*
 * Makes a clickable world sprite that hands out a reward after a set number of clicks.
 * GeneratePickupResource fills resource from pickupData. Start and OnMouseExit pick a resting
 * material from that resource, and OnMouseOver swaps in an outline. Update fades the sprite and
 * switches its collider with the fight state. OnMouseDown counts pickupData.clickTime down; the
 * final click applies side effects, grants a reward chosen by itemLimit or resource.sourceID and
 * marks the mission target finished. After that it either destroys the object or shows an end
 * sprite and keeps the collider off.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUp : MonoBehaviour {
    /// <summary>
    /// When true, a final click that finds no end sprite leaves the object in the scene instead of
    /// destroying it.
    /// </summary>
    public bool noDestroy;
    /// <summary>
    /// Forces the important material at rest, whatever the resource is.
    /// </summary>
    public bool importantItem;
    /// <summary>
    /// Supplies the click count, sound name, side effects, reward limits and speech lines;
    /// clickTime is counted down in place on every non-final click.
    /// </summary>
    public PickupPrefabData pickupData;
    /// <summary>
    /// Reward for the final click; a sourceID above -1 gives it as an item, and -1 or one of the
    /// listed negative IDs selects a text, tactic, diplomacy, ticket, recipe or blueprint branch
    /// instead.
    /// </summary>
    public GetResource resource;
    /// <summary>
    /// Set on the final click; from then on, leaving the hover restores the original material
    /// rather than the important one.
    /// </summary>
    public bool clicked;
	/// <summary>
	/// With a sourceID of -1, shows a random text entry instead of textTitle and textInfo, and it
	/// also removes the important material.
	/// </summary>
	public bool randomTextInfo;
    public string textTitle;
    public string textInfo;

    /// <summary>
    /// If set, the pickup can only be collected once this room's OneRoomController reports its door
    /// as opened.
    /// </summary>
    public GameObject room;
    public ReMissionData missionTarget;
    /// <summary>
    /// Shown after collection; when null it is loaded on the final click from the current sprite's
    /// name plus _end.
    /// </summary>
    public Sprite endSprite;
    /// <summary>
    /// Captured in Start before any material swap, so hover exit can return to it.
    /// </summary>
    private Material originMaterial;
    private Material outLineMaterial;
    private Material importantMaterial;

    /// <summary>
    /// The collider state Update restores outside fights; it becomes false once the end sprite is
    /// shown, which keeps the pickup from being clicked again.
    /// </summary>
    private bool oringinColliderState = true;

	void Start () {
        // Read before the important material is applied below, so this keeps the sprite's own
        // material.
        originMaterial = GetComponent<SpriteRenderer>().material;
        // Both materials are loaded by name from Resources; the outline is for hover and the
        // important one marks highlighted pickups.
        outLineMaterial = (Material)Resources.Load("PickUpMaterial", typeof(Material));
        importantMaterial = (Material)Resources.Load("FurnitureImportant", typeof(Material));
        // The same test appears in OnMouseExit: a fixed-text pickup (sourceID -1, not random) or
        // one flagged importantItem gets the important material.
        if ((resource != null && resource.sourceID == -1 && !randomTextInfo) || importantItem)
        {
            GetComponent<SpriteRenderer>().material = importantMaterial;
        }

	}

    /// <summary>
    /// A forced resource wins when its num is non-zero; otherwise one limit is drawn from
    /// randomItemLimit and stored in itemLimit. With neither, resource is left as it was.
    /// </summary>
    public void GeneratePickupResource()
    {
        if (pickupData.forceResource.num != 0)
        {
            resource = pickupData.forceResource;
        }
        else if (pickupData.randomItemLimit.Length > 0)
        {
            // The treasure level moves both ends of the integer roll: with treasureLv 3 the roll
            // is Random.Range(3, 16), so 3 to 15 because the upper bound is exclusive. That result
            // is multiplied by valueRate and held at 1 or more.
            int randomValue = ReGameController.Instance.worldData.playerPoint.treasureLv;
            pickupData.itemLimit = pickupData.randomItemLimit[Random.Range(0, pickupData.randomItemLimit.Length)];
            // Weapon, armor and decoration limits leave resource untouched here; OnMouseDown
            // grants those through GetRandomItem, keyed on itemLimit.
            if (pickupData.itemLimit != RewardTypeLimit.weapon && pickupData.itemLimit != RewardTypeLimit.armor && pickupData.itemLimit != RewardTypeLimit.decoration)
            {
                resource = ReGameController.Instance.GetRandomResource(pickupData.itemLimit, Mathf.Max(1, Random.Range(randomValue, 10 + randomValue * 2) * pickupData.valueRate));
            }
        }


    }
	

	void Update () {
        // Outside a fight, alpha rises by half per real-time second up to 1; from 0.2 that takes
        // 1.6 seconds.
        if (FightController.Instance.fightState == FightState.notFighting)
        {
            GetComponent<BoxCollider>().enabled = oringinColliderState;
            if (GetComponent<SpriteRenderer>().color.a < 1f)
            {
                GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, RealTime.deltaTime * 0.5f);
            }
            else
            {
                // Snaps any overshoot to exactly 1 and keeps the RGB values.
                GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1f);
            }
        }
        else
        {
            // During a fight the pickup can't be clicked. Outdoors it also fades toward 0.2 alpha
            // at the same rate, and indoors it keeps its current alpha.
            GetComponent<BoxCollider>().enabled = false;
            if (LocalEventController.Instance.isIndoor == false)
            {
                if (GetComponent<SpriteRenderer>().color.a > 0.2f)
                {
                    GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, RealTime.deltaTime * 0.5f);
                }
                else
                {
                    // Holds the floor at exactly 0.2 once the fade passes it.
                    GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 0.2f);
                }
            }
        }
	}

    void OnMouseOver()
    {
        // Outlines only when the cursor isn't over an NGUI widget, so UI drawn on top of the
        // pickup doesn't highlight it.
        if (UICamera.Raycast(Input.mousePosition) == false)
        {
            GetComponent<SpriteRenderer>().material = outLineMaterial;
        }
    }

    /// <summary>
    /// Restores the resting material: the important one for a highlighted pickup that hasn't been
    /// clicked yet, and the original one in every other case.
    /// </summary>
    void OnMouseExit()
    {
        //本来不应该缓存材质的，而应该初始化其他材质对象
        if ((resource != null && resource.sourceID == -1 && !randomTextInfo) || importantItem)
        { 
            if(!clicked )
            {
                GetComponent<SpriteRenderer>().material = importantMaterial; 
            }
            else
            {
                GetComponent<SpriteRenderer>().material = originMaterial;
            }
        }
        else
        {
            GetComponent<SpriteRenderer>().material = originMaterial;
        }
    }

    private void CreateClickSand()
    {
        // Spawns the ClickSand prefab as a child and places it at the cursor's world position as
        // seen by the UI camera.
        GameObject temp = NGUITools.AddChild(gameObject, Resources.Load("ClickSand") as GameObject);
        temp.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the cursor's x and y but forces z to -1.
        temp.transform.position = new Vector3(temp.transform.position.x, temp.transform.position.y, -1f);
    }

    void OnMouseDown()
    {
        // Clicks are ignored over NGUI widgets and during fights.
        if(UICamera.Raycast(Input.mousePosition) == false && FightController.Instance.fightState == FightState.notFighting)
        {
            // Reach test on the x offset from the player; if it fails, the player speaks a brief
            // line for 0.5 seconds instead.
            if (transform.position.x - PlayerArmy.Instance.transform.position.x < 1f)
            {
                // A closed room door stops collection with a spoken line and returns early, so
                // clickTime is not spent.
                if(room != null && room.GetComponent<OneRoomController>().doorOpened == false)
                {
                    PlayerArmy.Instance.PlayerTalk("得先进入房间才行");
                    return;
                }
                // Every click before the last only plays the click sound, spawns sand and counts
                // down. With clickTime 3, clicks one and two bring it to 1, and the third click
                // collects; a value of 0 or 1 collects on the first click.
                if (pickupData.clickTime > 1)
                {
                    //点击的声音
                    if (pickupData.clickSoundName != string.Empty)
                    {
                        AudioSource.PlayClipAtPoint(Resources.Load("Sound/" + pickupData.clickSoundName) as AudioClip, transform.position);
                    }
                    CreateClickSand();
                    pickupData.clickTime--;

                }
                else
                {
                    // Final click: the pickup is now treated as clicked for the hover material.
                    clicked = true;
                    CreateClickSand();
                    // Adds one to the persistent value stored under AchData2.
                    ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData2", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData2") + 1);
                    if (transform.Find("LittleHand") != null)
                    {
                        transform.Find("LittleHand").gameObject.SetActive(false);
                    }

                    // Each side effect runs only when its pickupData value is non-zero, and all of
                    // them run before the reward.
                    if (pickupData.changeResistStrength != 0f)
                    {
                        ReGameController.Instance.ChangeResistStrength(pickupData.changeResistStrength);
                    }

                    if (pickupData.clickExplodeDamage != 0)
                    {
                        // The explosion sits above the pivot by half the sprite height times 0.186
                        // and is parented to this pickup's parent, so a parent transform must
                        // exist. The damage value only gates this; the punishment is always LoseHp
                        // with 1.
                        LocalEventController.Instance.CreateExplodeAtPos(transform.position + new Vector3(0f, GetComponent<SpriteRenderer>().size.y * 0.5f * 0.186f, 0f), transform.parent.gameObject, "小爆炸");
                        LocalEventController.Instance.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                    } 

                    //捡起物品声音
                    if(pickupData.clickSoundName != string.Empty)
                    {
                        // The same clickSoundName is played again here, as a UI sound at volume
                        // 0.9.
                        NGUITools.PlaySound(Resources.Load("Sound/" + pickupData.clickSoundName) as AudioClip, 0.9f);
                    }

                    // Equipment-type limits give one random item of that type at equipRareLv and
                    // ignore resource; every other limit is handled by resource.sourceID.
                    if(pickupData.itemLimit == RewardTypeLimit.weapon
                        || pickupData.itemLimit == RewardTypeLimit.armor
                        || pickupData.itemLimit == RewardTypeLimit.decoration
                        || pickupData.itemLimit == RewardTypeLimit.equipment)
                    {
                        LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[]{pickupData.itemLimit}, pickupData.equipRareLv, Vector3.zero);
                    }
                    else 
                    {
                        //捡起来是数值物品
                        if (resource.sourceID > -1)
                        {
                            // An ordinary resource is granted only when num is non-zero. The
                            // player then says a line from pickUpSpeak or, when there is none, has
                            // a 10% chance of a generic line.
                            if (resource.num != 0)
                            {
                                RePlayer.Instance.GetItem(resource, transform.position);
                            }

                            if (pickupData.pickUpSpeak.Length != 0)
                            {
                                PlayerArmy.Instance.PlayerTalk(pickupData.pickUpSpeak[Random.Range(0, pickupData.pickUpSpeak.Length)], false, 2f);
                            }
                            else if (Random.value < 0.1f)
                            {
                                PlayerArmy.Instance.PlayerTalk(GlobalData.PickUpTalk[Random.Range(0, GlobalData.PickUpTalk.Length)], false, 2f);
                            }

                        }
                        else if (resource.sourceID == -1)
                        {
                            if (randomTextInfo)
                            {
                                List<int> normalTextList = new List<int> ();
                                List<int> branchTextList = new List<int> ();
                                // Sorts text entries: those with readBranchMissionID -1 are always
                                // eligible, and the others only while their branch mission has not
                                // happened.
                                for (int i = 0; i < ReGameDataController.Instance.reTextData.Count; i++)
                                {
                                    if ( ReGameDataController.Instance.reTextData [i].readBranchMissionID == -1)
                                    {
                                        normalTextList.Add (i);
                                    }
                                    else
                                    {
                                        if (ReGameController.Instance.worldData.BranchMissionHappened.Contains (ReGameDataController.Instance.reTextData [i].readBranchMissionID) == false)
                                        {
                                            branchTextList.Add (i);
                                        }
                                    }
                                }

                                // A normal entry is chosen first. A branch entry replaces it only
                                // when dangerLv exceeds governmentDanger by 3 or more, a 7.5% roll
                                // passes and a branch entry is available; for example, dangerLv 5
                                // with governmentDanger 2 qualifies.
                                int textID = normalTextList [Random.Range (0, normalTextList.Count)];
                                if (ReGameController.Instance.worldData.playerPoint.dangerLv - ReGameController.Instance.worldData.playerPoint.governmentDanger >= 3 && Random.value <= 0.075f && branchTextList.Count > 0)
                                {
                                    textID = branchTextList [Random.Range (0, branchTextList.Count)];
                                }

                                // Passes the chosen index into reTextData.
                                AreaGameController.Instance.ShowPaperInfo (textID);
                            }
                            else
                            {
                                // Fixed-text pickups show their own title and body.
                                AreaGameController.Instance.ShowPaperInfo(textTitle, textInfo);
                            }
                        }
                        else if (resource.sourceID == -90)
                        {
                            //获得战术
                            if(LocalEventController.Instance.GetRandomTactic() == false)
                            {
                                // When GetRandomTactic reports failure, the pickup is sold: a
                                // notice appears and money worth 1.5 times the base reward value
                                // is given at the pickup.
                                PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("战术已满，自动出售"));
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), transform.position);
                            }

                            // Plays whether or not the tactic was added.
                            NGUITools.PlaySound(Resources.Load("Sound/PickUp") as AudioClip);
                        }
                        else if(resource.sourceID == -91)
                        {
                            //获得交涉
                            if(LocalEventController.Instance.GetRandomDiplomacy() == false)
                            {
                                // Same sell fallback as the tactic branch, triggered when
                                // GetRandomDiplomacy fails.
                                PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("通讯频道已满，自动出售"));
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), transform.position);
                            }
                            NGUITools.PlaySound(Resources.Load("Sound/PickUp") as AudioClip);
                        }else if(resource.sourceID == -92)
                        {
                            //获得赌场船票
                            LocalEventController.Instance.GetGambleTicket();
                            NGUITools.PlaySound(Resources.Load("Sound/Paper") as AudioClip);
                        }else if(resource.sourceID == -93)
                        {
                            ReFoodData foodData = LocalEventController.Instance.GetRandomFoodRecipe();
                            // A null recipe falls back to the same money sale.
                            if (foodData == null)
                            {
                                PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("菜谱已满，自动出售"));
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), transform.position);
                            }
                            else
                            {
                                RePlayer.Instance.PlayerData.AddFoodRecipe(foodData.name, true);
                                //第一次获得菜谱，触发剧情
                                if(ReGameController.Instance.worldData.plotHappened.Contains(40) == false)
                                {
                                    // Plot 40 fires the first time a recipe is added here, checked
                                    // against plotHappened.
                                    PlotController.Instance.PlotHappen(40);
                                }
                            }
                            // Plays for both the sale and the recipe outcome.
                            NGUITools.PlaySound(Resources.Load("Sound/Paper") as AudioClip);
                        }else if(resource.sourceID == -94)
                        {
                            string carPartData = LocalEventController.Instance.GetRandomCarPartRecipe();
                            // A null blueprint falls back to the money sale; this branch plays no
                            // sound.
                            if(carPartData == null)
                            {
                                PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("蓝图已满，自动出售"));
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), transform.position);
                            }
                            else
                            {
                                RePlayer.Instance.PlayerData.GetCarPartRecipe(carPartData, false, false);
                            }
                        }
                    }

                    // Runs after every reward branch.
                    if (missionTarget != null)
                    {
                        missionTarget.finished = true;
                    }

                    //变换为已触碰图片
                    if(endSprite == null)
                    {
                        // Lazy lookup of PickUp/<sprite name>_end; it stays null if no such asset
                        // exists.
                        endSprite = (Sprite)Resources.Load("PickUp/" + GetComponent<SpriteRenderer>().sprite.name + "_end", typeof(Sprite));
                    }

                    if(endSprite == null)
                    {
                        // With no end sprite, the object is destroyed unless noDestroy is set, in
                        // which case it stays with its collider as it was.
                        if (noDestroy == false)
                        {
                            Destroy(gameObject);
                        }
                    }
                    else
                    {
                        // Stops any sprite animation so it can't replace the end sprite.
                        if(GetComponent<UI2DSpriteAnimation>() != null)
                        {
                            GetComponent<UI2DSpriteAnimation>().enabled = false;
                        }
                        GetComponent<SpriteRenderer>().sprite = endSprite;
                        GetComponent<BoxCollider>().enabled = false;
                        // Stored as well, because Update would otherwise turn the collider back on
                        // whenever no fight is running.
                        oringinColliderState = false;
                    }
                }
            }
            else
            {
                PlayerArmy.Instance.PlayerTalk("太远了", false, 0.5f);
            }
        }
    }
}
