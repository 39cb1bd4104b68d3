using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

/// <summary>
/// A hero's part in the squad fight, beside Hero on the hero's skeleton. While the fight runs the
/// hero keeps to its slot in the line (running there when the line changes), builds attack power
/// at its speed and, at GlobalData.FullAttackPower, shoots its weapon's rounds of bullets at a
/// target it picks; BulletController decides each hit. Skills are used from the hero icons, or by
/// the hero itself when it is an NPC, in auto fight, or set to use them automatically; a skill
/// with a charge runs at its target first. Stun stops everything, silence stops the skills, the
/// defence stance stops attacks and skills, the capture stance stops skills and raises the
/// capture chance. At the end of the fight it all stops.
/// </summary>
public class HeroFightController : MonoBehaviour
{
	public GameObject selfArmyObj;
	public List<HeroData> selfFormation;
	// The army's skeleton list, in the same order as selfFormation.
	public List<SkeletonAnimation> selfSkeleton;
	// Where bullets leave the hero and hit it, and where effects on it appear.
	public GameObject HipPos;

	// Seconds between two rounds of one attack.
	private const float RoundInterval = 0.1f;

	// The slot of index i stands at slotOriginX + slotDirection * fightSpace * i.
	private float slotOriginX;
	private int slotDirection = -1;

	// A charging skill waits here until the hero reaches its target.
	private int chargeSkillID = -1;
	private List<Hero> chargeSkillTargets;

	// Leader buffs this hero gave, removed again at the end of the fight.
	private List<HeroData> leaderBuffOwners = new List<HeroData>();
	private List<HeroBuffData> leaderBuffs = new List<HeroBuffData>();

	private Hero hero
	{
		get { return GetComponent<Hero>(); }
	}

	private HeroData heroData
	{
		get { return GetComponent<Hero>().heroData; }
	}

	void Awake()
	{
		if (HipPos == null)
		{
			HipPos = transform.Find("HipPos") != null ? transform.Find("HipPos").gameObject : gameObject;
		}
	}

	/// <summary>
	/// The index of the hero in its army's skeleton list, which is also its place in the line.
	/// </summary>
	public static int GetTargetID(Hero target)
	{
		List<SkeletonAnimation> army = target.heroData.isNPC ? FightController.Instance.EnemyArmy.heroSkeleton : PlayerArmy.Instance.heroSkeleton;
		return army.IndexOf(target.GetComponent<SkeletonAnimation>());
	}

	void Start()
	{
		// A hero of an NPC army may fall outside a fight too, and Hero then looks at its mates.
		FindSelfSkeleton();
	}

	private void FindSelfSkeleton()
	{
		if (selfArmyObj == null)
		{
			return;
		}
		if (selfArmyObj.GetComponent<NpcArmy>() != null)
		{
			selfSkeleton = selfArmyObj.GetComponent<NpcArmy>().heroSkeleton;
		}
		else if (selfArmyObj.GetComponent<PlayerArmy>() != null)
		{
			selfSkeleton = selfArmyObj.GetComponent<PlayerArmy>().heroSkeleton;
		}
	}

	public void PrepareForFight()
	{
		FindSelfSkeleton();

		// The player's line starts at x 0 and goes back to the left; an NPC line has just been
		// placed by NpcArmy.PrepareForFight and goes back to the right.
		int index = selfSkeleton.IndexOf(GetComponent<SkeletonAnimation>());
		if (heroData.isNPC)
		{
			slotDirection = 1;
			slotOriginX = transform.localPosition.x - ArmyStateData.fightSpace * Mathf.Max(0, index);
		}
		else
		{
			slotDirection = -1;
			slotOriginX = 0f;
		}

		ResetFightState();
	}

