/*
 * Resolves a fired projectile against its targets and then removes it. Start shows the named
 * visual child and plays a random fly sound. BulletMoveController calls BulletArrive when the
 * flight time ends, or at once for bullets with no visual. BulletArrive turns targetIDList into
 * Hero references and applies either a tactic's fixed effects or rolled hit, damage, block, crit
 * and buff results from the cached source stats. A direct-fire normal attack that hits nothing
 * keeps flying until Update sees it drop to a random ground height; every other bullet spawns its
 * impact effect and runs SelfDestroy straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BulletController : MonoBehaviour {


	public GameObject bulletObj;
	public GameObject bulletTrail;
	public Hero source;
	/// <summary>
	/// Source stats are read from this cache rather than from the live hero during the damage
	/// rolls.
	/// </summary>
	public HeroData sourceStateCache;
	public TacticData sourceTactic;
	public int sourceID;
	/// <summary>
	/// Chooses whether targetIDList indexes the enemy army or the player army.
	/// </summary>
	public bool targetNpc;
	public List<int> targetIDList;
	public List<Hero> target;
	/// <summary>
	/// -1 means a normal attack; any other value indexes sourceStateCache.skillData.
	/// </summary>
	public int bulletGenerateType;
	public string bulletObjName; 
	public string targetSpeName;

	public int totalAttackTime;
	public int  bulletPerShoot;

	public bool bulletArrived;
	public bool bulletHitted;
	public float hitGroundY;
	public bool audioPlayed;
	/// <summary>
	/// When set, impact effects spawn at BulletMoveController.targetPos instead of the bullet's
	/// current position.
	/// </summary>
	public bool noRandomTargetSpePos = false;

	void Start()
	{
		// A bullet with neither a source nor a tactic, with no target list, or with an empty
		// visual name is destroyed before anything else runs.
		if ((source == null && sourceTactic == null) || targetIDList == null || bulletObjName == string.Empty) {
			Destroy (gameObject);
			return;
		}
		// The "无" sentinel means there is no visual child to look up; BulletMoveController also
		// moves such bullets straight to the target on its first frame.
		if (bulletObjName != "无") {
			bulletObj.transform.Find (bulletObjName).gameObject.SetActive (true);
			if (bulletObj.transform.Find (bulletObjName).GetComponent<TrailRenderer>() != null)
			{
				bulletObj.transform.Find (bulletObjName).GetComponent<TrailRenderer>().Clear ();
			}
			if (GetComponent<AudioSource> () != null) {
				// Random.Range with int arguments excludes the upper bound, so one of clips 0
				// through 4 is loaded.
				GetComponent<AudioSource>().clip = Resources.Load ("Sound/BulletFlySound/" + UnityEngine.Random.Range (0, 5)) as AudioClip;
				GetComponent<AudioSource>().Play();
			}
		}
	}
	void Update()
	{
		// The visual's own sound is held back while time runs at any scale other than 1, then
		// played once when the scale returns to 1; audioPlayed stops it from restarting.
		if (bulletObjName != "无" && bulletObj.transform.Find(bulletObjName)!=null 
			&&  bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>() != null && audioPlayed == false)
		{
			if (Time.timeScale != 1 && bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>().isPlaying == true)
			{
				bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>().Stop();
			}
			else if ( Time.timeScale == 1)
			{
				audioPlayed = true;
				bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>().Play();
			}
		}
		// Once arrived, a bullet that leaves the x band from -2.5 to 2.5 is destroyed; a direct
		// normal attack that missed is watched until it falls to hitGroundY, which BulletArrive
		// sets.
		if (bulletArrived == true) 
		{
			if (transform.position.x >= 2.5f || transform.position.x <= -2.5f) {
				Destroy (gameObject);
			} else if (bulletHitted == false && bulletGenerateType == -1) {
				if (transform.localPosition.y <= hitGroundY && (int)GetComponent<BulletMoveController>().bulletMoveType == (int)BulletMoveType.direct) {
					// The hole and dust are parented to the bullet's parent, so they outlive the
					// bullet; the hole is scaled to 0.7–0.9 of (0.2, 0.1).
					GameObject bulletHole = NGUITools.AddChild (transform.parent.gameObject, RePrefabController.Instance.bulletHole);
					bulletHole.transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -0.01f);
					bulletHole.transform.localScale = new Vector3 (0.2f, 0.1f, 1) * UnityEngine.Random.Range (0.7f, 0.9f);
					// One of clips 0 through 5 is picked, because the int Range excludes the
					// maximum.
					bulletHole.GetComponent<AudioSource> ().clip = Resources.Load ("Sound/BulletHitGround/BulletHitGround" + UnityEngine.Random.Range (0, 6)) as AudioClip;
					bulletHole.GetComponent<AudioSource> ().Play ();
					GameObject groundDustPrefab = NGUITools.AddChild (transform.parent.gameObject, Resources.Load ("SpePrefab/子弹尘土") as GameObject);
					groundDustPrefab.transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.y);
					// Setting bulletHitted keeps this branch from firing again on the next frames
					// before SelfDestroy destroys the object.
					bulletHitted = true;
					if (bulletObjName != "无" && bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>() != null)
					{
						bulletObj.transform.Find(bulletObjName).GetComponent<AudioSource>().Stop ();
					}
					StartCoroutine (SelfDestroy ());
				}
			}
		}
	}

	/// <summary>
	/// Freezes movement, mutes the visual, hides its sprite and stops looping or emission on the
	/// visual and its direct children so that trails can finish; it then waits 1 s before
	/// destroying the bullet.
	/// </summary>
	IEnumerator SelfDestroy()
	{
		GetComponent<BulletMoveController> ().stop = true;
		if (bulletObjName != "无") {
			if (bulletObj.transform.Find (bulletObjName).GetComponent<AudioSource> () != null) {
				bulletObj.transform.Find (bulletObjName).GetComponent<AudioSource> ().Stop ();
			}
			if (bulletObj.transform.Find (bulletObjName).GetComponent<SpriteRenderer> () != null) {
				bulletObj.transform.Find (bulletObjName).GetComponent<SpriteRenderer> ().enabled = false;
			}
			if (bulletObj.transform.Find (bulletObjName).GetComponent<ParticleSystem> () != null) {
				bulletObj.transform.Find (bulletObjName).GetComponent<ParticleSystem> ().loop = false;
			}	
			if (bulletObj.transform.Find (bulletObjName).GetComponent<EllipsoidParticleEmitter> () != null) {
				bulletObj.transform.Find (bulletObjName).GetComponent<EllipsoidParticleEmitter> ().emit = false;
			}
			for (int i = 0; i < bulletObj.transform.Find(bulletObjName).childCount;i++) {
				if (bulletObj.transform.Find (bulletObjName).GetChild (i).GetComponent<ParticleSystem> () != null) {
					bulletObj.transform.Find (bulletObjName).GetChild (i).GetComponent<ParticleSystem> ().loop = false;
				}	
				if (bulletObj.transform.Find (bulletObjName).GetChild (i).GetComponent<EllipsoidParticleEmitter> () != null) {
					bulletObj.transform.Find (bulletObjName).GetChild (i).GetComponent<EllipsoidParticleEmitter> ().emit = false;
				}
			}
		}
		// The "冲击波" visual is destroyed on the same frame with no delay.
		if (bulletObjName != "冲击波") {
			yield return new WaitForSeconds (1f);
		}
		Destroy (gameObject);
	}

	/// <summary>
	/// Sets bulletArrived and resets bulletHitted, which BulletMoveController reads right after
	/// this call to decide whether the bullet ends or keeps flying.
	/// </summary>
	public void BulletArrive()
	{
		bulletArrived = true;
		bulletHitted = false;
		target = new List<Hero> ();
		for (int i = 0; i < targetIDList.Count; i++) 
		{
			if (targetNpc == true)
			{
				// Enemy ids that are out of range or point at an empty slot are skipped, so target
				// can end up shorter than targetIDList; player ids are used without a range check.
				if (FightController.Instance.EnemyArmy != null && targetIDList[i] < FightController.Instance.EnemyArmy.heroSkeleton.Count
					&& FightController.Instance.EnemyArmy.heroSkeleton [targetIDList [i]] != null) {
					target.Add(FightController.Instance.EnemyArmy.heroSkeleton [targetIDList [i]].GetComponent<Hero>());
				}
			}
			else
			{
				target.Add (PlayerArmy.Instance.heroSkeleton [targetIDList [i]].GetComponent<Hero> ());
			}
		}
		for (int i = 0; i < target.Count; i++) 
		{
			int tempID = targetIDList [i];
			// Effects apply only while the fight is in the started state and the target still has
			// hp.
			if (FightController.Instance.fightState == FightState.fightStarted && target[i].heroData.hp > 0) {
				if (sourceTactic != null) {
					// Tactic bullets always land with no accuracy roll; extraChangeHp is negated
					// and passed as the damage argument.
					target [i].TakeDamage (-sourceTactic.tacticSkill.extraChangeHp, null, true, transform);
					target [i].heroData.ChangeMorale (sourceTactic.tacticSkill.extraChangeMor);
					target [i].heroData.RandomChangeWound (sourceTactic.tacticSkill.extraChangeWound);
					if (sourceTactic.tacticSkill.skillBuff != null && sourceTactic.tacticSkill.skillBuff.time != 0) {
						// The buff is cloned so that each target gets its own copy and the shared
						// skill data stays unchanged; a buff whose time is 0 is not applied.
						HeroBuffData buff = (HeroBuffData)sourceTactic.tacticSkill.skillBuff.Clone ();
						target [i].heroData.AddBuff (buff);
						if (buff.shield > 0) {
							target [i].GetComponent<HeroFightController>().ShowGetShieldSpe();
						}
					}
					bulletHitted = true;
				} else {
					// Normal and skill bullets roll their hit chance from GetFinalAcc, using the
					// cached source stats.
					float finalAcc = FightController.Instance.GetFinalAcc (sourceStateCache,sourceID,target [i].heroData,targetIDList[i],bulletGenerateType);
					bool spe = false;
					// Same-side targets (matching isNPC) are always hit, and later crit at half
					// the source's rate.
					if (source.heroData.isNPC == target [i].heroData.isNPC)
					{
						spe = true;
					}
					float ranNum = UnityEngine.Random.value;
					// Accuracy has a floor of 10%: with finalAcc 0.05, a roll of 0.08 still hits.
					if (ranNum <= Mathf.Max (0.1f, (finalAcc)) || ( spe == true )) 
					{
						// A target with chargeTime above 0 takes nothing even on a successful roll
						// and drops through to the evade or miss text below.
						if (target [i].chargeTime <= 0) {
							bool crit = false;
							float damage = 0;
							float extraMorChange = 0;
							float extraWoundChange = 0;
							if (bulletGenerateType == -1) {
								// Normal-attack damage is split over every bullet of the attack: a
								// roll of 30 with 3 attacks of 2 bullets each gives 5 per bullet.
								damage = UnityEngine.Random.Range (sourceStateCache.minDam, sourceStateCache.maxDam) / ((float)totalAttackTime * (float)bulletPerShoot);
							} else {
								// Skill damage is the roll times baseDamage, plus markExtraDamage
								// when the target's total buff carries a mark.
								damage = UnityEngine.Random.Range (sourceStateCache.minDam, sourceStateCache.maxDam) * 
									(sourceStateCache.skillData[bulletGenerateType].baseDamage + (target[i].heroData.GetTotalBuff().mark? sourceStateCache.skillData[bulletGenerateType].markExtraDamage : 0) );
								extraMorChange = sourceStateCache.skillData [bulletGenerateType].extraChangeMor;
								extraWoundChange = sourceStateCache.skillData [bulletGenerateType].extraChangeWound;
							}
							if (damage > 0)
							{
								// Effective defense is def minus the attacker's antiDef, and a
								// block adds 2 × def: with def 10 and antiDef 4 that is 6, or 26
								// on a block, then GetDefMinusDam turns it into a fraction of
								// damage removed.
								float totalDef = target[i].heroData.def - sourceStateCache.antiDef;
								if (UnityEngine.Random.value <= target[i].heroData.blockRate) {
									totalDef += 2 * target[i].heroData.def;
									target[i].HeroHeadShow(LTLocalization.GetText("格挡"));
								}
								damage *= (1 - ReGameController.Instance.GetDefMinusDam(totalDef));
							}
							if (bulletGenerateType != -1)
							{
								// Subtracting the skill's extraChangeHp can push damage below
								// zero, which is then treated as healing.
								damage -= sourceStateCache.skillData [bulletGenerateType].extraChangeHp;
							}
							// Healing is scaled by medRate and the cure rate; damage grows with
							// the fight stage, e.g. stage 2 with a per-stage bonus of 0.1 gives
							// ×1.2.
							if (damage < 0) {
								damage *= sourceStateCache.medRate * ReGameController.Instance.GetLocalChangeFightCureRate();
							} else {
								damage *= (1f + FightController.Instance.fightStage * GlobalData.FightStageAddDamage);
							}
							// Against other targets the crit rate is reduced by the target's
							// antiCritRate; a crit multiplies damage, morale change, wound change
							// and any buff duration by critDam.
							float critRate = spe ? sourceStateCache.critRate * 0.5f : sourceStateCache.critRate - target[i].heroData.antiCritRate;
							if (UnityEngine.Random.value < critRate) {
								crit = true;
								damage *= sourceStateCache.critDam;
								extraMorChange *= sourceStateCache.critDam;
								extraWoundChange *= sourceStateCache.critDam;
								source.HeroHeadShow(LTLocalization.GetText("暴击"));
							}
							target [i].TakeDamage (damage, source.heroData, crit, transform);
							target [i].heroData.ChangeMorale (extraMorChange);
							target [i].heroData.RandomChangeWound (extraWoundChange);
							if (bulletGenerateType != -1 && sourceStateCache.skillData [bulletGenerateType].skillBuff != null && sourceStateCache.skillData [bulletGenerateType].skillBuff.time != 0) {
								HeroBuffData buff = (HeroBuffData)sourceStateCache.skillData [bulletGenerateType].skillBuff.Clone ();
								if (crit == true) {
									buff.time *= sourceStateCache.critDam;
								}
								// Healing buffs get the same medRate and cure-rate scaling as
								// direct healing.
								if (buff.changeHp > 0) {
									buff.changeHp *= sourceStateCache.medRate * ReGameController.Instance.GetLocalChangeFightCureRate();
								}
								target [i].heroData.AddBuff (buff);
								if (buff.shield > 0) {
									target [i].GetComponent<HeroFightController>().ShowGetShieldSpe();
								}
							}
							bulletHitted = true;
							// Skips the evade and miss text for a target that was hit.
							continue;
						}
					}
					// Failed rolls no higher than finalAcc + evade show the "闪避" text, and higher
					// ones show a miss text, which is localized only in CheckVersion.
					if (ranNum <= finalAcc + target [i].heroData.evade) {
						target [i].HeroHeadShow (LTLocalization.GetText ("闪避"));
					} else {
						target [i].HeroHeadShow (ReGameDataController.Instance.Version == Version.CheckVersion ? LTLocalization.GetText("未命中") : "MISS");
					}
				}
			}
		}
		// The bullet ends here unless it is a direct-fire normal attack that hit nothing; that one
		// gets a ground height instead and keeps flying.
		if ((int)GetComponent<BulletMoveController> ().bulletMoveType != (int)BulletMoveType.direct || bulletHitted == true || bulletGenerateType != -1) {
			// In CheckVersion, effect names containing "血", "毒" or "弱化" are not spawned.
			if (targetSpeName != string.Empty && 
				(ReGameDataController.Instance.Version != Version.CheckVersion 
				||(!targetSpeName.Contains("血") && !targetSpeName.Contains("毒") && !targetSpeName.Contains("弱化"))))
			{
				GameObject groundDustPrefab;
				// Effects with these names spawn under the bullet's parent at z -2.5; any other
				// effect attaches to the first target's HipPos at z -2.7, and only when something
				// was hit or the bullet has no visual.
				if (targetSpeName.Contains("爆炸") == true || targetSpeName.Contains("雾") 
					|| targetSpeName.Contains("闪光") || targetSpeName.Contains("毒")
					|| targetSpeName.Contains("圣光") || targetSpeName.Contains("沙包")
				) {
					groundDustPrefab = transform.parent.gameObject;
					GameObject targetSpe = NGUITools.AddChild (groundDustPrefab, Resources.Load ("SpePrefab/" + targetSpeName) as GameObject);
					if (noRandomTargetSpePos) {
						targetSpe.transform.position = new Vector3 (GetComponent<BulletMoveController>().targetPos.x, GetComponent<BulletMoveController>().targetPos.y, -2.5f);
					}
					else {
						targetSpe.transform.position = new Vector3 (transform.position.x, transform.position.y, -2.5f);
					}
					targetSpe.AddComponent<DestructWhenDisable> ();
				} else if (target.Count > 0 && (bulletHitted == true || bulletObjName == "无")) {
					groundDustPrefab = target [0].GetComponent<HeroFightController>().HipPos;
					GameObject targetSpe =  NGUITools.AddChild (groundDustPrefab, Resources.Load ("SpePrefab/" + targetSpeName) as GameObject);
					if (noRandomTargetSpePos) {
						targetSpe.transform.position = new Vector3 (GetComponent<BulletMoveController>().targetPos.x, GetComponent<BulletMoveController>().targetPos.y, -2.7f);
					}
					else {
						targetSpe.transform.position = new Vector3 (transform.position.x, transform.position.y, -2.7f);
					}
					targetSpe.AddComponent<DestructWhenDisable> ();
				}
			}
			if (bulletGenerateType == -1)
			{
				// Normal attacks play one of hit clips 0 through 2 at volume 0.3 where the bullet
				// is.
				AudioSource.PlayClipAtPoint (Resources.Load ("Sound/HitBody/HitBody" + UnityEngine.Random.Range (0, 3)) as AudioClip, transform.position,0.3f);
			}
			StartCoroutine (SelfDestroy ());
		} else {
			// The ground point is random between -3.25 and min(-2, y - 0.1), so it always lies
			// below the bullet: at y -2.5 the range is -3.25 to -2.6.
			hitGroundY = UnityEngine.Random.Range (-3.25f, Mathf.Min (-2, (transform.localPosition.y - 0.1f)));
		}
	}
}
