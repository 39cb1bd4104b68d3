/*
 * Keeps a set of wandering hero figures in the camp in step with the player's hero list, walks
 * them back and forth, and shows speech bubbles above them. On the first Update it destroys any
 * skeletons already in heroSkeleton and spawns one per player hero. Later frames call
 * RefreshCampArmy, which removes figures whose hero left or became locked and adds figures for new
 * unlocked heroes. Each frame also advances every figure's random wander state, answers clicks on
 * a figure, runs a self-talk timer and toggles campTyreMark. All speech ends in the
 * PlayerTalk(SkeletonAnimation, ...) overload, which reuses or creates one bubble per hero.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class CampPlayerArmy : MonoBehaviour
{
	/// <summary>
	/// One entry per spawned figure, and its index is the one PlayerTalk(int, ...) and the click
	/// handling use. Each entry's GameObject must carry a Hero component, because nearly every
	/// method reads it.
	/// </summary>
	public List<SkeletonAnimation> heroSkeleton;

	public float NPCSpeed;

	/// <summary>
	/// Two corners of the wander area in local space. [0].x and [1].x are the left and right
	/// turn-around limits, and [0].y to [1].y bounds the random spawn height.
	/// </summary>
	public Vector2[] heroMoveRange;

	public GameObject campTyreMark;

	/// <summary>
	/// False until StartBuildArmy has run once, and Update uses it to choose between a full rebuild
	/// and an incremental refresh.
	/// </summary>
	private bool startBuilded;

	/// <summary>
	/// A 180° turn about Y mirrors a figure. Update treats this rotation as facing left and
	/// Quaternion.identity as facing right.
	/// </summary>
	private Quaternion leftRotation = Quaternion.Euler(0f, 180f, 0f);

	/// <summary>
	/// Seconds left until some hero speaks unprompted. It is counted down with RealTime.deltaTime,
	/// and only while the conditions in Update hold.
	/// </summary>
	private float nextSelfTalk;

	private static CampPlayerArmy _instance;

	public static CampPlayerArmy Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		// The last CampPlayerArmy to wake becomes Instance. The first self-talk comes after 1 to
		// 20 seconds.
		_instance = this;
		this.nextSelfTalk = UnityEngine.Random.Range(1f, 20f);
	}

	private void Update()
	{
		if (this.startBuilded)
		{
			this.RefreshCampArmy();
		}
		else
		{
			this.StartBuildArmy();
		}
		for (int i = 0; i < this.heroSkeleton.Count; i++)
		{
			this.heroSkeleton[i].GetComponent<Hero>().lastChangeState -= UnityEngine.Time.deltaTime;
			if (this.heroSkeleton[i].GetComponent<Hero>().lastChangeState <= 0f)
			{
				// Idle gets a 25% chance outright. Otherwise an int from 0 to 3 is drawn (the int
				// Range excludes 4) and cast to the state, which can also land on idle.
				this.heroSkeleton[i].GetComponent<Hero>().heroState = ((!(UnityEngine.Random.value < 0.25)) ? ((ArmyNormalState)UnityEngine.Random.Range(0, 4)) : ArmyNormalState.idle);
				// The new state lasts for a time drawn from that state's [min, max] pair in
				// StateTimeLimit, and the facing is then re-rolled 50/50.
				this.heroSkeleton[i].GetComponent<Hero>().lastChangeState = UnityEngine.Random.Range(ArmyStateData.StateTimeLimit[(int)this.heroSkeleton[i].GetComponent<Hero>().heroState][0], ArmyStateData.StateTimeLimit[(int)this.heroSkeleton[i].GetComponent<Hero>().heroState][1]);
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					this.heroSkeleton[i].transform.localRotation = Quaternion.identity;
				}
				else
				{
					this.heroSkeleton[i].transform.localRotation = this.leftRotation;
				}
			}
			// Past either end of the range the figure is turned back inward, overriding the random
			// facing. Left of [0].x it faces right, and right of [1].x it faces left.
			if (this.heroSkeleton[i].transform.localPosition.x < this.heroMoveRange[0].x)
			{
				this.heroSkeleton[i].transform.localRotation = Quaternion.identity;
			}
			else if (this.heroSkeleton[i].transform.localPosition.x > this.heroMoveRange[1].x)
			{
				this.heroSkeleton[i].transform.localRotation = this.leftRotation;
			}
			float speedFactor = 0f;
			switch (this.heroSkeleton[i].GetComponent<Hero>().heroState)
			{
			case ArmyNormalState.idle:
				speedFactor = 0f;
				break;
			case ArmyNormalState.run:
				speedFactor = 1.5f;
				break;
			case ArmyNormalState.walk:
				speedFactor = 1f;
				break;
			case ArmyNormalState.work:
				speedFactor = 0f;
				break;
			}
			// Vector3.left times a negative factor moves right, so facing right (identity) negates
			// the factor. Example: walking right with NPCSpeed 2 at 60 fps adds about +0.033 to x
			// per frame, and running would add 0.05.
			if (this.heroSkeleton[i].transform.localRotation == Quaternion.identity)
			{
				speedFactor = -speedFactor;
			}
			if (speedFactor != 0f)
			{
				this.heroSkeleton[i].transform.localPosition += Vector3.left * UnityEngine.Time.deltaTime * this.NPCSpeed * speedFactor;
			}
		}
		if (UnityEngine.Input.GetMouseButtonDown(0) || UnityEngine.Input.GetMouseButtonDown(1))
		{
			// Only the first figure in list order with mouseIsOver set answers a left or right
			// click. The value -1 means no figure was under the pointer.
			int clickedHeroIndex = -1;
			for (int j = 0; j < this.heroSkeleton.Count; j++)
			{
				if (this.heroSkeleton[j].GetComponent<Hero>().mouseIsOver)
				{
					clickedHeroIndex = j;
					break;
				}
			}
			if (clickedHeroIndex != -1)
			{
				List<string> availableCampHeroTalkText = this.GetAvailableCampHeroTalkText();
				this.PlayerTalk(clickedHeroIndex, availableCampHeroTalkText[UnityEngine.Random.Range(0, availableCampHeroTalkText.Count)], false);
			}
		}
		// Self-talk pauses while the plot UI is shown, in Version.CheckVersion, and while
		// timeScale is 0.
		if (!PlotController.Instance.plotUI.activeInHierarchy && ReGameDataController.Instance.Version != Version.CheckVersion && UnityEngine.Time.timeScale != 0f)
		{
			this.nextSelfTalk -= RealTime.deltaTime;
			if (this.nextSelfTalk <= 0f)
			{
				// More heroes shorten the gap: with 4 heroes the next line comes after 3 to 18
				// seconds. Version.SpeShowVersion uses the int overload instead, giving 4 to 9.
				this.nextSelfTalk = ((ReGameDataController.Instance.Version != Version.SpeShowVersion) ? UnityEngine.Random.Range(5f - RePlayer.Instance.PlayerData.heros.Count * 0.5f, 20f - RePlayer.Instance.PlayerData.heros.Count * 0.5f) : UnityEngine.Random.Range(4, 10));
				List<string> selfTalkTexts = this.GetAvailableCampHeroTalkText();
				this.PlayerTalk(selfTalkTexts[UnityEngine.Random.Range(0, selfTalkTexts.Count)]);
			}
		}
		// The mark is shown only while no scene has been passed and is hidden from the first
		// passed scene on. The activeInHierarchy checks avoid calling SetActive every frame.
		if (RePlayer.Instance.PlayerData.scenePassed == 0 && !this.campTyreMark.activeInHierarchy)
		{
			this.campTyreMark.SetActive(true);
		}
		else if (RePlayer.Instance.PlayerData.scenePassed >= 1 && this.campTyreMark.activeInHierarchy)
		{
			this.campTyreMark.SetActive(false);
		}
	}

	/// <summary>
	/// Searches by reference equality on heroData and returns null when no spawned figure belongs
	/// to that hero.
	/// </summary>
	public Hero GetHeroScript(HeroData heroData)
	{
		for (int i = 0; i < this.heroSkeleton.Count; i++)
		{
			if (this.heroSkeleton[i].GetComponent<Hero>().heroData == heroData)
			{
				return this.heroSkeleton[i].GetComponent<Hero>();
			}
		}
		return null;
	}

	/// <summary>
	/// Collects the texts usable now, which callers later pass through LTLocalization.GetText. An
	/// entry qualifies when scenePassed lies in [minScenePassed, maxScenePassed], where a max of -1
	/// means no upper bound. If buildingNeedUnlocked is not -1, that camp building's level must
	/// also be at least 0. Example: min 2, max -1 and building -1 match any player with two or more
	/// passed scenes.
	/// </summary>
	private List<string> GetAvailableCampHeroTalkText()
	{
		List<string> talkTexts = new List<string>();
		for (int i = 0; i < ReGameDataController.Instance.reCampHeroTalkData.Count; i++)
		{
			if (RePlayer.Instance.PlayerData.scenePassed >= ReGameDataController.Instance.reCampHeroTalkData[i].minScenePassed && (ReGameDataController.Instance.reCampHeroTalkData[i].maxScenePassed == -1 || RePlayer.Instance.PlayerData.scenePassed <= ReGameDataController.Instance.reCampHeroTalkData[i].maxScenePassed) && (ReGameDataController.Instance.reCampHeroTalkData[i].buildingNeedUnlocked == -1 || ReGameController.Instance.worldData.campBuildingLv[ReGameDataController.Instance.reCampHeroTalkData[i].buildingNeedUnlocked] >= 0))
			{
				talkTexts.Add(ReGameDataController.Instance.reCampHeroTalkData[i].text);
			}
		}
		return talkTexts;
	}

	/// <summary>
	/// Destroys in reverse order and clears the list, so scene-assigned skeletons do not survive.
	/// It then spawns one figure per player hero with no locked check; locked ones are dropped by
	/// the next RefreshCampArmy.
	/// </summary>
	private void StartBuildArmy()
	{
		for (int i = this.heroSkeleton.Count - 1; i >= 0; i--)
		{
			UnityEngine.Object.Destroy(this.heroSkeleton[i].gameObject);
		}
		this.heroSkeleton.Clear();
		for (int j = 0; j < RePlayer.Instance.PlayerData.heros.Count; j++)
		{
			this.AddNewHeroSkeleton(j);
		}
		this.startBuilded = true;
	}

	/// <summary>
	/// The first pass removes, with a smoke effect, each figure whose heroData is no longer in the
	/// player's list or is now locked. The second pass spawns, also with smoke, a figure for each
	/// unlocked hero that has none, matched by reference.
	/// </summary>
	private void RefreshCampArmy()
	{
		for (int i = 0; i < this.heroSkeleton.Count; i++)
		{
			if (!RePlayer.Instance.PlayerData.heros.Contains(this.heroSkeleton[i].GetComponent<Hero>().heroData) || this.heroSkeleton[i].GetComponent<Hero>().heroData.locked)
			{
				ReGameController.Instance.CreateSmoke(base.transform, this.heroSkeleton[i].transform.position);
				UnityEngine.Object.Destroy(this.heroSkeleton[i].gameObject);
				this.heroSkeleton.Remove(this.heroSkeleton[i]);
			}
		}
		for (int j = 0; j < RePlayer.Instance.PlayerData.heros.Count; j++)
		{
			if (!RePlayer.Instance.PlayerData.heros[j].locked)
			{
				bool hasSkeleton = false;
				for (int k = 0; k < this.heroSkeleton.Count; k++)
				{
					if (this.heroSkeleton[k].GetComponent<Hero>().heroData == RePlayer.Instance.PlayerData.heros[j])
					{
						hasSkeleton = true;
						break;
					}
				}
				if (!hasSkeleton)
				{
					GameObject newHeroObject = this.AddNewHeroSkeleton(j);
					ReGameController.Instance.CreateSmoke(base.transform, newHeroObject.transform.position);
				}
			}
		}
	}

	public GameObject AddNewHeroSkeleton(int id)
	{
		// The skin name is written onto the shared prefab before cloning, so the new instance
		// starts with it, and the prefab keeps the value afterwards. The name is "skin" plus the
		// job's skinID, plus "f" when sex is not 0; for example, skinID 3 and sex 1 give "skin3f".
		RePrefabController.Instance.heroPrefab.GetComponent<SkeletonAnimation>().initialSkinName = "skin" + ReGameDataController.Instance.GetJobData(RePlayer.Instance.PlayerData.heros[id].jobName).skinID + ((RePlayer.Instance.PlayerData.heros[id].sex != 0) ? "f" : string.Empty);
		// The figure is added under this object's parent, as a sibling of this object rather than
		// as its child.
		GameObject heroObject = NGUITools.AddChild(base.transform.parent.gameObject, RePrefabController.Instance.heroPrefab);
		// The prefab's Rigidbody is removed here; camp figures move only through the localPosition
		// changes in Update.
		UnityEngine.Object.Destroy(heroObject.GetComponent<Rigidbody>());
		heroObject.GetComponent<Hero>().heroData = RePlayer.Instance.PlayerData.heros[id];
		// One random value is used for both y and z, so a figure's depth always equals its height.
		float heightAndDepth = UnityEngine.Random.Range(this.heroMoveRange[0].y, this.heroMoveRange[1].y);
		heroObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(this.heroMoveRange[0].x, this.heroMoveRange[1].x), heightAndDepth, heightAndDepth);
		heroObject.transform.localScale = RePlayer.Instance.PlayerData.heros[id].GetHeroSkeletonScale() * 0.85f;
		// Only the collider's z size is divided by the x scale; its x and y sizes are kept.
		heroObject.GetComponent<BoxCollider>().size = new Vector3(heroObject.GetComponent<BoxCollider>().size.x, heroObject.GetComponent<BoxCollider>().size.y, heroObject.GetComponent<BoxCollider>().size.z / heroObject.transform.localScale.x);
		this.heroSkeleton.Add(heroObject.GetComponent<SkeletonAnimation>());
		return heroObject;
	}

	/// <summary>
	/// Shows talkText over one figure, translated through LTLocalization.GetText unless
	/// notranslation is true. Each hero keeps a single bubble: an existing one is reactivated, its
	/// lastActiveTime is reset to 0 and both tweens replay from the start.
	/// </summary>
	public void PlayerTalk(SkeletonAnimation skeleton, string talkText, bool notranslation)
	{
		if (skeleton.GetComponent<Hero>().heroTalkUI != null)
		{
			skeleton.GetComponent<Hero>().heroTalkUI.SetActive(true);
			skeleton.GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime = 0f;
			skeleton.GetComponent<Hero>().heroTalkUI.transform.Find("TalkText").GetComponent<UILabel>().text = ((!notranslation) ? LTLocalization.GetText(talkText) : talkText);
			skeleton.GetComponent<Hero>().heroTalkUI.GetComponent<TweenScale>().ResetToBeginning();
			skeleton.GetComponent<Hero>().heroTalkUI.GetComponent<TweenScale>().PlayForward();
			skeleton.GetComponent<Hero>().heroTalkUI.GetComponent<TweenAlpha>().ResetToBeginning();
			skeleton.GetComponent<Hero>().heroTalkUI.GetComponent<TweenAlpha>().PlayForward();
		}
		else
		{
			// For a hero's first bubble, it is created under GameUI at zero scale, placed 0.42
			// above the figure and tied to it through followTarget.
			GameObject talkUI = NGUITools.AddChild(ReGameController.Instance.GameUI, RePrefabController.Instance.heroTalkUIPrefab);
			talkUI.GetComponent<HeroTalkUI>().followTarget = skeleton.gameObject;
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = ((!notranslation) ? LTLocalization.GetText(talkText) : talkText);
			talkUI.transform.localScale = Vector3.zero;
			talkUI.transform.position = skeleton.transform.position + new Vector3(0f, 0.42f, 0f);
			skeleton.GetComponent<Hero>().heroTalkUI = talkUI;
			// The sprite and label take two consecutive depths from a shared counter. The counter
			// climbs by 2 per new bubble and wraps to -300 once it reaches 0; for example, -2
			// gives sprite -2 and label -1, then the counter resets to -300.
			talkUI.GetComponent<UISprite>().depth = AreaGameController.Instance.NPCTalkUIDepth;
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().depth = AreaGameController.Instance.NPCTalkUIDepth + 1;
			AreaGameController.Instance.NPCTalkUIDepth += 2;
			if (AreaGameController.Instance.NPCTalkUIDepth >= 0)
			{
				AreaGameController.Instance.NPCTalkUIDepth = -300;
			}
		}
		// The sound plays for both reused and newly created bubbles.
		NGUITools.PlaySound(UnityEngine.Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.6f);
	}

	public void PlayerTalk(int heroID, string talkText, bool notranslation)
	{
		this.PlayerTalk(this.heroSkeleton[heroID], talkText, notranslation);
	}

	public void PlayerTalk(string talkText, bool notranslation)
	{
		// With no figures there is no speaker, so the line is dropped.
		if (this.heroSkeleton.Count <= 0)
		{
			return;
		}
		int talkerIndex = 0;
		List<int> quietHeroIndexes = new List<int>();
		// Heroes with no bubble, or whose bubble has faded to alpha 0, are preferred and one of
		// them is picked at random.
		for (int i = 0; i < this.heroSkeleton.Count; i++)
		{
			if (this.heroSkeleton[i].GetComponent<Hero>().heroTalkUI == null || this.heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<UISprite>().alpha == 0f)
			{
				quietHeroIndexes.Add(i);
			}
		}
		if (quietHeroIndexes.Count > 0)
		{
			talkerIndex = quietHeroIndexes[UnityEngine.Random.Range(0, quietHeroIndexes.Count)];
		}
		else
		{
			// When every bubble is visible, the one with the largest lastActiveTime is reused. If
			// none is above 0, the first figure speaks.
			float longestActiveTime = 0f;
			for (int j = 0; j < this.heroSkeleton.Count; j++)
			{
				if (this.heroSkeleton[j].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime > longestActiveTime)
				{
					longestActiveTime = this.heroSkeleton[j].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime;
					talkerIndex = j;
				}
			}
		}
		this.PlayerTalk(this.heroSkeleton[talkerIndex], talkText, notranslation);
	}

	public void PlayerTalk(string talkText)
	{
		this.PlayerTalk(talkText, false);
	}
}
