/*
 * Generates and runs a group of computer-controlled heroes on the map: it rolls the group's size,
 * boss levels, gear and levels, spawns one Spine skeleton per hero, and animates them each frame.
 * On the first Update (or the first StartFormationRandomChangeWound), InitNpcArmy runs
 * GenerateNpcData, then BuildArmy, then SetHeroStartPos; that order matters because each step
 * reads the list the one before it filled. Two lists are shared state and are kept in the same
 * order: npcFormation holds the hero data and heroSkeleton holds the spawned skeletons. Most
 * formation-wide methods index both lists with the same i, and RefreshArmy restores that match
 * after MemberDown reorders npcFormation.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class NpcArmy : MonoBehaviour
{
    public LocalEvent sourceEvent;
    public EventPointData sourceEventPoint;
    /// <summary>
    /// Stays false until InitNpcArmy finishes, so Update and StartFormationRandomChangeWound can
    /// build the army lazily on first use.
    /// </summary>
    public bool inited;
    public bool playerMeeted;
    public string armyName;
    public int armyTypeID;
    public bool isEnemy;
    /// <summary>
    /// Boss tier of the whole army. GenerateNpcData handles the values 0 to 3, and the increments
    /// in this class only happen while it is below 3.
    /// </summary>
    public int bossLv;
    public int heroNum;
    /// <summary>
    /// Per-hero data in formation order. It is filled by GenerateNpcData and is index-aligned with
    /// heroSkeleton.
    /// </summary>
    public List<HeroData> npcFormation;
    /// <summary>
    /// Spawned skeletons, one per entry of npcFormation and in the same order. Update removes
    /// entries once a dead hero has fully faded out.
    /// </summary>
    public List<SkeletonAnimation> heroSkeleton;
    /// <summary>
    /// A 180 degree turn around Y, used throughout as facing left. Quaternion.identity is used as
    /// facing right.
    /// </summary>
    public static Quaternion leftRotation = Quaternion.Euler(0f, 180f, 0f);
    public ArmyNormalState armyState;
    public float NPCSpeed;
    /// <summary>
    /// Half-width of the local X band the heroes wander in. It is also the spawn range in
    /// SetHeroStartPos, and Update recomputes it while this army is the current event object.
    /// </summary>
    public float heroMoveRange;
    public string playerMeetSpeak;
    public int playerMeetSpeakID;
    public bool speReward;
    public bool mustCapture;
    public bool fightIsPlayerAdvantage;
    public FightAdvantage fightAdvType;
    public float fightAdvNum;
    /// <summary>
    /// Entry point for building the army. The danger-based roll comes first so the raised bossLv
    /// feeds GenerateNpcData.
    /// </summary>
    public void InitNpcArmy()
    {
        // The chance is dangerLv * 0.025, capped at 0.15. For example, dangerLv 4 gives a 10%
        // chance, and dangerLv 6 or more gives 15%.
        if (bossLv < 3 && UnityEngine.Random.value <= Mathf.Min(0.15f, ReGameController.Instance.worldData.playerPoint.dangerLv * 0.025f) )
        {
            bossLv++;
        }
        npcFormation = GenerateNpcData();
        BuildArmy();
        SetHeroStartPos();
        inited = true;
    }

    /// <summary>
    /// Runs every frame. It drives fade-outs, idle wandering and facing outside fights, and while
    /// the army is fighting it copies the army state onto each living hero.
    /// </summary>
    void Update()
    {
        if (!inited)
        {
            InitNpcArmy();
        }
        // Runs backwards so RemoveAt does not shift indices that are still to be visited. Only
        // dead heroes whose alpha is already 0 are destroyed here, so each one gets the fade in
        // the loop below first.
        for (int i = heroSkeleton.Count - 1; i >= 0; i--)
        {
            if (heroSkeleton[i].GetComponent<Hero>().heroState == ArmyNormalState.dead && heroSkeleton[i].skeleton.a == 0)
            {
                Destroy(heroSkeleton[i].gameObject);
                heroSkeleton.RemoveAt(i);
            }
        }
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            if (heroSkeleton[i].GetComponent<Hero>().heroState == ArmyNormalState.dead)
            {
                if (heroSkeleton[i].skeleton.a > 0)
                {
                    // A dead hero fades at 0.15 alpha per second, taking about 6.7 s from full
                    // opacity, or 1.5 per second in CheckVersion. It is destroyed on the first
                    // frame after its alpha reaches 0.
                    heroSkeleton[i].skeleton.a = Mathf.Max(0, heroSkeleton[i].skeleton.a - (ReGameDataController.Instance.Version == Version.CheckVersion ? 1.5f : 0.15f) * Time.deltaTime);
                }
                else
                {
                    heroSkeleton[i].skeleton.a = 0;
                }
            }
            if (armyState != ArmyNormalState.fighting)
            {
                // Outside a fight, a talking hero is dropped straight back to idle, facing left
                // and fully opaque.
                if (heroSkeleton[i].GetComponent<Hero>().heroState == ArmyNormalState.talking)
                {
                    heroSkeleton[i].GetComponent<Hero>().heroState = ArmyNormalState.idle;
                    heroSkeleton[i].transform.localRotation = leftRotation;
                    heroSkeleton[i].skeleton.a = 1;
                }
                else if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                {
                    // While any fight is running, non-fighting living heroes dim toward
                    // GlobalData.hideNPCAlpha at 0.2 per second. Otherwise they brighten back to 1
                    // at the same rate.
                    if (FightController.Instance.fightState != FightState.notFighting)
                    {
                        if (heroSkeleton[i].skeleton.a > GlobalData.hideNPCAlpha)
                        {
                            heroSkeleton[i].skeleton.a = Mathf.Max(GlobalData.hideNPCAlpha, heroSkeleton[i].skeleton.a - 0.2f * Time.deltaTime);
                        }
                        else
                        {
                            heroSkeleton[i].skeleton.a = GlobalData.hideNPCAlpha;
                        }
                    }
                    else
                    {
                        if (heroSkeleton[i].skeleton.a < 1)
                        {
                            heroSkeleton[i].skeleton.a = Mathf.Min(1, heroSkeleton[i].skeleton.a + 0.2f * Time.deltaTime);
                        }
                        else
                        {
                            heroSkeleton[i].skeleton.a = 1;
                        }
                    }
                    // Counts down the time left in the current random state. At zero, a new state
                    // and a new facing are rolled.
                    heroSkeleton[i].GetComponent<Hero>().lastChangeState -= Time.deltaTime;
                    if (heroSkeleton[i].GetComponent<Hero>().lastChangeState <= 0f)
                    {
                        // Random.Range with ints excludes the upper bound, so the roll is 0 to 3,
                        // which maps to the first four ArmyNormalState values. StateTimeLimit is
                        // indexed by the same number to get a [min, max] duration.
                        heroSkeleton[i].GetComponent<Hero>().heroState = (ArmyNormalState)UnityEngine.Random.Range(0, 4);
                        heroSkeleton[i].GetComponent<Hero>().lastChangeState = UnityEngine.Random.Range(ArmyStateData.StateTimeLimit[(int)heroSkeleton[i].GetComponent<Hero>().heroState][0], ArmyStateData.StateTimeLimit[(int)heroSkeleton[i].GetComponent<Hero>().heroState][1]);
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            heroSkeleton[i].transform.localRotation = Quaternion.identity;
                        }
                        else
                        {
                            heroSkeleton[i].transform.localRotation = leftRotation;
                        }
                    }
                    // Only run (1.5) and walk (1) move. Idle and work keep speed at 0.
                    float speed = 0f;
                    switch (heroSkeleton[i].GetComponent<Hero>().heroState)
                    {
                        case ArmyNormalState.idle: break;
                        case ArmyNormalState.run: speed = 1.5f; break;
                        case ArmyNormalState.walk: speed = 1f; break;
                        case ArmyNormalState.work: break;
                    }
                    float offset = 0.4f;
                    if (LocalEventController.Instance.nowEventObject == gameObject)
                    {
                        // Widens the wander band so the heroes reach toward the player. For
                        // example, if the player is 0.4 left of this army, the result is (−0.4 +
                        // 0.4) / 0.186 + 3 = 3. The band never drops below 1.5.
                        heroMoveRange = Mathf.Max(1.5f, (PlayerArmy.Instance.transform.position.x - transform.position.x + offset) / 0.186f + 3);
                    }
                    // Heroes at or left of the player's X plus a margin are turned to face right.
                    // The margin is 0.4 while this army is the current event, or 0.1 while the
                    // hero's collider is still enabled. Otherwise heroes bounce between
                    // −heroMoveRange and +heroMoveRange.
                    if (LocalEventController.Instance.nowEventObject == gameObject && heroSkeleton[i].transform.position.x <= PlayerArmy.Instance.transform.position.x + offset)
                    {
                        heroSkeleton[i].transform.localRotation = Quaternion.identity;
                    }
                    else if (heroSkeleton[i].GetComponent<BoxCollider>() != null && heroSkeleton[i].GetComponent<BoxCollider>().enabled && heroSkeleton[i].transform.position.x <= PlayerArmy.Instance.transform.position.x + 0.1f)
                    {
                        heroSkeleton[i].transform.localRotation = Quaternion.identity;
                    }
                    else
                    {
                        if (heroSkeleton[i].transform.localPosition.x < -heroMoveRange)
                        {
                            heroSkeleton[i].transform.localRotation = Quaternion.identity;
                        }
                        else if (heroSkeleton[i].transform.localPosition.x > heroMoveRange)
                        {
                            heroSkeleton[i].transform.localRotation = leftRotation;
                        }
                    }
                    // Movement below is along Vector3.left, so negating the speed makes
                    // right-facing heroes move toward +X and left-facing heroes move toward −X.
                    if (heroSkeleton[i].transform.localRotation == Quaternion.identity)
                    {
                        speed = -speed;
                    }
                    if (speed != 0)
                    {
                        heroSkeleton[i].transform.localPosition += Vector3.left * Time.deltaTime * NPCSpeed * speed;
                    }
                }
            }
            else if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead && !heroSkeleton[i].GetComponent<Hero>().changePosRun)
            {
                heroSkeleton[i].skeleton.a = 1;
                heroSkeleton[i].GetComponent<Hero>().heroState = armyState;
            }
        }
    }

    /// <summary>
    /// Gives each hero a random local X inside the wander band. Z is set to −i/1000 minus a jitter
    /// below 0.001, so hero 2 gets a Z between −0.0029 and −0.0021. Every later hero therefore has
    /// a strictly smaller Z than earlier ones, and their ranges never overlap.
    /// </summary>
    public void SetHeroStartPos()
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            heroSkeleton[i].transform.localPosition = new Vector3(UnityEngine.Random.Range(-heroMoveRange, heroMoveRange), 0, -(i) / 1000f - UnityEngine.Random.Range(0.1f, 0.9f)/1000f );
        }
    }

    List<HeroData> GenerateNpcData()
    {
        //生成敌方随机角色
        //ID <-1表示boss指定ID为-(bossID+2);-1表示随机敌方;101哈里西；其他代表指定的固定敌人NPC
        int startLv = armyTypeID < -1 ? ReGameController.Instance.reEnemyBossData[-armyTypeID - 2].forceDangerLv : ReGameController.Instance.worldData.playerPoint.dangerLv;
        if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            armyTypeID = 21;
        }
        else if (armyTypeID == -1)
        {
            // Collects the enemy-army entries that allow random generation and picks one
            // uniformly. At least one entry must qualify, or indexing canCreateNPC fails.
            List<int> canCreateNPC = new List<int>();
            for (int i = 0; i < ReGameDataController.Instance.reEnemyArmyData.Count; i++)
            {
                if (!ReGameDataController.Instance.reEnemyArmyData[i].noRandomGenerate)
                {
                    canCreateNPC.Add(i);
                }
            }
            armyTypeID = canCreateNPC[UnityEngine.Random.Range(0, canCreateNPC.Count)];
        }

        // A name is only filled in when none was set. ID 101 uses a localized fixed name,
        // non-negative IDs use the enemy army entry, and boss IDs use the boss entry.
        if (armyName == string.Empty)
        {
            if (armyTypeID == 101)
            {
                armyName = LTLocalization.GetText("哈里西");
            }
            else if (armyTypeID >= 0)
            {
                armyName = ReGameDataController.Instance.reEnemyArmyData[armyTypeID].name;
            }
            else
            {
                armyName = ReGameController.Instance.reEnemyBossData[-armyTypeID - 2].name;
            }
        }

        // In a test world, non-special armies are forced to 4 heroes, or 3 in SpeShowVersion.
        // Otherwise a heroNum of 0 means the size is rolled.
        if (ReGameController.Instance.worldData.testVersion && armyTypeID < 100)
        {
            heroNum = ReGameDataController.Instance.Version == Version.SpeShowVersion ? 3 : 4;
        }
        else if (heroNum == 0)
        {
            // Size = round(U(0.75, 1.75) + levelTerm + 0.2 * bossLv), where levelTerm is startLv −
            // 2 up to level 4, then 2 + 0.5 per level above 4. The result is clamped to [max(1,
            // bossLv), 4]. For example, startLv 3 and bossLv 1 give 1.95 to 2.95, so 2 or 3
            // heroes.
            heroNum = Mathf.Clamp(Mathf.RoundToInt(UnityEngine.Random.Range(0.75f, 1.75f) + (startLv <= 4 ? (startLv - 2) : (2f + (startLv - 4) * 0.5f)) + bossLv * 0.2f), Mathf.Max(1, bossLv), 4);
        }
        float randomHeroNum = UnityEngine.Random.value;
        int numChange = 0;

        // Only random and fixed armies (ID −1 or higher) can shrink. A shrink is recorded in
        // numChange so the switch below can hand out stronger boss levels to make up for the fewer
        // heroes. Special local event 17 forces the shrink rolls to succeed.
        if (armyTypeID >= -1)
        {
            if (heroNum >= 3)
            {
                if ((randomHeroNum <= 0.1f || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 17) && bossLv == 0)
                {
                    numChange = -2;
                }
                else if (randomHeroNum <= 0.3f || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 17)
                {
                    if (bossLv != 3)
                    {
                        numChange = -1;
                    }
                }
            }
            else if (heroNum == 2)
            {
                if (randomHeroNum <= 0.15f || ReGameController.Instance.worldData.playerPoint.speLocalEventID == 17)
                {
                    if (bossLv != 3)
                    {
                        numChange = -2;
                    }
                }
            }
            else if (heroNum == 1)
            {
                // A lone hero under event 17 cannot shrink, so its boss tier rises instead, unless
                // the tier is already 3.
                if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 17 && bossLv != 3)
                {
                    bossLv++;
                }
            }
        }

        // Clamped to 1 to 4. For example, 2 heroes with numChange −2 becomes a single hero.
        heroNum = Mathf.Clamp(heroNum + numChange, 1, 4);
        // Special local event 18 caps non-boss armies at 3 heroes.
        if (ReGameController.Instance.worldData.playerPoint.speLocalEventID == 18 && armyTypeID >= -1)
        {
            heroNum = Mathf.Min(heroNum, 3);
        }
        // bossLvList holds each slot's boss level, starting at 0. bossLvFormation lists the slots
        // that can still receive an extra boss level.
        List<int> bossLvList = new List<int>();
        List<int> bossLvFormation = new List<int>();
        for (int i = 0; i < heroNum; i++)
        {
            bossLvList.Add(0);
            bossLvFormation.Add(i);
        }
        List<int> extraBoss = new List<int>();
        // Builds the queue of extra boss levels from the army tier and any shrink. For example,
        // tier 0 with numChange −2 and 2 heroes queues [1, 1]. Tier 0 with numChange −2 and 1 hero
        // queues [2]. Tier 0 also has a one-in-five chance to add one more 1.
        switch (bossLv)
        {
            case 0:
                if (numChange == -2)
                {
                    if (heroNum >= 2)
                    {
                        extraBoss.Add(1);
                        extraBoss.Add(1);
                    }
                    else
                    {
                        extraBoss.Add(2);
                    }
                }
                else if (numChange == -1)
                {
                    extraBoss.Add(1);
                }
                if (UnityEngine.Random.Range(0, 5) == 0)
                {
                    extraBoss.Add(1);
                }
                break;
            case 1:
                if (numChange == -2)
                {
                    extraBoss.Add(2);
                    extraBoss.Add(2);
                }
                else if (numChange == -1)
                {
                    extraBoss.Add(2);
                }
                extraBoss.Add(1);
                extraBoss.Add(1);
                break;
            case 2:
                if (numChange == -2)
                {
                    extraBoss.Add(3);
                }
                else if (numChange == -1)
                {
                    extraBoss.Add(2);
                }
                extraBoss.Add(2);
                extraBoss.Add(1);
                break;
            case 3:
                // Tier-3 boss armies put level 3 on their fixed boss slots and take those slots
                // out of the free list, so the random pass below cannot overwrite them.
                if (armyTypeID < -1)
                {
                    switch (armyTypeID)
                    {
                        case -2: bossLvList[1] = 3; bossLvFormation.Remove(1); break;
                        case -3: bossLvList[0] = 3; bossLvFormation.Remove(0); break;
                        case -5: bossLvList[2] = 3; bossLvFormation.Remove(2); break;
                        case -6: bossLvList[3] = 3; bossLvFormation.Remove(3); break;
                        case -7: bossLvList[2] = 3; bossLvFormation.Remove(2); bossLvList[3] = 3; bossLvFormation.Remove(3); break;
                    }
                }
                else
                {
                    extraBoss.Add(3);
                }
                extraBoss.Add(2);
                extraBoss.Add(1); ;
                break;
        }
        // Assigns queued levels in order to random free slots until either list runs out, and
        // extra queued levels are dropped. For example, tier 1 with no shrink and 3 heroes places
        // 1 and 1 on two random slots, leaving one slot at 0.
        while (extraBoss.Count > 0 && bossLvFormation.Count > 0)
        {
            int replacePos = bossLvFormation[UnityEngine.Random.Range(0, bossLvFormation.Count)];
            bossLvList[replacePos] = extraBoss[0];
            extraBoss.RemoveAt(0);
            bossLvFormation.Remove(replacePos);
        }


        List<HeroData> heroDataTemp = new List<HeroData>();
        // Builds one HeroData per slot. Boss armies place their unique boss template only at fixed
        // slots, and every other slot falls through to the normal random generation.
        for (int i = 0; i < heroNum; i++)
        {
            if (armyTypeID == 101)
            {
                //哈里西
                ReGameController.Instance.reSpeNpcData[0].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reSpeNpcData[0].name).describe;
                // Rolls bonus points from the rarity entry one star above the template. The +1 on
                // pointMax makes the integer Range inclusive of the maximum, and the rarity passed
                // on is clamped to 2 to 5.
                int extraPoint = UnityEngine.Random.Range(ReGameController.Instance.rareData[ReGameController.Instance.reSpeNpcData[0].star + 1].pointMin, ReGameController.Instance.rareData[ReGameController.Instance.reSpeNpcData[0].star + 1].pointMax + 1);
                ReGameController.Instance.ManageSpeBuffByValue(extraPoint, ReGameController.Instance.reSpeNpcData[0].baseSpeAddData, Mathf.Clamp(ReGameController.Instance.reSpeNpcData[0].star + 1, 2, 5));
                heroDataTemp.Add(ReGameController.Instance.reSpeNpcData[0]);
                for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                {
                    heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                }
            }
            else if (armyTypeID == -2 && i == 1)
            {
                // Boss slots map to fixed entries of reBossData: −2 slot 1 uses entry 0, −3 slot 0
                // uses 1, −5 slot 2 uses 3, −6 slot 3 uses 4, and −7 uses entries 2 and 5 for
                // slots 2 and 3. Each is added as a Clone and then gets its job's skills appended.
                ReGameController.Instance.reBossData[0].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[0].name).describe;
                heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[0].Clone());
                for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                {
                    heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                }
            }
            else if (armyTypeID == -3 && i == 0)
            {
                ReGameController.Instance.reBossData[1].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[1].name).describe;
                heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[1].Clone());
                for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                {
                    heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                }
            }
            else if (armyTypeID == -4)
            {
            }
            else if (armyTypeID == -5 && i == 2)
            {
                ReGameController.Instance.reBossData[3].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[3].name).describe;
                heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[3].Clone());
                for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                {
                    heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                }
            }
            else if (armyTypeID == -6 && i == 3)
            {
                ReGameController.Instance.reBossData[4].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[4].name).describe;
                heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[4].Clone());
                for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                {
                    heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                }
            }
            else if (armyTypeID == -7 && ( i == 2 || i == 3))
            {
                if (i == 3)
                {
                    ReGameController.Instance.reBossData[5].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[5].name).describe;
                    heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[5].Clone());
                    for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                    {
                        heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                    }
                }
                if (i == 2)
                {
                    ReGameController.Instance.reBossData[2].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(ReGameController.Instance.reBossData[2].name).describe;
                    heroDataTemp.Add((HeroData)ReGameController.Instance.reBossData[2].Clone());
                    for (int skillI = 0; skillI < ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill.Count; skillI++)
                    {
                        heroDataTemp[i].skillData.Add(ReGameDataController.Instance.GetJobData(heroDataTemp[i].jobName).skill[skillI]);
                    }
                }

            }
            else
            {
                //正常角色
                EnemyArmyData enemyArmy = armyTypeID >= 0 ? ReGameDataController.Instance.reEnemyArmyData[armyTypeID] : ReGameController.Instance.reEnemyBossData[-armyTypeID - 2];
                // Picks a random job from the list defined for this slot, so jobIDList needs at
                // least as many entries as there are heroes.
                string jobName = ReGameDataController.Instance.GetJobData(enemyArmy.jobIDList[i].idList[UnityEngine.Random.Range(0, enemyArmy.jobIDList[i].idList.Count)]).name;
                // The first argument is an integer from bossLv to bossLv + 2. The last argument is
                // 0 with 35% chance, otherwise a float in [0, 60 − 20 * bossLv). For example,
                // bossLv 2 gives [0, 20).
                heroDataTemp.Add(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(bossLvList[i], bossLvList[i] + 3), true, jobName, UnityEngine.Random.value < 0.65f ? UnityEngine.Random.Range(0, 60f - 20 * (bossLvList[i])) : 0));
            }
            // The slot's boss level overrides any value carried by a template, and the gear and
            // level rolls below read it.
            heroDataTemp[i].bossLv = bossLvList[i];
            List<int> weaponTypeList = new List<int>();
            // Only weapon types whose suitPos flag is set for this slot index are offered, so
            // suitPos needs at least 4 entries.
            for (int typeI = 0; typeI < ReGameController.Instance.reWeaponTypeData.Count; typeI++)
            {
                if (ReGameController.Instance.reWeaponTypeData[typeI].suitPos[i])
                {
                    weaponTypeList.Add(typeI);
                }
            }
            //查看武器
            heroDataTemp[i].weapon = ReGameController.Instance.WeaponGenerator(Mathf.RoundToInt(startLv + UnityEngine.Random.Range(-2f, -1f) + heroDataTemp[i].bossLv * 0.5f + ReGameController.Instance.worldData.gameDifficulty * 0.5f), heroDataTemp[i].bossLv, weaponTypeList, true);
            //查看盔甲
            List<int> armorTypeList = new List<int>();
            // Each slot, front to back, gets its own fixed list of armor type candidates. Slots
            // above 3 never occur, because heroNum is at most 4.
            switch (i)
            {
                case 0:
                    armorTypeList = new List<int> { 1, 2, 2};
                    break;
                case 1:
                    armorTypeList = new List<int> { 0, 1, 2 };
                    break;
                case 2:
                    armorTypeList = new List<int> { 0, 1, 2 };
                    break;
                case 3:
                    armorTypeList = new List<int> { 0, 0, 1 };
                    break;
            }
            // Armor tier is round(U(bossLv, bossLv + 2.25)). The level term mirrors the weapon
            // formula but uses only half of startLv.
            heroDataTemp[i].armor = ReGameController.Instance.ArmorGenerator(Mathf.RoundToInt(UnityEngine.Random.Range(heroDataTemp[i].bossLv, heroDataTemp[i].bossLv + 2.25f)), Mathf.RoundToInt(startLv * 0.5f + UnityEngine.Random.Range(-2f, -1f) + heroDataTemp[i].bossLv * 0.5f + ReGameController.Instance.worldData.gameDifficulty * 0.5f), armorTypeList, true);
            //查看装饰
            if (UnityEngine.Random.Range(0, 3) <= heroDataTemp[i].bossLv)
            {
                heroDataTemp[i].decoration[0] = ReGameController.Instance.DecorationGenerator(Mathf.RoundToInt(UnityEngine.Random.Range(heroDataTemp[i].bossLv + 0.5f, heroDataTemp[i].bossLv * 2 + 1)), true);
            }
            // The second decoration slot rolls 1 to 3, so tier 0 never gets one, tier 1 gets one
            // 1/3 of the time, and tier 3 always does.
            if (UnityEngine.Random.Range(1, 4) <= heroDataTemp[i].bossLv)
            {
                heroDataTemp[i].decoration[1] = ReGameController.Instance.DecorationGenerator(Mathf.RoundToInt(UnityEngine.Random.Range(heroDataTemp[i].bossLv + 0.5f, heroDataTemp[i].bossLv * 2 + 1)), true);
            }

            heroDataTemp[i].morale = 0;
            heroDataTemp[i].hp = 9999f;
            // Every army except the special 101 gets extra levels: max(0, bossLv + an integer from
            // (startLv − 1) * 3 + 2 to startLv * 3 + 1, plus difficulty). For example, startLv 3,
            // bossLv 1 and difficulty 0 give 9 to 11 level-ups.
            if (armyTypeID <= 100)
            {
                int extraLv = Mathf.Max(0, Mathf.RoundToInt(heroDataTemp[i].bossLv * 1f) + UnityEngine.Random.Range((startLv -1) * 3 + 2, startLv * 3 + 2) + ReGameController.Instance.worldData.gameDifficulty);
                for (int lvI = 0; lvI < extraLv; lvI++)
                {
                    RePlayer.Instance.LevelUp(heroDataTemp[i],i);
                }
                // Each learned skill (level not −1) gets round(U(0.5, 0.6) * extraLv + bossLv)
                // extra levels. For example, extraLv 10 and bossLv 1 give 6 or 7.
                for (int skillI = 0; skillI < heroDataTemp[i].skillLevel.Count; skillI++)
                {
                    if (heroDataTemp[i].skillLevel[skillI] != -1)
                    {
                        int extraSkill = Mathf.Max(0, Mathf.RoundToInt(UnityEngine.Random.Range(extraLv * 0.5f , extraLv * 0.6f) + heroDataTemp[i].bossLv));
                        for (int sI = 0; sI < extraSkill;sI++)
                        {
                            heroDataTemp[i].AddSkillLv(skillI);
                        }
                    }
                }
                heroDataTemp[i].exp = UnityEngine.Random.Range(0, 15);
            }
        }

        // Collects every index sharing the highest boss level, including ties, then marks one at
        // random as team leader. This needs at least one hero in the list.
        List<int> teamLeaders = new List<int>();
        for (int i = 0; i < heroDataTemp.Count; i++)
        {
            if (teamLeaders.Count == 0)
            {
                teamLeaders.Add(i);
            }
            else if (heroDataTemp[i].bossLv > heroDataTemp[teamLeaders[0]].bossLv)
            {
                teamLeaders.Clear();
                teamLeaders.Add(i);
            }
            else if (heroDataTemp[i].bossLv == heroDataTemp[teamLeaders[0]].bossLv)
            {
                teamLeaders.Add(i);
            }
        }
        heroDataTemp[teamLeaders[UnityEngine.Random.Range(0, teamLeaders.Count)]].teamLeader = true;
        RePlayer.Instance.AllHeroDetailDirty = true;
        return heroDataTemp;
    }

    /// <summary>
    /// Replaces all spawned heroes with fresh instances built from npcFormation, so the two lists
    /// end up the same length and order.
    /// </summary>
    void BuildArmy()
    {
        for( int i = heroSkeleton.Count - 1; i >= 0; i-- )
        {
            Destroy(heroSkeleton[i]);
        }
        heroSkeleton.Clear();

        for( int i = 0; i < npcFormation.Count; i ++)
        {
            // The skin is written onto the shared prefab before cloning so the new child starts
            // with it. The skin name is "skin" plus the job's skinID, with "f" appended when sex
            // is not 0.
            RePrefabController.Instance.heroPrefab.GetComponent<SkeletonAnimation>().initialSkinName = "skin" + ReGameDataController.Instance.GetJobData(npcFormation[i].jobName).skinID + (npcFormation[i].sex == 0 ? string.Empty : "f"); ;

            GameObject heroTempObject = NGUITools.AddChild(gameObject, RePrefabController.Instance.heroPrefab);
            heroTempObject.GetComponent<Hero>().heroData = npcFormation[i];
            heroTempObject.GetComponent<HeroFightController>().selfArmyObj = gameObject;
            heroTempObject.GetComponent<HeroFightController>().selfFormation = npcFormation;
            heroTempObject.transform.localScale = npcFormation[i].GetHeroSkeletonScale();
            // Divides the collider depth by the X scale applied on the line above.
            heroTempObject.GetComponent<BoxCollider>().size = new Vector3(heroTempObject.GetComponent<BoxCollider>().size.x, heroTempObject.GetComponent<BoxCollider>().size.y, heroTempObject.GetComponent<BoxCollider>().size.z / heroTempObject.transform.localScale.x);
            heroSkeleton.Add(heroTempObject.GetComponent<SkeletonAnimation>());
            heroTempObject.tag = "NpcArmy";            
        }
    }

    /// <summary>
    /// Moves each skeleton to the index of its HeroData in npcFormation, so the index-based
    /// formation methods act on the matching hero.
    /// </summary>
    void RefreshArmy()
    {
        for (int i = 0; i < npcFormation.Count; i++)
        {
            for (int j = 0; j < heroSkeleton.Count; j++)
            {
                if (heroSkeleton[j].GetComponent<Hero>().heroData == npcFormation[i] && i != j)
                {
                    //行动顺序和阵列顺序同步
                    SkeletonAnimation heroLog = heroSkeleton[j];
                    heroSkeleton.Remove(heroSkeleton[j]);
                    heroSkeleton.Insert(i, heroLog);
                }
            }
        }
    }

    /// <summary>
    /// Moves a downed hero to just behind the last living member after it. For example, with [A
    /// down, B alive, C alive, D at 0 hp], the scan skips D and finds C at 2, giving [B, C, A, D].
    /// Nothing changes if no living member follows.
    /// </summary>
    public void MemberDown(HeroData heroData)
    {
        int oldPos = 0;
        for( int i = 0; i < npcFormation.Count; i ++)
        {
            if (npcFormation[i] == heroData)
            {
                oldPos = i;
                break;
            }
        }
        int newPos = oldPos;
        for (int i = npcFormation.Count - 1; i > oldPos ; i--)
        {
            if (npcFormation[i].hp > 0)
            {
                newPos = i;
                break;
            }
        }
        if (oldPos != newPos)
        {
            npcFormation.Remove(heroData);
            npcFormation.Insert(newPos, heroData);
            RefreshArmy();
            EnemyList.Instance.gridDirty = true;
        }
    }

    /// <summary>
    /// Resets every hero to idle, then lines up those with data at the enemy anchor's X. Each one
    /// is shifted by fightSpace * i in local X with local Z set to 0, faces left, and gets a smoke
    /// effect slightly in front.
    /// </summary>
    public void PrepareForFight()
    {
        for( int i = 0; i < heroSkeleton.Count; i ++)
        {
            heroSkeleton[i].GetComponent<Hero>().heroState = ArmyNormalState.idle;
        }
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            if (heroSkeleton[i].GetComponent<Hero>().heroData != null)
            {
                heroSkeleton[i].transform.position = new Vector3(AreaGameController.Instance.enemyPos.position.x, transform.position.y, transform.position.z);
                heroSkeleton[i].transform.localPosition = new Vector3(heroSkeleton[i].transform.localPosition.x + ArmyStateData.fightSpace * i, heroSkeleton[i].transform.localPosition.y, 0);
                heroSkeleton[i].transform.localRotation = leftRotation;
                ReGameController.Instance.CreateSmoke(heroSkeleton[i].transform, heroSkeleton[i].transform.position + new Vector3(0, 0,-0.01f));
            }
        }
    }

    /// <summary>
    /// Disabling the colliders turns off the face-the-player branch in Update that requires an
    /// enabled BoxCollider. The greeting is spoken only if one is set, by the hero at
    /// playerMeetSpeakID.
    /// </summary>
    public void MeetPlayer()
    {
        playerMeeted = true;
        for( int i = 0; i < heroSkeleton.Count; i ++)
        {
            heroSkeleton[i].GetComponent<BoxCollider>().enabled = false;
        }
        if (playerMeetSpeak != string.Empty)
        {
            HeroTalk(playerMeetSpeakID, playerMeetSpeak,false);
        }
    }

    /// <summary>
    /// A zero change is skipped entirely. For any other change, each hero gets a floating label:
    /// yellow with a "+" prefix for gains, red for losses, where ToString supplies the minus sign.
    /// The same i indexes both lists, which relies on their alignment.
    /// </summary>
    public void ChangeFormationMorAbsolutely(float num)
    {
        if (num != 0)
        {
            for (int i = 0; i < npcFormation.Count; i++)
            {
                npcFormation[i].ChangeMoraleAbsolutely(num);
                heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(LTLocalization.GetText("士气") + (num > 0 ? "+" : string.Empty) + num.ToString(), 26, num > 0 ? Color.yellow : Color.red);
            }
        }
    }

    /// <summary>
    /// Same as the absolute version but goes through ChangeMorale. When showSpe is set, it also
    /// plays an effect at each hero's hip point.
    /// </summary>
    public void ChangeFormationMor(float num,bool showSpe)
    {
        if (num != 0)
        {
            for (int i = 0; i < npcFormation.Count; i++)
            {
                npcFormation[i].ChangeMorale(num);
                heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(LTLocalization.GetText("士气") + (num > 0 ? "+" : string.Empty) + num.ToString(), 26, num > 0 ? Color.yellow : Color.red);
                if (showSpe)
                {
                    LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].GetComponent<HeroFightController>().HipPos.transform.position,heroSkeleton[i].GetComponent<HeroFightController>().HipPos, "士气提升");
                }
            }
        }
    }

    public void ChangeFormationMor(float num)
    {
        ChangeFormationMor(num, false);
    }

    /// <summary>
    /// Each hero is hit with the same amount. The source transform is taken from the player hero at
    /// the same index, so the player's army must have at least as many heroes as this one.
    /// </summary>
    public void FormationTakeDamage(float num)
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            heroSkeleton[i].GetComponent<Hero>().TakeDamage(num,null,false, PlayerArmy.Instance.heroSkeleton[i].transform);
        }
    }

    /// <summary>
    /// A stunTime of 0 makes each hero lean instead of being stunned. Otherwise the same stun buff
    /// object with that duration is passed to every hero.
    /// </summary>
    public void FormationTakeExplodeDamage(float num,float stunTime)
    {
        FormationTakeDamage(num);
        HeroBuffData newBuff = new HeroBuffData();
        newBuff.stun = true;
        newBuff.time = stunTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position);
            if (stunTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();                
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(newBuff);
            }
        }
    }

    public void FormationTakeExplodeDamage(float num)
    {
        FormationTakeExplodeDamage(num, 0);
    }

    public void FormationTakeAcidDamage(float num,float buffTime)
    {
        FormationTakeDamage(num);
        HeroBuffData newBuff = new HeroBuffData();
        // Slows by 5 plus 0.5 per danger level. For example, dangerLv 4 gives a speed modifier of
        // −7.
        newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.speedAdd] = -5f - 0.5f * ReGameController.Instance.worldData.playerPoint.dangerLv;
        newBuff.time = buffTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position, "猛毒");
            if (buffTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(newBuff);
            }
        }
    }

    public void FormationTakePoisonDamage(float num, float buffTime)
    {
        FormationTakeDamage(num);
        HeroBuffData newBuff = new HeroBuffData();
        // Poison deals -2 hp per tick and lowers the attack and defence multipliers by 0.25.
        newBuff.changeHp = -2f;
        newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti] = -0.25f;
        newBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] = -0.25f;
        newBuff.time = buffTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position, "猛毒");
            if (buffTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(newBuff);
            }
        }
    }

    void HeroTalk(SkeletonAnimation skeleton,string talkText,bool notranslation)
    {
        skeleton.GetComponent<Hero>().HeroTalk(notranslation ? talkText : LTLocalization.GetText(talkText));
    }

    /// <summary>
    /// Out-of-range indices are ignored silently.
    /// </summary>
    public void HeroTalk(int heroID,string talkText,bool notranslation)
    {
        if (heroSkeleton.Count > heroID)
        {
            HeroTalk(heroSkeleton[heroID],talkText, notranslation);
        }
    }

    /// <summary>
    /// Silent in CheckVersion or with no heroes. It prefers a random hero with no visible bubble,
    /// meaning no talk UI or alpha 0. If every hero is talking, it picks the bubble with the
    /// greatest lastActiveTime above 0, and falls back to hero 0.
    /// </summary>
    public void HeroTalk(string talkText, bool notranslation)
    {
        if (ReGameDataController.Instance.Version == Version.CheckVersion || heroSkeleton.Count == 0)
        {
            return;
        }
        int talkerID = 0;
        List<int> unTalking = new List<int>();
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            if (heroSkeleton[i].GetComponent<Hero>().heroTalkUI == null || heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<UISprite>().alpha == 0)
            {
                unTalking.Add(i);
            }
        }
        if (unTalking.Count > 0)
        {
            talkerID = unTalking[UnityEngine.Random.Range(0, unTalking.Count)];
        }
        else
        {
            float lastTime = 0f;
            for (int i = 0; i < heroSkeleton.Count; i++)
            {
                if (heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime > lastTime)
                {
                    lastTime = heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime;
                    talkerID = i;
                }
            }
        }
        HeroTalk(heroSkeleton[talkerID],talkText,notranslation);
    }

    public void HeroTalk(string talkText)
    {
        HeroTalk(talkText, false);
    }

    /// <summary>
    /// Linear search by reference on heroData. Returns null when no spawned hero holds that data.
    /// </summary>
    public Hero GetHeroScript(HeroData heroData)
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            if (heroSkeleton[i].GetComponent<Hero>().heroData == heroData)
            {
                return heroSkeleton[i].GetComponent<Hero>();
            }
        }
        return null;
    }

    /// <summary>
    /// Can be called before the first Update, so it builds the army first. Each hero gets a random
    /// wound of multi * U(30, 60), for example 15 to 30 at multi 0.5, and SetWoundNotDie then runs
    /// on it.
    /// </summary>
    public void StartFormationRandomChangeWound( float multi)
    {
        if (!inited)
        {
            InitNpcArmy();
        }
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            heroSkeleton[i].GetComponent<Hero>().heroData.RandomChangeWound( multi * UnityEngine.Random.Range(30f, 60f));
            heroSkeleton[i].GetComponent<Hero>().heroData.SetWoundNotDie();
        }
    }

    /// <summary>
    /// Unlike the start variant, every hero gets the same amount, and there is no lazy
    /// initialization or SetWoundNotDie call.
    /// </summary>
    public void FormationChangeWound(float num)
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            heroSkeleton[i].GetComponent<Hero>().heroData.RandomChangeWound(num);
        }
    }
}