	public void EndFight()
	{
		StopAllCoroutines();
		ResetFightState();
		for (int i = 0; i < leaderBuffs.Count; i++)
		{
			if (leaderBuffOwners[i].heroBuff.Contains(leaderBuffs[i]))
			{
				leaderBuffOwners[i].RemoveBuff(leaderBuffs[i]);
			}
		}
		leaderBuffOwners.Clear();
		leaderBuffs.Clear();
		if (hero.heroState != ArmyNormalState.dead)
		{
			HeroCheckAnim();
		}
	}

	private void ResetFightState()
	{
		heroData.attackPower = 0f;
		for (int i = 0; i < heroData.skillCD.Count; i++)
		{
			heroData.skillCD[i] = 0f;
		}
		hero.chargeTime = 0f;
		hero.chargeTarget = null;
		hero.changePosRun = false;
		chargeSkillID = -1;
		chargeSkillTargets = null;
	}

	/// <summary>
	/// Drops the shooting, skill and hit animations so the hero goes back to its state's
	/// animation, facing its enemies' side.
	/// </summary>
	public void HeroCheckAnim()
	{
		SkeletonAnimation skeleton = GetComponent<SkeletonAnimation>();
		skeleton.state.ClearTrack(1);
		skeleton.state.ClearTrack(2);
		skeleton.timeScale = 1f;
		transform.localRotation = heroData.isNPC ? NpcArmy.leftRotation : Quaternion.identity;
	}

	/// <summary>
	/// Gives the job's leader buff to the targets its target type names, for the whole fight.
	/// </summary>
	public void ManageLeaderSkill()
	{
		SkillData leaderSkill = ReGameDataController.Instance.GetJobData(heroData.jobName).leaderSkill;
		if (leaderSkill == null || leaderSkill.skillTargetType == null || leaderSkill.skillBuff == null)
		{
			return;
		}
		List<Hero> targets = FightController.Instance.HeroGetSkillAvailableTarget(hero, leaderSkill.skillTargetType);
		for (int i = 0; i < targets.Count; i++)
		{
			targets[i].heroData.AddBuff(leaderSkill.skillBuff);
			// AddBuff stores a copy, the last one in the list.
			leaderBuffOwners.Add(targets[i].heroData);
			leaderBuffs.Add(targets[i].heroData.heroBuff[targets[i].heroData.heroBuff.Count - 1]);
		}
	}

	/// <summary>
	/// True while the fight runs and the hero's army is in it: the player's army, or the enemy
	/// army of the fight (other NPC armies stand by).
	/// </summary>
	private bool InFight()
	{
		if (FightController.Instance.fightState != FightState.fightStarted || selfArmyObj == null)
		{
			return false;
		}
		if (heroData.isNPC)
		{
			return FightController.Instance.EnemyArmy != null && selfArmyObj == FightController.Instance.EnemyArmy.gameObject;
		}
		return selfArmyObj.GetComponent<PlayerArmy>() != null;
	}

	private bool IsDefending()
	{
		return (heroData.autoStyle == AutoStyle.Defence && !FightController.Instance.autoFight) || heroData.defenceTimeLeft > 0f;
	}

	private bool IsCapturing()
	{
		return (heroData.autoStyle == AutoStyle.Capture && !FightController.Instance.autoFight) || heroData.captureTimeLeft > 0f;
	}

	/// <summary>
	/// Skill 0 costs morale; the other skills have a cooldown when their cd is above 0, kept in
	/// skillCD one index lower, and cost morale otherwise.
	/// </summary>
	public bool CanUseSkill(int skillID)
	{
		if (!InFight() || hero.heroState == ArmyNormalState.dead || heroData.hp <= 0f)
		{
			return false;
		}
		if (skillID < 0 || skillID >= heroData.skillLevel.Count || skillID >= heroData.skillData.Count || heroData.skillLevel[skillID] < 0)
		{
			return false;
		}
		if (heroData.GetTotalBuff().stun || heroData.GetTotalBuff().silent || IsDefending() || IsCapturing() || hero.chargeTime > 0f)
		{
			return false;
		}
		SkillData skill = heroData.skillData[skillID];
		if (skillID > 0 && skill.cd > 0f)
		{
			return heroData.skillCD[skillID - 1] <= 0f;
		}
		return heroData.morale >= skill.morCost;
	}

