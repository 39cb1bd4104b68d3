/*
 * Runs one hero's Spine skeleton in fights and on the map. Each frame it picks a looping animation
 * from heroState, reapplies weapon and helmet attachments, and starts the death sequence once HP
 * reaches zero. Start must run first, because it sets heroSkeleton and selectedObj. Damage and
 * healing go through TakeDamage or TakeSelfDamage, which change heroData and show floating
 * numbers. Numbers from the same source merge into one live label through damageTextList.
 * HeroHeadShow texts created in the same frame stack upward through heroHeadShowTextCount, which
 * Update resets. HeroTalk reuses or creates one speech bubble per hero, and the bubble follows the
 * hero's x position.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Spine;
using Spine.Unity;

public class Hero : MonoBehaviour
{
	/// <summary>
	/// Set after the first Update applies the face attachments, so RefreshHeroFace runs only once
	/// from there.
	/// </summary>
	public bool inited;
	public HeroData heroData;
	public SkeletonAnimation heroSkeleton;
	public ArmyNormalState heroState;
	public float lastChangeState;

	public GameObject selectedObj;
	public bool selected;
	public bool highLighted;
	public bool selectedObjInited;

	public GameObject heroTalkUI;



	/// <summary>
	/// Live damage labels that TakeDamage may merge new hits into; destroyed entries show up as
	/// null and are pruned there.
	/// </summary>
	public List<GameObject> damageTextList;

	/// <summary>
	/// Cleared at the start of every Update, so only texts created in the same frame stack on each
	/// other.
	/// </summary>
	public int heroHeadShowTextCount;

	private string leftFootstepEventName = "leftfootstep";
	private string rightFootstepEventName = "rightfootstep";

	public float chargeTime = 0f;
	public Hero chargeTarget = null;

	/// <summary>
	/// True only while the mouse is over this hero's collider and over no NGUI element.
	/// </summary>
	public bool mouseIsOver = false;
	public bool changePosRun;

	void Start ()
	{
		heroSkeleton = gameObject.GetComponent<SkeletonAnimation> ();
		heroSkeleton.state.Event += HandleEvent;
		selectedObj = transform.Find ("SelectedUI").gameObject;
	}
		
	void Update ()
	{
		if (!selectedObjInited) {
			// Scaling the selection marker by the inverse of this object's x scale keeps its size
			// steady. For example, a scale of 2 gives a target of 0.5.
			selectedObj.GetComponent<TweenScale> ().to = Vector3.one * (1 / transform.localScale.x);
			if (heroData.isNPC) {
				selectedObj.GetComponent<SpriteRenderer> ().color = GlobalData.redSelectedColor;
				selectedObj.transform.Find ("SelectedUILight").GetComponent<SpriteRenderer> ().color = GlobalData.redSelectedColor;
			} else {
				selectedObj.GetComponent<SpriteRenderer> ().color = GlobalData.greenSelectedColor;
				selectedObj.transform.Find ("SelectedUILight").GetComponent<SpriteRenderer> ().color = GlobalData.greenSelectedColor;
			}
			selectedObjInited = true;
		}

		if (UICamera.Raycast (Input.mousePosition)) {
			mouseIsOver = false;
		}

		heroHeadShowTextCount = 0;

		if (heroData.hp <= 0) {
			// Death triggers only during a started fight, or for NPCs. Setting heroState to dead
			// stops this from running twice.
			if (FightController.Instance.fightState == FightState.fightStarted || heroData.isNPC) {
				if (heroState != ArmyNormalState.dead) {
					HeroDieInFight ();
				}
			}
		}

		if (heroState != ArmyNormalState.dead) {
			string aniName = string.Empty;
			switch (heroState) {
			case ArmyNormalState.idle:
				aniName = "idle" + (heroData.GetWeaponUseHand ()).ToString ();
				heroSkeleton.timeScale = 1f;
				break;
			case ArmyNormalState.walk:
				aniName = "walk" + (heroData.GetWeaponUseHand ()).ToString ();
				heroSkeleton.timeScale = 1f;
				break;
			case ArmyNormalState.run:
				aniName = "run" + (heroData.GetWeaponUseHand ()).ToString ();
				heroSkeleton.timeScale = 1f;
				break;
			case ArmyNormalState.work:
				aniName = "work";
				heroSkeleton.timeScale = 1f;
				break;
			case ArmyNormalState.fighting:
					if (heroData.autoStyle == AutoStyle.Defence && !FightController.Instance.autoFight) {
						aniName = "defence";
					} else {
						// Weapon type 6 uses hand variant 3; all other weapons use the hand from
						// GetWeaponUseHand.
						aniName = "fightidle" + (heroData.weapon != null && heroData.weapon.weaponType == 6 ? "3" : heroData.GetWeaponUseHand ().ToString ());
					}
				heroSkeleton.timeScale = 1f;
				break;
			default:
				aniName = "walk" + (heroData.GetWeaponUseHand ()).ToString ();
				heroSkeleton.timeScale = 1f;
				break;
			}

			// The animation switches only when the skeleton has one by that name and track 0 is
			// not already playing it. Otherwise the current animation keeps running.
			if (heroSkeleton.skeletonDataAsset.GetSkeletonData (true).FindAnimation (aniName) != null) {
				if (heroSkeleton.state.GetCurrent (0) == null || heroSkeleton.state.GetCurrent (0).Animation.Name != aniName) {
					// The new loop starts at a random point in its first half, so heroes sharing
					// an animation stay out of step. For example, a 2-second loop starts somewhere
					// between 0 and 1 second.
					float randomDuration = UnityEngine.Random.Range (0f, 0.5f) * heroSkeleton.skeletonDataAsset.GetSkeletonData (true).FindAnimation (aniName).Duration;
					heroSkeleton.state.SetAnimation (0, aniName, true).TrackTime = randomDuration;	
				}
			}

			if (heroTalkUI != null && heroTalkUI.GetComponent<UISprite>().alpha>0) {
				heroTalkUI.transform.position = new Vector3(transform.position.x, heroTalkUI.transform.position.y, 0);
			}
		}

		if (!inited) {
			RefreshHeroFace ();
			inited = true;
		}

		RefreshHeroWeapon ();
	}

	void OnMouseOver () {
		if (!UICamera.Raycast (Input.mousePosition)) {
			mouseIsOver = true;
		}
	}

	void OnMouseExit () {
		mouseIsOver = false;
	}


	void OnDisable ()
	{
		if (heroTalkUI != null) {
			heroTalkUI.SetActive (false);
		}
	}

	void HandleEvent (Spine.TrackEntry trackEntry, Spine.Event e)
	{
		if (e.Data.Name == leftFootstepEventName) {
			// The bool passed to PrintFootstep is false for the left foot and true for the right.
			SendMessage ("PrintFootstep", false);
		} else if (e.Data.Name == rightFootstepEventName) {
			SendMessage ("PrintFootstep", true);
		}
	}

	public void RefreshHeroFace()
	{
		// Each face slot whose ID is not -1 gets an attachment name built from a fixed prefix, a
		// sex-dependent part, the slot's type name and the ID. Index 6 uses its own sex prefix and
		// an extra suffix. Slots with ID -1 are left as they are.
		for (int i = 0; i < heroData.heroFaceData.faceID.Count; i++) {
			if (heroData.heroFaceData.faceID [i] != -1) {
				string faceAttachment = "游戏中头像切图v1/" 
					+ (i == 6 ? (heroData.sex == 0 ? "nan" : "nv") : (heroData.sex == 0 ? "男" : "女")) + GlobalData.FaceTypeName [i]
					+ (i == 6 ? "件" : string.Empty) + heroData.heroFaceData.faceID [i].ToString ();
				// If the skin lacks the built name, the slot is cleared instead of keeping an old
				// attachment.
				if (heroSkeleton.skeleton.GetAttachment (GlobalData.HeroFaceSkeletonName [i], faceAttachment) != null) {
					heroSkeleton.skeleton.SetAttachment (GlobalData.HeroFaceSkeletonName [i], faceAttachment);
				} else {
					heroSkeleton.skeleton.SetAttachment (GlobalData.HeroFaceSkeletonName [i], null);
				}
				if (i == 7) {
					// Index 7 also drives the "hairback" slot, using the same name with "-1"
					// appended.
					if (heroSkeleton.skeleton.GetAttachment ("hairback", faceAttachment + "-1") != null) {
						heroSkeleton.skeleton.SetAttachment ("hairback", faceAttachment + "-1");
					} else {
						heroSkeleton.skeleton.SetAttachment ("hairback", null);
					}
				}
			}
		}

	}

	public void RefreshHeroWeapon()
	{
		// A hero with no weapon gets attachment "0".
		heroSkeleton.skeleton.SetAttachment ("gun", "武器/" + (heroData.weapon == null ? "0" : heroData.weapon.weaponID.ToString ()));
		// Both hat slots are hidden when the "unshowHelmet" pref is 1 or the camp object is
		// active. Otherwise each slot is restored only if the skeleton has that attachment.
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt ("unshowHelmet") == 1 || ReGameController.Instance.campObj.activeInHierarchy) {
			
			heroSkeleton.skeleton.SetAttachment ("5 hat", null);
			heroSkeleton.skeleton.SetAttachment ("8-2 hind hat", null);

		} else {
			if (heroSkeleton.skeleton.GetAttachment ("5 hat", "5 hat") != null) {
				heroSkeleton.skeleton.SetAttachment ("5 hat", "5 hat");
			}
			if (heroSkeleton.skeleton.GetAttachment ("8-2 hind hat", "8-2 hind hat") != null) {
				heroSkeleton.skeleton.SetAttachment ("8-2 hind hat", "8-2 hind hat");
			}

		}
	}

	public void TakeSelfDamage (float damage, bool isCrit)
	{
		if (damage == 0) {
			return;
		}
		// The number is shown before the cap below, so it can read larger than the HP actually
		// lost.
		HeroHeadShowDamage (damage, heroData, isCrit, this.transform.position + new Vector3 (UnityEngine.Random.Range (-0.06f, 0f), GlobalData.damageUIOffset, 0));
		if (heroData.hp > 0) {
			if (damage > 0) {
				// Self damage can never kill: it is capped at hp - 1. For example, with 5 HP a hit
				// of 10 takes 4, leaving 1; with 0.5 HP the cap is 0.
				damage = Mathf.Min (Mathf.Max (heroData.hp - 1, 0), damage);
			}
			heroData.ChangeHp (-damage);
			// Negative damage heals, with the recover sound played unless the hurt source is
			// already busy.
			if (damage < 0) {
				if (!transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().isPlaying) {
					transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().clip = Resources.Load ("Sound/Recover") as AudioClip;
					transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().Play ();
				}

			}
		}

	}
	public void StartLean()
	{
		gameObject.SendMessage ("HeroHitAnim");
		if (!transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().isPlaying) {
			// The int Random.Range(1, 8) picks clip 1 to 7; heroes whose sex is not 0 use the
			// clips with the "f" suffix.
			transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().clip = Resources.Load ("Sound/Player/PlayerHurt" + UnityEngine.Random.Range (1, 8) + (heroData.sex == 0 ? string.Empty : "f")) as AudioClip;
			transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().Play ();
		}

	}
	public void TakeDamage (float damage, HeroData source, bool isCrit, Transform hurtPos)
	{

		if (damage == 0) {
			return;
		}
		// Only the floating text depends on this check. The HP block below runs either way.
		if (damage > 0 && heroData.GetTotalBuff().invincible) {
			HeroHeadShow (LTLocalization.GetText ("无敌"), Color.green);
		} else {

			bool needRunDamageUI = false;

			// Going backward lets null entries be removed without skipping any. The first live
			// label from the same source takes the hit, and a null source never merges.
			for (int i = damageTextList.Count - 1; i >= 0; i--) {
				if (damageTextList[i] != null) {
					if (source != null && damageTextList[i].GetComponent<DamageTextSource>().source == source) {
						// The label shows the negated running total. For example, 12 damage
						// already shown plus 5 new gives "-17"; a net heal shows with "+".
						float damageValue = damage + damageTextList[i].GetComponent<DamageTextSource>().damage;
						damageTextList[i].GetComponent<UILabel>().text = (-damageValue > 0 ? "+" : string.Empty) + (-damageValue).ToString("f0");
						if (damage >= 0) {
							damageTextList[i].GetComponent<UILabel>().color = isCrit ? Color.red : damageTextList[i].GetComponent<UILabel>().color;
							// The font grows by 10 on a crit plus any damage above the source
							// weapon's maxDam (2 with no weapon). Merged labels are capped at 60.
							damageTextList[i].GetComponent<UILabel>().fontSize += (isCrit ? 10 : 0) + Mathf.Max ((int)(damageValue - (source.weapon != null ? source.weapon.maxDam : 2f)), 0);
							damageTextList[i].GetComponent<UILabel>().fontSize = Mathf.Min (60, damageTextList[i].GetComponent<UILabel>().fontSize);
						}else{
							damageTextList[i].GetComponent<UILabel>().color = Color.green;
							damageTextList[i].GetComponent<UILabel>().fontSize = isCrit ? 60 : 40;
						}
						damageTextList [i].GetComponent<DamageTextSource> ().damage = damage + damageTextList [i].GetComponent<DamageTextSource> ().damage;
						damageTextList [i].GetComponent<TweenScale> ().ResetToBeginning ();
						damageTextList [i].GetComponent<TweenScale> ().PlayForward ();
					
						// Refreshing the stay time and replaying the scale tween keeps the merged
						// label alive and makes it pulse.
						damageTextList [i].GetComponent<DamageTextSource> ().leftTime = GlobalData.damageTextStayTime;
						needRunDamageUI = true;
						break;
					}
				} else {
					damageTextList.Remove (damageTextList [i]);
				}
			}

			if (!needRunDamageUI) {
				HeroHeadShowDamage (damage, source, isCrit, this.transform.position + new Vector3 (UnityEngine.Random.Range (-0.06f, 0f), GlobalData.damageUIOffset, 0));
			}
		}

		if (heroData.hp > 0) {
			// changeValue is measured on the actual HP change, so it reflects whatever limits
			// ChangeHp applies.
			float oldHp = heroData.hp;
			heroData.ChangeHp (-damage);
			float changeValue = heroData.hp - oldHp;
			// A low-HP line is spoken only when this hit takes HP from at least 20 to below 20.
			// CheckVersion uses its lines without localization.
			if (oldHp >= 20 && heroData.hp < 20 && UnityEngine.Random.value <= 1f) {
				HeroTalk (ReGameDataController.Instance.Version == Version.CheckVersion ?
					GlobalData.CheckLowHpTalk [UnityEngine.Random.Range (0, GlobalData.CheckLowHpTalk.Length)] :
					LTLocalization.GetText (GlobalData.LowHpTalk [UnityEngine.Random.Range (0, GlobalData.LowHpTalk.Length)]), 1f);
			}
			if (damage > 0) {
				ReGameController.Instance.CreateBlood (isCrit ? 3 : 1, hurtPos, GetComponent<HeroFightController>().HipPos);

				// The lean chance uses HP after the hit and is lowered by totalAttri[3]. For
				// example, damage 5, attribute 50 and 90 HP give 5 * 0.9 / 9 = 0.5.
				float leanChance = damage * (1 - heroData.totalAttri[3] * 0.002f) / (0.1f * heroData.hp);

				if (UnityEngine.Random.Range(0f,1f) < leanChance) {

					StartLean ();
				}
				// changeValue is negative here, so morale rises by 80% of the HP fraction lost;
				// for example losing 10 of 100 HP adds 8% of maxMorale before moraleRecover.
				heroData.ChangeMorale(0.8f * -changeValue*heroData.maxMorale/heroData.maxhp);
			} else {
				if (!transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().isPlaying) {
					transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().clip = Resources.Load ("Sound/Recover") as AudioClip;
					transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().Play ();
				}

			}

			//伤害到对方阵亡
			if (heroData.hp <= 0 && source != null) {
				// The source gains 20 morale only when this hit is the one that brings HP to zero
				// or below.
				source.ChangeMorale (20);
			}

		}
	}

	public void HeroDieInFight ()
	{
		heroData.RandomChangeWound (GlobalData.HeroDieInFightChangeWound);
		heroData.ChangeMorale(-100);
		heroData.heroBuff.Clear ();
		heroData.ResetTotalBuff ();
		// Clearing tracks 0 to 3 drops any running attack or hit animations, so only the one-shot
		// death animation on track 3 plays.
		GetComponent<SkeletonAnimation> ().state.ClearTrack (0);
		GetComponent<SkeletonAnimation> ().state.ClearTrack (1);
		GetComponent<SkeletonAnimation> ().state.ClearTrack (2);
		GetComponent<SkeletonAnimation> ().state.ClearTrack (3);
		GetComponent<SkeletonAnimation> ().state.AddAnimation (3, "death", false, 0);
	
		if (ReGameController.Instance.dieChangePos) {
			transform.parent.gameObject.SendMessage ("MemberDown", heroData, SendMessageOptions.DontRequireReceiver);
		}

		// Once heroState is dead, Update no longer picks animations or moves the talk bubble.
		heroState = ArmyNormalState.dead;
		if (ReGameDataController.Instance.Version == Version.CheckVersion) {
			ReGameController.Instance.CreateSmoke (heroSkeleton.transform, heroSkeleton.transform.position + new Vector3 (0, 0, -0.01f));
		}
		transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().clip = Resources.Load ("Sound/Player/PlayerDie" + UnityEngine.Random.Range (1, 5) + (heroData.sex == 0 ? string.Empty : "f")) as AudioClip;
		transform.Find ("AUDIO Hurt").GetComponent<AudioSource> ().Play ();
		// This shared value is set to 0.6 on every death.
		FightController.Instance.heroDieSlowTime = 0.6f;

		HeroTalk (ReGameDataController.Instance.Version == Version.CheckVersion ? 
			GlobalData.CheckDieInFightTalk [UnityEngine.Random.Range (0, GlobalData.CheckDieInFightTalk.Length)] 
			: LTLocalization.GetText(GlobalData.DieInFightTalk [UnityEngine.Random.Range (0, GlobalData.DieInFightTalk.Length)]), 1f);
		if (heroData.isNPC) {
			// Each NPC death adds one to the "AchData0" pref counter.
			ReGameDataController.playerPrefData.playerPrefData.SetKey ("AchData0", ReGameDataController.playerPrefData.playerPrefData.GetInt ("AchData0") + 1);
		}

		//队友阵亡可以说话
		if (UnityEngine.Random.Range(0,3) == 0) {
			List<int> alivePeople = new List<int>();
			// This collects indexes of other members of the formation who are still alive. It
			// relies on selfSkeleton sharing indexes with selfFormation.
			for (int i=0;i<GetComponent<HeroFightController>().selfFormation.Count;i++) {
				if (GetComponent<HeroFightController>().selfFormation[i] != heroData && GetComponent<HeroFightController>().selfFormation[i].hp > 0) {
					alivePeople.Add(i); 
				}
			}
			if (alivePeople.Count > 0) {
				// A lone survivor says the "only me left" line with a 1-in-3 chance. Otherwise a
				// random survivor speaks a line with #HeroName# replaced by this hero's localized
				// name. The whole block runs with a 1-in-3 chance.
				if (alivePeople.Count == 1 && UnityEngine.Random.Range(0,3) == 0) {
					
					GetComponent<HeroFightController>().selfSkeleton[alivePeople[0]].GetComponent<Hero>()
									.HeroTalk(LTLocalization.GetText("糟糕...只剩我一个了吗？"),2);
					
				}else{
					GetComponent<HeroFightController>().selfSkeleton[alivePeople[UnityEngine.Random.Range(0,alivePeople.Count)]].GetComponent<Hero>()
						.HeroTalk(LTLocalization.GetText(GlobalData.DieInFightTeamMateTalk [UnityEngine.Random.Range (0, GlobalData.DieInFightTeamMateTalk.Length)]).Replace("#HeroName#",LTLocalization.GetText(heroData.name)),2);
				}
			
			}
		}

	}

	public void RemoveDamageText(GameObject damageText) {
		// Once removed, a label no longer merges, so the next hit from that source creates a new
		// one.
		damageTextList.Remove (damageText);
	}

	public void HeroHeadShowDamage (float damage, HeroData source, bool isCrit, Vector3 pos)
	{
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.damageTextPrefab);
		damageText.GetComponent<UILabel> ().text = (-damage > 0 ? "+" : string.Empty) + (-damage).ToString("f0");
		if (damage >= 0) {
			damageText.GetComponent<UILabel>().color = isCrit ? Color.red : damageText.GetComponent<UILabel>().color;
			// Unlike merged labels, new labels are capped at 40. For example, a non-crit 7 with no
			// source weapon adds 7 - 2 = 5 to the prefab size.
			damageText.GetComponent<UILabel>().fontSize += (isCrit ? 10 : 0) + Mathf.Max ((int)(damage - (source != null && source.weapon != null ? source.weapon.maxDam : 2f)), 0);
			damageText.GetComponent<UILabel>().fontSize = Mathf.Min (40, damageText.GetComponent<UILabel>().fontSize);
		}else{
			damageText.GetComponent<UILabel>().color = Color.green;
			// Heals use fixed sizes: 35 on a crit, 25 otherwise.
			damageText.GetComponent<UILabel>().fontSize = isCrit ? 35 : 25;
		}
		// These fields let TakeDamage find this label by source and add to its running total.
		damageText.GetComponent<DamageTextSource> ().creater = this;
		damageText.GetComponent<DamageTextSource> ().source = source;
		damageText.GetComponent<DamageTextSource> ().damage = damage;
		damageText.GetComponent<DamageTextSource> ().leftTime = GlobalData.damageTextStayTime;
		damageText.transform.position = new Vector3 (pos.x, pos.y, 0);

		damageText.GetComponent<DestroyAfterTimeOld> ().stopped = true;
		damageTextList.Add (damageText);
	}

	public void HeroHeadShow (string text, int fontSize, Color fontColor)
	{
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.simpleTextPrefab);
		damageText.GetComponent<UILabel> ().text = text;
		damageText.GetComponent<UILabel> ().fontSize = fontSize;
		damageText.GetComponent<UILabel> ().color = fontColor;
		// Each text created in the same frame sits 0.045 higher than the one before, with a small
		// random x shift.
		damageText.transform.position = this.transform.position + new Vector3 (UnityEngine.Random.Range (0.06f, 0.1f), GlobalData.damageUIOffset + heroHeadShowTextCount * 0.045f, 0);
		heroHeadShowTextCount++;
	}

	public void HeroHeadShow (string text, Color fontColor)
	{
		// The overloads without a font size or color keep the prefab's defaults.
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.simpleTextPrefab);
		damageText.GetComponent<UILabel> ().text = text;
		damageText.GetComponent<UILabel> ().color = fontColor;
		damageText.transform.position = this.transform.position + new Vector3 (UnityEngine.Random.Range (0.06f, 0.1f), GlobalData.damageUIOffset + heroHeadShowTextCount * 0.045f, 0);
		heroHeadShowTextCount++;
	}

	public void HeroHeadShow (string text, int fontSize)
	{
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.simpleTextPrefab);
		damageText.GetComponent<UILabel> ().text = text;
		damageText.GetComponent<UILabel> ().fontSize = fontSize;
		damageText.transform.position = this.transform.position + new Vector3 (UnityEngine.Random.Range (0.06f, 0.1f), GlobalData.damageUIOffset + heroHeadShowTextCount * 0.045f, 0);
		heroHeadShowTextCount++;
	}

	public void HeroHeadShow (string text)
	{
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.simpleTextPrefab);
		damageText.GetComponent<UILabel> ().text = text;
		damageText.transform.position = this.transform.position + new Vector3 (UnityEngine.Random.Range (0.06f, 0.1f), GlobalData.damageUIOffset + heroHeadShowTextCount * 0.045f, 0);
		heroHeadShowTextCount++;
	}

	public void HeroBottomShow (string text, float yOffset)
	{
		// Bottom texts are placed at a fixed offset and are not counted in heroHeadShowTextCount.
		GameObject damageText = NGUITools.AddChild (ReGameController.Instance.GameUI, RePrefabController.Instance.simpleTextPrefab);
		damageText.GetComponent<UILabel> ().text = text;
		damageText.GetComponent<UILabel> ().fontSize = 20;
		damageText.GetComponent<UILabel> ().color = Color.white;
		damageText.GetComponent<AdjustPos>().stopped = true;
		damageText.transform.position = this.transform.position + new Vector3 (0, yOffset, 0);
	}

	public void HeroTalk (string talkText, float lastTime)
	{
		if (heroTalkUI != null) {
			// An existing bubble is reused by resetting lastActiveTime, restarting both tweens and
			// playing its sound. The alpha tween's delay is set to lastTime.
			heroTalkUI.SetActive(true);
			heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime = 0;
			heroTalkUI.transform.Find ("TalkText").GetComponent<UILabel> ().text = talkText;
			heroTalkUI.GetComponent<TweenScale> ().ResetToBeginning ();
			heroTalkUI.GetComponent<TweenScale> ().PlayForward ();
			heroTalkUI.GetComponent<TweenAlpha>().delay = lastTime;
			heroTalkUI.GetComponent<TweenAlpha> ().ResetToBeginning ();
			heroTalkUI.GetComponent<TweenAlpha> ().PlayForward ();
			heroTalkUI.GetComponent<AudioSource> ().Play ();
		} else {
			GameObject talkUI = NGUITools.AddChild(ReGameController.Instance.localMapUI,RePrefabController.Instance.heroTalkUIPrefab);
			talkUI.transform.Find ("TalkText").GetComponent<UILabel> ().text = talkText;
			// A new bubble starts at zero scale under localMapUI and takes its depth from the
			// shared counter, with the text one level above it.
			talkUI.transform.localScale = Vector3.zero;
			talkUI.transform.localPosition = new Vector3 (0, 25, 0);
			heroTalkUI = talkUI;
			talkUI.GetComponent<HeroTalkUI> ().followTarget = this.gameObject;
			talkUI.GetComponent<TweenAlpha>().delay = lastTime;
			talkUI.GetComponent<UISprite>().depth = AreaGameController.Instance.NPCTalkUIDepth;
			talkUI.transform.Find("TalkText").GetComponent<UILabel>().depth = AreaGameController.Instance.NPCTalkUIDepth + 1;
			// The counter advances by 2 for each new bubble and wraps to -300 on reaching 0. For
			// example, a bubble at -2 with text at -1 sends the counter to 0, which resets it.
			AreaGameController.Instance.NPCTalkUIDepth += 2;
			if (AreaGameController.Instance.NPCTalkUIDepth >= 0) {
				AreaGameController.Instance.NPCTalkUIDepth = -300;
			}
		}
	}

	public void HeroTalk(string talkText) {
		// The default display time is 5.
		HeroTalk(talkText, 5);
	}
}
