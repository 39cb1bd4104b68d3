/*
 * Builds and maintains the player's row of hero skeletons from the formation data in RePlayer, and
 * routes what happens to that row. OnEnable rebuilds the row. RefreshArmy and MemberDown keep
 * heroSkeleton in the same order as the formation list, because most group actions index both
 * lists with the same i. Update copies armyState onto each living hero and times how long the army
 * has been idle, to light the go button's glow. The rest reacts to trigger colliders met while
 * walking, picks a hero to speak, fires tactics as delayed bullets, and applies morale, damage,
 * buffs and wounds to the whole row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;

public class PlayerArmy : MonoBehaviour
{
    public GameObject playerCollider;

    /// <summary>
    /// State copied every frame by Update onto each hero that is neither dead nor in a
    /// position-change run; OnEnable resets it to walk.
    /// </summary>
    public ArmyNormalState armyState;
    /// <summary>
    /// One SkeletonAnimation per hero, kept in formation order. Index i here is expected to match
    /// formation[i], and group methods such as ChangeFormationMor rely on that.
    /// </summary>
    public List<SkeletonAnimation> heroSkeleton;

    public GameObject levelUpUI;

    /// <summary>
    /// Seconds the army has been eligibly idle; Update adds deltaTime and resets it. Past 5 the go
    /// button's glow is shown.
    /// </summary>
    public float playerArmyStopTime;

    /// <summary>
    /// Set in Awake, so if several PlayerArmy objects exist, the one that woke last is the one
    /// returned.
    /// </summary>
    private static PlayerArmy _instance;
    public static PlayerArmy Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// The row is rebuilt every time this object is enabled, not only on first load, so disabling
    /// and re-enabling drops any skeleton state and starts walking again.
    /// </summary>
    private void OnEnable()
    {
        BuildArmy();
        armyState = ArmyNormalState.walk;
    }

    /// <summary>
    /// Destroys every existing hero object, then creates one per formation entry in order. Each new
    /// hero is therefore placed at -fightSpace times its index and appended to heroSkeleton in
    /// formation order.
    /// </summary>
    private void BuildArmy()
    {
        // Walks backwards only to destroy; the list itself is cleared afterwards, so the order of
        // destruction does not change the result.
        int o = heroSkeleton.Count - 1;
        while (o >= 0)
        {
            Destroy(heroSkeleton[o].gameObject);
            o -= 1;
        }
        heroSkeleton.Clear();

        int i = 0;
        while (i < RePlayer.Instance.PlayerData.formation.Count)
        {
            AddNewHeroSkeleton(i);
            i++;
        }
    }

    /// <summary>
    /// Creates one hero for formation[id], appends it to heroSkeleton and returns it. The caller
    /// must keep heroSkeleton aligned with the formation, because the new skeleton always goes to
    /// the end of the list while its position comes from id.
    /// </summary>
    public GameObject AddNewHeroSkeleton(int id)
    {
        // The skin is set on the shared prefab before cloning, so the clone starts with it. The
        // name is "skin" plus the job's skinID, with "f" added when sex is not 0. For example,
        // skinID 3 with sex 1 gives "skin3f". Later clones keep this value until it is
        // overwritten.
        RePrefabController.Instance.heroPrefab.GetComponent<SkeletonAnimation>().initialSkinName = "skin"+ ReGameDataController.Instance.GetJobData(RePlayer.Instance.PlayerData.formation[id].jobName).skinID
            + (RePlayer.Instance.PlayerData.formation[id].sex == 0 ? string.Empty : "f");

        GameObject newHero = NGUITools.AddChild(this.gameObject, RePrefabController.Instance.heroPrefab);
        newHero.GetComponent<Hero>().heroData = RePlayer.Instance.PlayerData.formation[id];
        newHero.GetComponent<HeroFightController>().selfArmyObj = this.gameObject;
        // The formation list itself is handed over, not a copy made here, so the fight controller
        // sees later reordering done by MemberDown.
        newHero.GetComponent<HeroFightController>().selfFormation = RePlayer.Instance.PlayerData.formation;
        // Heroes line up leftward from the army origin. Index 0 sits at x 0, index 2 at x
        // -2·fightSpace.
        newHero.transform.localPosition = new Vector3(-ArmyStateData.fightSpace * id, 0, 0);
        newHero.transform.localScale = RePlayer.Instance.PlayerData.formation[id].GetHeroSkeletonScale();
        // The collider starts disabled; nothing in this method turns it back on.
        newHero.GetComponent<BoxCollider>().enabled = false;
        // Divides the collider depth by the hero's x scale. For example, a depth of 0.6 with scale
        // x 1.2 becomes 0.5; width and height stay as they are.
        newHero.GetComponent<BoxCollider>().size = new Vector3(newHero.GetComponent<BoxCollider>().size.x, newHero.GetComponent<BoxCollider>().size.y, newHero.GetComponent<BoxCollider>().size.z / newHero.transform.localScale.x);

        heroSkeleton.Add(newHero.GetComponent<SkeletonAnimation>());

        return newHero;
    }

    /// <summary>
    /// Brings heroSkeleton in line with the current formation in three passes. First it removes
    /// heroes whose data left the formation, with a smoke puff. Then it adds heroes for new
    /// entries, with smoke. Finally it moves list entries so that index i holds formation[i]'s
    /// skeleton. Heroes are matched by HeroData reference equality, not by value.
    /// </summary>
    public void RefreshArmy()
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            if (!RePlayer.Instance.PlayerData.formation.Contains(heroSkeleton[i].GetComponent<Hero>().heroData))
            {
                ReGameController.Instance.CreateSmoke(this.transform,heroSkeleton[i].transform.position);
                Destroy(heroSkeleton[i].gameObject);
                heroSkeleton.Remove(heroSkeleton[i]);
                // Steps back after removal so the element that slid into slot i is not skipped.
                i--;
            }
        }

        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            bool isNew = true;
            for (int j = 0; j < heroSkeleton.Count; j++)
            {
                if (heroSkeleton[j].GetComponent<Hero>().heroData == RePlayer.Instance.PlayerData.formation[i])
                {
                    isNew = false;
                    break;
                }
            }
            if (isNew)
            {
                // The new hero is placed by its formation index i but appended to the end of
                // heroSkeleton; the reorder pass below moves it to slot i.
                GameObject newHero = AddNewHeroSkeleton(i);
                ReGameController.Instance.CreateSmoke(this.transform, newHero.transform.position);
            }
        }

        //调整顺序
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            for (int j = 0; j < heroSkeleton.Count; j++)
            {
                // Moves a skeleton to slot i when its data is formation[i] but it sits elsewhere.
                // For example, a list of [B,A] with formation [A,B] becomes [A,B] when i is 0.
                if (heroSkeleton[j].GetComponent<Hero>().heroData == RePlayer.Instance.PlayerData.formation[i] && i != j)
                {
                    SkeletonAnimation tempHeroSkeleton=heroSkeleton[j];
                    heroSkeleton.Remove(heroSkeleton[j]);
                    heroSkeleton.Insert(i, tempHeroSkeleton);
                }
            }
        }
    }

    /// <summary>
    /// Moves a downed hero behind the last living hero that stands after it, then refreshes the row
    /// and marks the hero list grid dirty. If heroData is not found, oldHeroID stays 0.
    /// </summary>
    public void MemberDown(HeroData heroData)
    {
        int oldHeroID = 0;
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            if (RePlayer.Instance.PlayerData.formation[i] == heroData)
            {
                oldHeroID = i;
                break;
            }
        }
        int newHeroID = oldHeroID;
        // Searches from the back for the last hero after the downed one with hp above 0. With
        // formation [A,B,C,D] and A down, if D is alive it moves to index 3, giving [B,C,D,A]. If
        // only C is alive it moves to index 2, giving [B,C,A,D].
        for (int i = RePlayer.Instance.PlayerData.formation.Count-1; i > oldHeroID; i--)
        {
            if(RePlayer.Instance.PlayerData.formation[i].hp > 0)
            {
                newHeroID = i;
                break;
            }
        }
        // When no living hero stands behind it, the two IDs are equal and nothing is reordered or
        // refreshed.
        if (oldHeroID != newHeroID)
        {
            // Remove then Insert at newHeroID. After removal the list is one shorter, so inserting
            // at the old index of the last living hero lands directly after that hero.
            RePlayer.Instance.PlayerData.formation.Remove(heroData);
            RePlayer.Instance.PlayerData.formation.Insert(newHeroID, heroData);
            RefreshArmy();
            HeroList.Instance.gridDirty = true;
        }
    }

    void Update ()
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            // Dead heroes keep their state, and heroes running to a new position are left alone
            // until changePosRun clears.
            if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead && !heroSkeleton[i].GetComponent<Hero>().changePosRun)
            {
                heroSkeleton[i].GetComponent<Hero>().heroState = armyState;
            }
        }

        //玩家队伍停留检测
        if (RePlayer.Instance.PlayerData.formation.Count == 0 && !RePlayer.Instance.speShowPanel.activeInHierarchy && ReGameController.Instance.sureMenu.GetComponent<UISprite>().alpha == 0)
        {
            FightController.Instance.ShowAreaFailUI(LTLocalization.GetText("糟糕，你的队伍在探索中全军覆没！"));
            playerArmyStopTime = 0f;
        }
        else if (ReGameController.Instance.worldData.playerPointID == 0 && armyState == ArmyNormalState.walk&&FightController.Instance.fightState == FightState.notFighting&& LocalEventController.Instance.nowEventObject == null)
        {
            playerArmyStopTime += Time.deltaTime;
        }
        else
        {
            playerArmyStopTime = 0;
        }

        // After more than 5 idle seconds the Glow child of the go button is turned on once and its
        // alpha tween restarted. Once the timer drops back, the glow is hidden again.
        if (playerArmyStopTime > 5)
        {
            // Checking activeInHierarchy first keeps the tween from being restarted on every frame
            // while the glow is already showing.
            if (!AreaGameController.Instance.goButton.transform.Find("Glow").gameObject.activeInHierarchy)
            {
                AreaGameController.Instance.goButton.transform.Find("Glow").gameObject.SetActive(true);
                AreaGameController.Instance.goButton.transform.Find("Glow").GetComponent<TweenAlpha>().ResetToBeginning();
                AreaGameController.Instance.goButton.transform.Find("Glow").GetComponent<TweenAlpha>().PlayForward();
            }
        }
        else if (AreaGameController.Instance.goButton.transform.Find("Glow").gameObject.activeInHierarchy)
        {
            AreaGameController.Instance.goButton.transform.Find("Glow").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With notranslation false, talkText is treated as a localization key and passed through
    /// LTLocalization.GetText first.
    /// </summary>
    public void PlayerTalk(SkeletonAnimation skeleton,string talkText,bool notranslation)
    {
        skeleton.GetComponent<Hero>().HeroTalk(notranslation ? talkText : LTLocalization.GetText(talkText));
    }

    public void PlayerTalk(SkeletonAnimation skeleton, string talkText, bool notranslation,float lastTime)
    {
        skeleton.GetComponent<Hero>().HeroTalk(notranslation ? talkText : LTLocalization.GetText(talkText), lastTime);
    }

    public void PlayerTalk(int heroID,string talkText, bool notranslation)
    {
        PlayerTalk(heroSkeleton[heroID], talkText, notranslation);
    }

    /// <summary>
    /// Speech defaults to a lastTime of 5 when no duration is given.
    /// </summary>
    public void PlayerTalk(string talkText, bool notranslation)
    {
        PlayerTalk(talkText, notranslation,5);
    }

    /// <summary>
    /// Picks a hero to speak and passes the line on. In CheckVersion, or with no heroes, nothing is
    /// said.
    /// </summary>
    public void PlayerTalk(string talkText, bool notranslation, float lastTime)
    {
        if(ReGameDataController.Instance.Version == Version.CheckVersion || heroSkeleton.Count == 0)
        {
            return;
        }

        int id = 0;
        List<int> emptyFightList = new List<int>();
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            // A hero counts as free when it has no talk UI yet or its talk sprite is fully
            // transparent.
            if (heroSkeleton[i].GetComponent<Hero>().heroTalkUI == null || heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<UISprite>().alpha == 0)
            {
                if (LocalEventController.Instance.nowEventObject != null)
                {
                    // While a local event object is active, heroes at index 1 and 2 are never
                    // chosen, neither here nor in the fallback below.
                    if (i != 1 && i != 2)
                    {
                        emptyFightList.Add(i);
                    }
                }
                else
                {
                    emptyFightList.Add(i);
                }
            }
        }
        if (emptyFightList.Count > 0)
        {
            // A free hero is picked uniformly at random. For example, with free indices {0,3},
            // each has a one in two chance.
            id = emptyFightList[Random.Range(0, emptyFightList.Count)];
        }
        else
        {
            // When no hero is free, the allowed hero with the largest lastActiveTime above 0 is
            // chosen. If none exceeds 0, id stays at 0.
            float nowLeastTime = 0f;
            for (int i = 0; i < heroSkeleton.Count; i++)
            {
                if (LocalEventController.Instance.nowEventObject == null || (i != 1 && i != 2))
                {
                    if (heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime > nowLeastTime)
                    {
                        nowLeastTime = heroSkeleton[i].GetComponent<Hero>().heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime;
                        id = i;
                    }
                }
            }
        }

        PlayerTalk(heroSkeleton[id], talkText,notranslation,lastTime);
    }

    public void PlayerTalk(string talkText)
    {
        PlayerTalk(talkText, false);
    }

    public void PlayerTalk(string talkText, int minHeroNum)
    {
        if(heroSkeleton.Count >= minHeroNum)
        {
            PlayerTalk(talkText, false);
        }
    }

    /// <summary>
    /// Handles one trigger collider met by the army, dispatching on its tag. Most branches disable
    /// the collider or deactivate its object so the same trigger fires once.
    /// </summary>
    public void MeetEvent(Collider other)
    {
        // Here && binds tighter than ||, so each tag is paired with its own slot. Near is compared
        // with backGroundNow[0], Middle with [1] and Far with [2]. Only a background piece other
        // than the current one in its layer requests the next background.
        if ((other.tag == "BackGroundNear" && other.gameObject != AreaGameController.Instance.backGroundNow[0]) ||
            (other.tag == "BackGroundMiddle" && other.gameObject != AreaGameController.Instance.backGroundNow[1]) ||
            other.tag == "BackGroundFar" && other.gameObject != AreaGameController.Instance.backGroundNow[2])
        {
            if (other.enabled)
            {
                if (!AreaGameController.Instance.worldIsEnding)
                {
                    // The collider is disabled before SendMessage so the same piece cannot request
                    // another background. While worldIsEnding is set, no new piece is requested
                    // and the collider stays enabled.
                    other.enabled = false;
                    AreaGameController.Instance.SendMessage("CreateNextBackground", other.tag);
                }
            }
        }
        else if (other.tag == "EventPoint" || other.tag == "NpcArmy")
        {
            // Event points and NPC armies are ignored while another event runs or a fight is on.
            // Their collider stays enabled in that case, so they can still be met again.
            if (LocalEventController.Instance.nowEventObject == null && FightController.Instance.fightState == FightState.notFighting)
            {
                if (other.GetComponent<Door>() == null)
                {
                    other.enabled = false;
                    if (other.tag == "EventPoint")
                    {
                        LocalEventController.Instance.EventStart(other.gameObject);
                    }
                    else
                    {
                        // For NpcArmy the trigger is a child, so the event is started with its
                        // parent object.
                        LocalEventController.Instance.EventStart(other.transform.parent.gameObject);
                    }                    
                }
                else
                {
                    other.enabled = false;
                    if (!other.GetComponent<Door>().unlocked)
                    {
                        LocalEventController.Instance.EventStart(other.gameObject);
                        // Random.Range with int bounds excludes the upper bound, so one of
                        // DoorLocked0, DoorLocked1 or DoorLocked2 is played at the army's
                        // position.
                        AudioSource.PlayClipAtPoint(Resources.Load("Sound/Door/DoorLocked" + Random.Range(0, 3).ToString()) as AudioClip, transform.position);
                    }
                    else
                    {
                        // An unlocked door is marked opened and handed to ManageRoomDoorTrap; no
                        // event is started for it. The icon tween plays only if the door has an
                        // event icon.
                        other.GetComponent<Door>().opened = true;
                        LocalEventController.Instance.ManageRoomDoorTrap(other.gameObject);
                        if(other.GetComponent<EventPointData>().eventIcon != null)
                        {
                            other.GetComponent<EventPointData>().eventIcon.GetComponent<UIPlayTween>().Play(true);
                        }
                    }
                }
            }
        }
        else if (other.tag == "PlayerTalk")
        {
            PlayerTalk(other.GetComponent<PlayerTalk>().playerTalkText);
            other.gameObject.SetActive(false);
        }
        else if (other.tag == "LeaveIndoor")
        {
            RoomController.Instance.finishSearchRoom = true;
            LocalEventController.Instance.LeaveIndoorScene();
            other.GetComponent<Collider>().enabled = false;
        }
        else if (other.tag == "PlotTrigger")
        {
            int MeetCallPlotID = other.GetComponent<PlotTriggerCollider>().MeetCallPlotID;
            // A plot runs only if its ID is not yet in plotHappened and the game is not in
            // CheckVersion. The trigger is deactivated either way, so a skipped plot is not
            // retried from this collider.
            if (!ReGameController.Instance.worldData.plotHappened.Contains(MeetCallPlotID)&&ReGameDataController.Instance.Version!=Version.CheckVersion)
            {
                PlotController.Instance.PlotHappen(MeetCallPlotID);
            }
            other.gameObject.SetActive(false);
        }
        else if (other.tag == "AirBombStarter")
        {
            // Only copies the starter's quickBomb flag into the air bomb controller and disables
            // the collider.
            AirBombController.Instance.quickBomb = other.GetComponent<AirBombStarter>().quickBomb;
            other.GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Linear search by HeroData reference; returns null when no skeleton holds that data.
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
    /// Plays a tactic. It plays the sound and effect, slows the world, and shows the icon and name
    /// animation. Then it picks targets and, if there are any, uses up one charge and schedules one
    /// bullet per target. The animation and slowdown happen even when no target is found, and in
    /// that case leftTime is not reduced.
    /// </summary>
    public void UseTactic(TacticData tacticData)
    {
        // An empty or null speSoundName falls back to Sound/BigSkill1. Priority 0 is the highest
        // AudioSource priority in Unity, so the tactic sound is the last to be culled.
        if (tacticData.speSoundName != string.Empty && tacticData.speSoundName != null)
        {
            AudioSource tacticSound = NGUITools.PlaySound(Resources.Load("Sound/" + tacticData.speSoundName)as AudioClip);
            if (tacticSound != null) tacticSound.priority = 0;
        }
        else
        {
            AudioSource tacticSound = NGUITools.PlaySound(Resources.Load("Sound/BigSkill1") as AudioClip);
            if (tacticSound != null) tacticSound.priority = 0;
        }
        if (tacticData.speSpeName != string.Empty&& tacticData.speSpeName != null)
        {
            // The effect is parented beside the current near background, then moved to the world
            // origin.
            GameObject tacticObj= NGUITools.AddChild(AreaGameController.Instance.backGroundNow[0].transform.parent.gameObject, Resources.Load("SpePrefab/Tactic/" + tacticData.speSpeName) as GameObject);
            tacticObj.transform.position = Vector3.zero;
        }

        FightController.Instance.heroUseSkillTime = 1.75f;//战术动画的世界减速时长
        // A timeScale of 0 is left alone, so a paused game stays paused. Otherwise the world runs
        // at 1% speed during the 1.75 s tactic window.
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0.01f;
        }
        RePrefabController.Instance.UseSkillPanel.SetActive(true);//战术动画层开启
        //战术动画
        Transform useSkillAnim = FightController.Instance.fightUI.transform.Find("TacticAnim");
        useSkillAnim.Find("Icon").gameObject.SetActive(true);
        useSkillAnim.Find("Icon").GetComponent<UISprite>().spriteName = tacticData.name;
        useSkillAnim.Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
        useSkillAnim.Find("Icon").GetComponent<TweenScale>().PlayForward();
        useSkillAnim.Find("Icon").GetComponent<TweenAlpha>().ResetToBeginning();
        useSkillAnim.Find("Icon").GetComponent<TweenAlpha>().PlayForward();
        useSkillAnim.Find("Name").gameObject.SetActive(true);
        useSkillAnim.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(tacticData.name);
        useSkillAnim.Find("Name").GetComponent<TweenPosition>().ResetToBeginning();
        useSkillAnim.Find("Name").GetComponent<TweenPosition>().PlayForward();
        useSkillAnim.Find("Name").GetComponent<TweenAlpha>().ResetToBeginning();
        useSkillAnim.Find("Name").GetComponent<TweenAlpha>().PlayForward();

        List<Hero> targetList = GetTacticTarget(tacticData);//获取技能目标
        if (targetList.Count > 0)
        {
            tacticData.leftTime--;//战术技能使用次数减少
            for (int i = 0; i < targetList.Count; i++)
            {
                // Aims at the target's hip, raised by up to 0.08 at random unless the skill asks
                // for no random target position.
                Vector3 endPos = targetList[i].GetComponent<HeroFightController>().HipPos.transform.position + (tacticData.tacticSkill.noRandomTargetPos? Vector3.zero : new Vector3(0, Random.Range(0f, 0.08f), 0));
                List<int> targetIDList = new List<int>();
                // Each bullet gets its own one-element ID list, so every target is hit by a
                // separate bullet.
                targetIDList.Add(HeroFightController.GetTargetID(targetList[i]));
                StartCoroutine(CreateTacticBullet(targetList[i].heroData.isNPC, targetIDList, endPos, tacticData));
            }
        }
    }

    /// <summary>
    /// Spawns one tactic bullet after 1.75 real seconds, matching heroUseSkillTime. The wait must
    /// be realtime: at a timeScale of 0.01, a scaled 1.75 s wait would last 175 real seconds.
    /// </summary>
    private IEnumerator CreateTacticBullet(bool targetNpc,List<int> targetIDList, Vector3 targetPos, TacticData tacticData)
    {
        yield return new WaitForSecondsRealtime(1.75f);

        //创建子弹
        GameObject newBullet = NGUITools.AddChild(FightController.Instance.EnemyArmy.transform.parent.gameObject, RePrefabController.Instance.bulletPrefab);
        newBullet.transform.position = RePrefabController.Instance.GetBulletStartPos(tacticData.tacticSkill.bulletStartPos, false, targetPos);
        // Forces local depth to -2.51 after placing the bullet in world space, keeping its x and
        // y.
        newBullet.transform.localPosition = new Vector3(newBullet.transform.localPosition.x, newBullet.transform.localPosition.y, -2.51f);

        // No hero fired this bullet; sourceTactic carries the tactic data instead.
        newBullet.GetComponent<BulletController>().source = null;
        newBullet.GetComponent<BulletController>().sourceTactic = tacticData;
        newBullet.GetComponent<BulletController>().targetIDList = targetIDList;
        newBullet.GetComponent<BulletController>().targetNpc = targetNpc;

        Vector3 starPos = newBullet.transform.position;
        starPos = new Vector3(starPos.x, starPos.y, 0);

        Vector3 endPos = targetPos;
        // Flattens the target onto z 0 and adds another jitter of up to ±0.01 in x and y, unless
        // noRandomTargetPos is set. Together with the jitter in UseTactic, a vertical offset can
        // reach 0.09.
        endPos = new Vector3(endPos.x, endPos.y, 0) + (tacticData.tacticSkill.noRandomTargetPos ? Vector3.zero : new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), 0));

        newBullet.GetComponent<BulletMoveController>().targetPos = endPos;
        newBullet.GetComponent<BulletController>().noRandomTargetSpePos = tacticData.tacticSkill.noRandomTargetPos;
        newBullet.GetComponent<BulletMoveController>().bulletMoveType = tacticData.tacticSkill.bulletMoveType;
        newBullet.GetComponent<BulletMoveController>().bulletRotateType = tacticData.tacticSkill.bulletRotateType;
        newBullet.GetComponent<BulletController>().bulletObjName = tacticData.tacticSkill.bulletName;
        newBullet.GetComponent<BulletController>().targetSpeName = tacticData.tacticSkill.targetSpe;
        
        // Scales the bullet by a random factor between 0.9 and 1.1 on each of x and y,
        // independently, with z kept at 1.
        newBullet.transform.localScale = new Vector3(Random.Range(0.9f,1.1f), Random.Range(0.9f, 1.1f), 1f);
    }

    /// <summary>
    /// Chooses tactic targets by searching skillTargetType for keywords. "敌方" uses the enemy army
    /// and "我方" this army; checked in that order, so a type containing both goes to the enemy.
    /// Within a side, "全体", "单体" and "生命" with "最高" or "最低" are tested in that order, and the first
    /// match wins. Dead heroes are always skipped. A type matching no keyword returns an empty
    /// list, so UseTactic spends no charge.
    /// </summary>
    public List<Hero> GetTacticTarget(TacticData tacticData)
    {
        List<Hero> targetList = new List<Hero>();
        List<SkeletonAnimation> fightArmy = FightController.Instance.EnemyArmy.heroSkeleton;

        if (tacticData.tacticSkill.skillTargetType.Contains("敌方"))
        {
            // "全体" takes every living enemy.
            if (tacticData.tacticSkill.skillTargetType.Contains("全体"))
            {
                for (int i = 0; i < fightArmy.Count; i++)
                {
                    if (fightArmy[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        targetList.Add(fightArmy[i].GetComponent<Hero>());
                    }
                    }
            }
            else if (tacticData.tacticSkill.skillTargetType.Contains("单体"))
            {
                for (int i = 0; i < fightArmy.Count; i++)
                {
                    if (fightArmy[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        targetList.Add(fightArmy[i].GetComponent<Hero>());
                    }
                }
                if (targetList.Count > 0)
                {
                    Hero targetHero = targetList[Random.Range(0, targetList.Count)];
                    targetList.Clear();
                    targetList.Add(targetHero);
                }
            }
            else if (tacticData.tacticSkill.skillTargetType.Contains("生命"))
            {
                // On the enemy side every tie is kept. For example, living enemies with hp 30, 50
                // and 50 under "最高" give both 50s, and each gets its own bullet.
                if (tacticData.tacticSkill.skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < fightArmy.Count; i++)
                    {
                        if (fightArmy[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (targetList.Count == 0)
                            {
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                            else if (fightArmy[i].GetComponent<Hero>().heroData.hp > targetList[0].heroData.hp)
                            {
                                targetList.Clear();
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                            else if (fightArmy[i].GetComponent<Hero>().heroData.hp == targetList[0].heroData.hp)
                            {
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
                else if (tacticData.tacticSkill.skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < fightArmy.Count; i++)
                    {
                        if (fightArmy[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (targetList.Count == 0)
                            {
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                            else if (fightArmy[i].GetComponent<Hero>().heroData.hp < targetList[0].heroData.hp)
                            {
                                targetList.Clear();
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                            else if (fightArmy[i].GetComponent<Hero>().heroData.hp == targetList[0].heroData.hp)
                            {
                                targetList.Add(fightArmy[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
            }
        }
        else if (tacticData.tacticSkill.skillTargetType.Contains("我方"))
        {
            if (tacticData.tacticSkill.skillTargetType.Contains("全体"))
            {
                for (int i = 0; i < heroSkeleton.Count; i++)
                {
                    if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        targetList.Add(heroSkeleton[i].GetComponent<Hero>());
                    }
                }
            }
            else if (tacticData.tacticSkill.skillTargetType.Contains("单体"))
            {
                for (int i = 0; i < heroSkeleton.Count; i++)
                {
                    if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        targetList.Add(heroSkeleton[i].GetComponent<Hero>());
                    }
                }
                if (targetList.Count > 0)
                {
                    Hero targetHero = targetList[Random.Range(0, targetList.Count)];
                    targetList.Clear();
                    targetList.Add(targetHero);
                }
            }
            else if (tacticData.tacticSkill.skillTargetType.Contains("生命"))
            {
                if (tacticData.tacticSkill.skillTargetType.Contains("最高"))
                {
                    // On the own side ties are kept as indices, and only one of them is returned
                    // at random. For example, hp 50, 50 and 20 under "最高" gives either of the
                    // first two heroes, never both.
                    List<int> tempHeroID = new List<int>();
                    for (int i = 0; i < heroSkeleton.Count; i++)
                    {
                        if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (tempHeroID.Count == 0)
                            {
                                tempHeroID.Add(i);
                            }
                            else if (heroSkeleton[i].GetComponent<Hero>().heroData.hp > heroSkeleton[tempHeroID[0]].GetComponent<Hero>().heroData.hp)
                            {
                                tempHeroID.Clear();
                                tempHeroID.Add(i);
                            }
                            else if (heroSkeleton[i].GetComponent<Hero>().heroData.hp == heroSkeleton[tempHeroID[0]].GetComponent<Hero>().heroData.hp)
                            {
                                tempHeroID.Add(i);
                            }
                        }
                    }
                    if (tempHeroID.Count > 0)
                    {
                        targetList.Add(heroSkeleton[tempHeroID[Random.Range(0, tempHeroID.Count)]].GetComponent<Hero>());
                    }
                }
                else if (tacticData.tacticSkill.skillTargetType.Contains("最低"))
                {
                    List<int> tempHeroID = new List<int>();
                    for (int i = 0; i < heroSkeleton.Count; i++)
                    {
                        if (heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (tempHeroID.Count == 0)
                            {
                                tempHeroID.Add(i);
                            }
                            else if (heroSkeleton[i].GetComponent<Hero>().heroData.hp < heroSkeleton[tempHeroID[0]].GetComponent<Hero>().heroData.hp)
                            {
                                tempHeroID.Clear();
                                tempHeroID.Add(i);
                            }
                            else if (heroSkeleton[i].GetComponent<Hero>().heroData.hp == heroSkeleton[tempHeroID[0]].GetComponent<Hero>().heroData.hp)
                            {
                                tempHeroID.Add(i);
                            }
                        }
                    }
                    if (tempHeroID.Count > 0)
                    {
                        targetList.Add(heroSkeleton[tempHeroID[Random.Range(0, tempHeroID.Count)]].GetComponent<Hero>());
                    }
                }
            }
        }

        return targetList;
    }

    /// <summary>
    /// Calls ChangeMoraleAbsolutely with num on every formation hero and shows a signed morale
    /// label over its head: yellow for a gain, red for a loss. A num of 0 does nothing. This
    /// expects heroSkeleton[i] to be the hero of formation[i].
    /// </summary>
    public void ChangeFormationMorAbsolutely(float num)
    {
        if (num != 0)
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
            {
                RePlayer.Instance.PlayerData.formation[i].ChangeMoraleAbsolutely(num);
                // The sign is added only for positive values, because a negative num already
                // prints its own minus sign. For example, -3 shows as "-3" and 3 as "+3".
                heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(LTLocalization.GetText("士气") + (num > 0 ? "+" : string.Empty) + num.ToString(),26, num > 0 ? Color.yellow : Color.red);
            }
        }
    }

    public void ChangeFormationMor(float num)
    {
        ChangeFormationMor(num, false);
    }

    /// <summary>
    /// Same as ChangeFormationMorAbsolutely but goes through ChangeMorale. With showSpe true, a
    /// rise or fall effect is also spawned at each hero's hip.
    /// </summary>
    public void ChangeFormationMor(float num,bool showSpe)
    {
        if (num != 0)
        {
            for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
            {
                RePlayer.Instance.PlayerData.formation[i].ChangeMorale(num);
                heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(LTLocalization.GetText("士气") + (num > 0 ? "+" : string.Empty) + num.ToString(), 26, num > 0 ? Color.yellow : Color.red);
                if (showSpe)
                {
                    LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].GetComponent<HeroFightController>().HipPos.transform.position, heroSkeleton[i].GetComponent<HeroFightController>().HipPos, num > 0 ? "士气提升" : "士气降低");
                }
            }
        }
    }

    /// <summary>
    /// Deals num damage to every hero in the row, whether in the formation or not, with no source,
    /// false for the flag, and the hero's own transform as the last argument.
    /// </summary>
    public void FormationTakeDamage(float num)
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            heroSkeleton[i].GetComponent<Hero>().TakeDamage(num, null, false, PlayerArmy.Instance.heroSkeleton[i].transform);
        }
    }

    /// <summary>
    /// Damages the whole row and shows an explosion at each hero. A stunTime of 0 makes each hero
    /// lean instead of receiving the stun buff.
    /// </summary>
    public void FormationTakeExplodeDamage(float num,float stunTime)
    {
        FormationTakeDamage(num);
        // The buff is built once and then passed to each hero's AddBuff in the loop.
        HeroBuffData heroBuff = new HeroBuffData();
        heroBuff.stun = true;
        heroBuff.time = stunTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position);
            if (stunTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(heroBuff);
            }
        }
    }

    /// <summary>
    /// Explosion with no stun, so every hero only leans.
    /// </summary>
    public void FormationTakeExplodeDamage(float num)
    {
        FormationTakeExplodeDamage(num, 0);
    }

    /// <summary>
    /// Damages the whole row and applies a speedAdd penalty of -2.5 minus 0.5 per danger level of
    /// the current point. For example, dangerLv 2 gives -3.5. A buffTime of 0 makes heroes lean
    /// instead of receiving the buff.
    /// </summary>
    public void FormationTakeAcidDamage(float num,float buffTime)
    {
        FormationTakeDamage(num);
        HeroBuffData heroBuff = new HeroBuffData();
        heroBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.speedAdd] = -2.5f- 0.5f * ReGameController.Instance.worldData.playerPoint.dangerLv;
        heroBuff.time = buffTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position, "猛毒");
            if (buffTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(heroBuff);
            }
        }
    }

    /// <summary>
    /// Damages the whole row, then, for buffTime seconds, applies changeHp -2 and -0.25 on both
    /// moraleRecoverMulti and medMulti. As with the other effects, a buffTime of 0 makes heroes
    /// lean instead of receiving the buff.
    /// </summary>
    public void FormationTakePoisonDamage(float num, float buffTime)
    {
        FormationTakeDamage(num);
        HeroBuffData heroBuff = new HeroBuffData();
        heroBuff.changeHp = -2;
        heroBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = -0.25f;
        heroBuff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.medMulti] = -0.25f;
        heroBuff.time = buffTime;
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            LocalEventController.Instance.CreateExplodeAtPos(heroSkeleton[i].transform.position, "猛毒");
            if (buffTime == 0)
            {
                heroSkeleton[i].GetComponent<Hero>().StartLean();
            }
            else
            {
                heroSkeleton[i].GetComponent<Hero>().heroData.AddBuff(heroBuff);
            }
        }
    }

    /// <summary>
    /// Applies RandomChangeWound with num to every hero and shows a signed wound label. Red marks
    /// an increase, green a decrease.
    /// </summary>
    public void FormationChangeWound(float num)
    {
        for (int i = 0; i < heroSkeleton.Count; i++)
        {
            PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData.RandomChangeWound(num);
            PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(LTLocalization.GetText("伤势") + (num > 0 ? "+" : string.Empty) + num.ToString(),num > 0 ? Color.red: Color.green);
            // A hurt sound plays only for a wound increase, and only if that hero's hurt source is
            // idle, so overlapping hits do not restart it. Random.Range(1, 8) picks one of
            // PlayerHurt1 to PlayerHurt7.
            if (num > 0 && !PlayerArmy.Instance.heroSkeleton[i].transform.Find("AUDIO Hurt").GetComponent<AudioSource>().isPlaying)
            {
                PlayerArmy.Instance.heroSkeleton[i].transform.Find("AUDIO Hurt").GetComponent<AudioSource>().clip = Resources.Load("Sound/Player/PlayerHurt" + Random.Range(1, 8).ToString()) as AudioClip;
                PlayerArmy.Instance.heroSkeleton[i].transform.Find("AUDIO Hurt").GetComponent<AudioSource>().Play();
            }
        }
    }
}