	public void HeroUseSkill(int skillID, List<Hero> targetList)
	{
		if (!CanUseSkill(skillID) || targetList == null || targetList.Count == 0)
		{
			return;
		}
		SkillData skill = heroData.skillData[skillID];
		if (skillID > 0 && skill.cd > 0f)
		{
			heroData.skillCD[skillID - 1] = skill.cd;
		}
		else
		{
			heroData.ChangeMorale(-skill.morCost);
		}

		if (skill.selfChangeHp != 0f)
		{
			hero.TakeSelfDamage(-skill.selfChangeHp, false);
		}
		if (skill.selfChangeMor != 0f)
		{
			heroData.ChangeMorale(skill.selfChangeMor);
		}
		if (skill.selfInvincibleTime > 0f)
		{
			HeroBuffData invincibleBuff = new HeroBuffData();
			invincibleBuff.invincible = true;
			invincibleBuff.time = skill.selfInvincibleTime;
			heroData.AddBuff(invincibleBuff);
		}

		HeroIcon heroIcon = FightController.Instance.GetHeroIcon(heroData);
		if (heroIcon != null)
		{
			heroIcon.HeroShowSkillText(LTLocalization.GetText(skill.name));
		}
		if (skill.useTalkText != null && skill.useTalkText != string.Empty)
		{
			hero.HeroTalk(LTLocalization.GetText(skill.useTalkText), 2);
		}
		if (skill.playSound != null && skill.playSound != string.Empty)
		{
			NGUITools.PlaySound(Resources.Load("Sound/" + skill.playSound) as AudioClip);
		}
		PlayAnim(1, skill.animName);
		if (skill.guntipSpe != null && skill.guntipSpe != string.Empty)
		{
			LocalEventController.Instance.CreateExplodeAtPos(HipPos.transform.position, HipPos, skill.guntipSpe);
		}

		if (skill.needChargeAnim)
		{
			// The hero runs at the first target and strikes when it arrives; it cannot be hit
			// while it charges.
			chargeSkillID = skillID;
			chargeSkillTargets = new List<Hero>(targetList);
			hero.chargeTarget = targetList[0];
			hero.chargeTime = ArmyStateData.HeroChargeTime;
			hero.changePosRun = true;
			hero.heroState = ArmyNormalState.run;
			return;
		}
		FireSkill(skillID, targetList);
	}

	private void FireSkill(int skillID, List<Hero> targetList)
	{
		SkillData skill = heroData.skillData[skillID];
		HeroData stateCache = (HeroData)heroData.Clone();
		if (skill.justOneBullet)
		{
			List<int> targetIDList = new List<int>();
			for (int i = 0; i < targetList.Count; i++)
			{
				targetIDList.Add(GetTargetID(targetList[i]));
			}
			CreateBullet(targetList[0], targetIDList, skillID, stateCache, 1, 1, skill.bulletName, skill.targetSpe, skill.bulletMoveType, skill.bulletRotateType, skill.noRandomTargetPos, skill.bulletStartPos);
		}
		else
		{
			for (int i = 0; i < targetList.Count; i++)
			{
				CreateBullet(targetList[i], new List<int>() { GetTargetID(targetList[i]) }, skillID, stateCache, 1, 1, skill.bulletName, skill.targetSpe, skill.bulletMoveType, skill.bulletRotateType, skill.noRandomTargetPos, skill.bulletStartPos);
			}
		}
	}

	public void ShowGetShieldSpe()
	{
		LocalEventController.Instance.CreateExplodeAtPos(HipPos.transform.position, HipPos, "护盾");
	}

	/// <summary>
	/// Sent by Hero.StartLean when a hit staggers the hero.
	/// </summary>
	public void HeroHitAnim()
	{
		PlayAnim(2, "hit");
	}

	void Update()
	{
		if (FightController.Instance == null || !InFight() || selfSkeleton == null)
		{
			return;
		}
		if (hero.heroState == ArmyNormalState.dead || heroData.hp <= 0f)
		{
			return;
		}

		for (int i = 0; i < heroData.skillCD.Count; i++)
		{
			heroData.skillCD[i] = Mathf.Max(0f, heroData.skillCD[i] - Time.deltaTime);
		}

		if (hero.chargeTime > 0f)
		{
			ManageCharge();
			return;
		}
		ManageFightPos();
		if (hero.changePosRun || heroData.GetTotalBuff().stun)
		{
			return;
		}

		if (IsCapturing() && !heroData.isNPC)
		{
			FightController.Instance.totalCaptureTime += Time.deltaTime;
		}
		if (IsDefending())
		{
			return;
		}

		ManageAutoSkill();

		heroData.attackPower = Mathf.Min(GlobalData.FullAttackPower, heroData.attackPower + heroData.speed * Time.deltaTime);
		if (heroData.attackPower >= GlobalData.FullAttackPower)
		{
			Hero target = ChooseTarget();
			if (target != null)
			{
				heroData.attackPower = 0f;
				StartCoroutine(Shoot(target));
			}
		}
	}

	/// <summary>
	/// Runs to the hero's slot in the line when the line has changed, facing the way it runs.
	/// </summary>
	private void ManageFightPos()
	{
		int index = selfSkeleton.IndexOf(GetComponent<SkeletonAnimation>());
		if (index < 0)
		{
			return;
		}
		float targetX = slotOriginX + slotDirection * ArmyStateData.fightSpace * index;
		float dx = targetX - transform.localPosition.x;
		if (Mathf.Abs(dx) > 0.01f)
		{
			float step = ArmyStateData.ChangePosStrength * Time.deltaTime;
			transform.localPosition += new Vector3(Mathf.Abs(dx) <= step ? dx : Mathf.Sign(dx) * step, 0f, 0f);
			transform.localRotation = dx > 0f ? Quaternion.identity : NpcArmy.leftRotation;
			hero.changePosRun = true;
			hero.heroState = ArmyNormalState.run;
		}
		else if (hero.changePosRun)
		{
			hero.changePosRun = false;
			transform.localRotation = heroData.isNPC ? NpcArmy.leftRotation : Quaternion.identity;
		}
	}

	/// <summary>
	/// Closes on the charge target so as to reach it as the charge time runs out, then strikes.
	/// </summary>
	private void ManageCharge()
	{
		if (hero.chargeTarget != null)
		{
			float dx = hero.chargeTarget.transform.position.x - transform.position.x;
			transform.position += new Vector3(dx * Mathf.Min(1f, Time.deltaTime / hero.chargeTime), 0f, 0f);
			transform.localRotation = dx > 0f ? Quaternion.identity : NpcArmy.leftRotation;
		}
		hero.chargeTime -= Time.deltaTime;
		if (hero.chargeTime <= 0f)
		{
			hero.chargeTime = 0f;
			hero.chargeTarget = null;
			List<Hero> targets = new List<Hero>();
			for (int i = 0; i < chargeSkillTargets.Count; i++)
			{
				if (chargeSkillTargets[i] != null && chargeSkillTargets[i].heroState != ArmyNormalState.dead)
				{
					targets.Add(chargeSkillTargets[i]);
				}
			}
			if (targets.Count > 0)
			{
				FireSkill(chargeSkillID, targets);
			}
			chargeSkillID = -1;
			chargeSkillTargets = null;
		}
	}

	/// <summary>
	/// Uses the first usable skill, the highest first, when the hero decides its skills itself:
	/// always for NPCs and in auto fight, otherwise skill 0 with AutoLittleSkill, the others with
	/// AutoBigSkill, and all of them with AllAuto.
	/// </summary>
	private void ManageAutoSkill()
	{
		bool autoAll = heroData.isNPC || FightController.Instance.autoFight;
		bool autoLittle = autoAll || heroData.autoStyle == AutoStyle.AutoLittleSkill || heroData.autoStyle == AutoStyle.AllAuto;
		bool autoBig = autoAll || heroData.autoStyle == AutoStyle.AutoBigSkill || heroData.autoStyle == AutoStyle.AllAuto;
		for (int skillID = heroData.skillData.Count - 1; skillID >= 0; skillID--)
		{
			if ((skillID == 0 ? autoLittle : autoBig) && CanUseSkill(skillID))
			{
				List<Hero> targets = GetAITarget(heroData.skillData[skillID]);
				if (targets.Count > 0)
				{
					HeroUseSkill(skillID, targets);
					return;
				}
			}
		}
	}

	/// <summary>
	/// The targets a skill used by the hero itself goes for: its AI target type if it has one,
	/// else its target type; every one of them for a skill on all ("全体"), else one at random.
	/// </summary>
	private List<Hero> GetAITarget(SkillData skill)
	{
		string targetType = skill.skillAITargetType != null && skill.skillAITargetType != string.Empty ? skill.skillAITargetType : skill.skillTargetType;
		List<Hero> targets = FightController.Instance.HeroGetSkillAvailableTarget(hero, targetType);
		if (!targetType.Contains("全体") && targets.Count > 1)
		{
			Hero one = targets[Random.Range(0, targets.Count)];
			targets.Clear();
			targets.Add(one);
		}
		return targets;
	}

	/// <summary>
	/// A living opponent at random, among those in the weapon's attack range (or marked) unless
	/// none is, or the GlobalData.WrongTargetRate roll picks from all of them.
	/// </summary>
	private Hero ChooseTarget()
	{
		List<SkeletonAnimation> opponents = heroData.isNPC ? PlayerArmy.Instance.heroSkeleton : FightController.Instance.EnemyArmy.heroSkeleton;
		int weaponCategory = heroData.weapon == null ? 1 : heroData.weapon.weaponType;
		List<Hero> alive = new List<Hero>();
		List<Hero> inRange = new List<Hero>();
		for (int i = 0; i < opponents.Count; i++)
		{
			Hero opponent = opponents[i].GetComponent<Hero>();
			if (opponent.heroState == ArmyNormalState.dead || opponent.heroData.hp <= 0f)
			{
				continue;
			}
			alive.Add(opponent);
			if (opponent.heroData.GetTotalBuff().mark || ReGameController.Instance.reWeaponTypeData[weaponCategory].atkPos[i])
			{
				inRange.Add(opponent);
			}
		}
		if (alive.Count == 0)
		{
			return null;
		}
		if (inRange.Count == 0 || Random.value < GlobalData.WrongTargetRate)
		{
			return alive[Random.Range(0, alive.Count)];
		}
		return inRange[Random.Range(0, inRange.Count)];
	}

	/// <summary>
	/// One attack: the weapon's shootRound rounds of bulletPerShoot bullets each (one of each
	/// without a weapon). Melee weapons strike at once ("无" bullet).
	/// </summary>
	private IEnumerator Shoot(Hero target)
	{
		int totalAttackTime = heroData.weapon != null ? Mathf.Max(1, heroData.weapon.shootRound) : 1;
		int bulletPerShoot = heroData.weapon != null ? Mathf.Max(1, heroData.weapon.bulletPerShoot) : 1;
		bool melee = heroData.weapon != null && heroData.weapon.weaponType == 0;
		HeroData stateCache = (HeroData)heroData.Clone();
		for (int round = 0; round < totalAttackTime; round++)
		{
			if (FightController.Instance.fightState != FightState.fightStarted || hero.heroState == ArmyNormalState.dead || heroData.GetTotalBuff().stun)
			{
				yield break;
			}
			if (target == null || target.heroState == ArmyNormalState.dead)
			{
				target = ChooseTarget();
				if (target == null)
				{
					yield break;
				}
			}
			PlayAnim(1, "shoot" + (heroData.weapon != null && heroData.weapon.weaponType == 6 ? "3" : heroData.GetWeaponUseHand().ToString()));
			if (heroData.weapon != null)
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Sound/WeaponSound/" + GlobalData.WeaponTypeName[heroData.weapon.weaponType] + "/" + Random.Range(0, 4)) as AudioClip, transform.position, 0.5f);
			}
			for (int i = 0; i < bulletPerShoot; i++)
			{
				CreateBullet(target, new List<int>() { GetTargetID(target) }, -1, stateCache, totalAttackTime, bulletPerShoot, melee ? "无" : "普通子弹", string.Empty, BulletMoveType.direct, BulletRotateType.faceTarget, false, "自身");
			}
			yield return new WaitForSeconds(RoundInterval);
		}
	}

	private void CreateBullet(Hero target, List<int> targetIDList, int bulletGenerateType, HeroData stateCache, int totalAttackTime, int bulletPerShoot,
		string bulletName, string targetSpe, BulletMoveType moveType, BulletRotateType rotateType, bool noRandomTargetPos, string bulletStartPos)
	{
		Vector3 targetPos = target.GetComponent<HeroFightController>().HipPos.transform.position + (noRandomTargetPos ? Vector3.zero : new Vector3(0, Random.Range(0f, 0.08f), 0));

		GameObject newBullet = NGUITools.AddChild(FightController.Instance.EnemyArmy.transform.parent.gameObject, RePrefabController.Instance.bulletPrefab);
		if (bulletStartPos == null || bulletStartPos == string.Empty || bulletStartPos.Contains("自身"))
		{
			newBullet.transform.position = HipPos.transform.position;
		}
		else
		{
			newBullet.transform.position = RePrefabController.Instance.GetBulletStartPos(bulletStartPos, heroData.isNPC, targetPos);
		}
		newBullet.transform.localPosition = new Vector3(newBullet.transform.localPosition.x, newBullet.transform.localPosition.y, -2.51f);

		BulletController bullet = newBullet.GetComponent<BulletController>();
		bullet.source = hero;
		// A hero's shot carries no tactic (a tactic's shot has no source hero).
		bullet.sourceTactic = null;
		bullet.sourceStateCache = stateCache;
		bullet.sourceID = GetTargetID(hero);
		bullet.targetNpc = target.heroData.isNPC;
		bullet.targetIDList = targetIDList;
		bullet.bulletGenerateType = bulletGenerateType;
		bullet.bulletObjName = bulletName;
		bullet.targetSpeName = targetSpe;
		bullet.totalAttackTime = totalAttackTime;
		bullet.bulletPerShoot = bulletPerShoot;
		bullet.noRandomTargetSpePos = noRandomTargetPos;

		BulletMoveController move = newBullet.GetComponent<BulletMoveController>();
		move.targetPos = new Vector3(targetPos.x, targetPos.y, 0) + (noRandomTargetPos ? Vector3.zero : new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), 0));
		move.bulletMoveType = moveType;
		move.bulletRotateType = rotateType;
	}

	/// <summary>
	/// Plays the animation once on the track, then lets the track go back to the state's
	/// animation; animations missing from the skeleton (or a skeleton without data) are skipped,
	/// as Hero does.
	/// </summary>
	private void PlayAnim(int track, string animName)
	{
		SkeletonAnimation skeleton = GetComponent<SkeletonAnimation>();
		if (animName == null || animName == string.Empty || skeleton.skeletonDataAsset == null || skeleton.skeletonDataAsset.GetSkeletonData(true).FindAnimation(animName) == null)
		{
			return;
		}
		skeleton.state.SetAnimation(track, animName, false);
		skeleton.state.AddEmptyAnimation(track, 0.1f, 0f);
	}
}
