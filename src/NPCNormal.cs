/*
 * Drives a wandering NPC animated with Spine. Start randomises its skin, face, size and facing.
 * Update fades it during fights, rerolls its state on a timer, steers its facing and moves it.
 * Facing sets direction: identity rotation walks it toward +x and the 180-degree Y rotation toward
 * -x. HeroTalk creates a speech bubble on first use and reuses it afterwards, and footstep events
 * from Spine are forwarded with SendMessage.
 */
using System;
using UnityEngine;
using Spine.Unity;
using Random = UnityEngine.Random;

public class NPCNormal : MonoBehaviour
{
    public ArmyNormalState npcState = ArmyNormalState.idle;
    public float lastChangeState;
    public float NPCSpeed;

    public SkeletonAnimation heroSkeleton;
    public string skinName;
    public int randomSkinID;
    public bool randomSex;
    public int sex;
    public HeroFaceData heroFaceData;

    public GameObject heroTalkUI;

    public bool keepAnimState;

    public bool startLeft;
    public float startXPos;
    public float heroMoveRange;

    private Quaternion leftRotation = Quaternion.Euler(0, 180, 0);


    // Use this for initialization
    void Start()
    {
        // Anchor for the wander range; Update turns the NPC back once its local x leaves startXPos
        // ± heroMoveRange.
        startXPos = transform.localPosition.x;

        if(randomSex)
        {
            // Integer Random.Range excludes its upper bound, so sex is 0 or 1.
            sex = Random.Range(0, 2);
        }

        if(skinName != string.Empty)
        {
            // The skin name is skinName, plus a sex suffix when randomSex is set, plus a random
            // index below randomSkinID when that is non-zero; for example, randomSkinID 3 appends
            // 0, 1 or 2.
            heroSkeleton.skeleton.SetSkin
                (skinName +
                (randomSex ? (sex == 0 ? "男" : "女") : string.Empty) +
                 (randomSkinID == 0 ? string.Empty : Random.Range(0, randomSkinID).ToString()));
            // Resets to the setup pose after the skin change so the new skin's attachments are
            // applied.
            heroSkeleton.skeleton.SetToSetupPose();
            // Face data for the chosen sex must exist before RefreshHeroFace reads it.
            ReGameController.Instance.GenerateHeroFaceData(heroFaceData, sex);
            RefreshHeroFace();
        }

        if (heroSkeleton != null)
        {
            // The base scale of 0.88 is jittered by ±5%, giving a value between 0.836 and 0.924.
            heroSkeleton.transform.localScale = Vector3.one * 0.88f * Random.Range(0.95f, 1.05f);
            // A tiny random depth offset, so overlapping NPCs do not share exactly the same z.
            float localZ = Random.Range(-0.005f, 0.005f);
            heroSkeleton.transform.localPosition += new Vector3(0, 0, localZ);
        }

        if(startLeft)
        {
            transform.localRotation = leftRotation;
        }

        heroSkeleton.state.Event += HandleEvent;

        // Clears the gun slot, so this NPC shows no weapon.
        heroSkeleton.skeleton.SetAttachment("gun", null);
    }

    private string leftFootstepEventName = "leftfootstep";
    private string rightFootstepEventName = "rightfootstep";

    void HandleEvent(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        // A left footstep sends false and a right footstep sends true; other event names are
        // ignored.
        if (e.Data.Name == leftFootstepEventName)
        {
            SendMessage("PrintFootstep", false);
        }
        else if (e.Data.Name == rightFootstepEventName)
        {
            SendMessage("PrintFootstep", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This removal runs before any other check, so even dead or talking NPCs are destroyed
        // once world x reaches -3.
        if (transform.position.x <= -3)
        {
            Destroy(gameObject);
            return;
        }

        if (npcState == ArmyNormalState.dead)
        {
            return;
        }

        // Talking lasts one frame here: the NPC drops back to idle and faces toward -x.
        if(npcState == ArmyNormalState.talking )
        {
            npcState = ArmyNormalState.idle;
            transform.localRotation = leftRotation;
            return;
        }

        if (FightController.Instance.fightState != FightState.notFighting)
        {
            // During a fight, alpha falls by 0.2 per second and is clamped at hideNPCAlpha; for
            // example, a drop of 0.6 from full opacity takes 3 seconds.
            if (heroSkeleton.skeleton.a > GlobalData.hideNPCAlpha)
            {
                heroSkeleton.skeleton.a = Mathf.Max(GlobalData.hideNPCAlpha, heroSkeleton.skeleton.a - 0.2f * Time.deltaTime);
            }
            else
            {
                heroSkeleton.skeleton.a = GlobalData.hideNPCAlpha;
            }
        }
        else
        {
            // Outside fights, alpha rises at the same rate back to 1.
            if (heroSkeleton.skeleton.a < 1)
            {
                heroSkeleton.skeleton.a = Mathf.Min(1.0f, heroSkeleton.skeleton.a + 0.2f*Time.deltaTime);
            }
            else
            {
                heroSkeleton.skeleton.a = 1.0f;
            }
        }


        // With keepAnimState set, state and facing keep whatever values were assigned elsewhere,
        // and only the movement and animation code below runs.
        if (!keepAnimState)
        {

            lastChangeState -= Time.deltaTime;
            if (lastChangeState <= 0)
            {
                // Picks enum value 0 or 1, then draws the next timer between that state's two
                // StateTimeLimit bounds; facing is rerolled with a 50/50 chance.
                npcState = (ArmyNormalState)Random.Range(0, 2);
                lastChangeState = Random.Range(ArmyStateData.StateTimeLimit[(int)npcState][0], ArmyStateData.StateTimeLimit[(int)npcState][1]);


                if (Random.Range(0, 2) == 0)
                {
                    transform.localRotation = Quaternion.identity;
                }
                else
                {
                    transform.localRotation = leftRotation;
                }
            }

            float relaMoveChangeRotateDistanceRate = 0.4f;
            bool rotationChanged = false;

            // Only the NPC tied to the current local event recomputes its range from the player's
            // position, with a floor of 1.5; for example, if the player's x equals the transformed
            // x, the range is 0.4/0.186 + 3 ≈ 5.15.
            if (LocalEventController.Instance.nowEventObject == gameObject)
            {
                heroMoveRange = Mathf.Max(1.5f, (PlayerArmy.Instance.transform.position.x - transform.TransformPoint
                    (new Vector3(startXPos - transform.localPosition.x, transform.localPosition.y, transform.localPosition.z)).x + relaMoveChangeRotateDistanceRate) / 0.186f + 3);
            }

            if (LocalEventController.Instance.nowEventObject == gameObject)
            {
                // When this event NPC is at or left of player x + 0.4, an idle NPC faces -x and a
                // moving one faces +x, and the range checks below are skipped.
                if (transform.position.x <= PlayerArmy.Instance.transform.position.x + relaMoveChangeRotateDistanceRate)
                {
                    if (npcState == ArmyNormalState.idle)
                    {
                        transform.localRotation = leftRotation;
                    }
                    else
                    {
                        transform.localRotation = Quaternion.identity;
                    }
                    rotationChanged = true;
                }
            }

            // An NPC with an enabled BoxCollider that is at or left of player x + 0.1 is turned
            // toward +x.
            if (!rotationChanged && GetComponent<BoxCollider>() != null && GetComponent<BoxCollider>().enabled)
            {
                if (transform.position.x <= PlayerArmy.Instance.transform.position.x + 0.1f)
                {
                    transform.localRotation = Quaternion.identity;
                    rotationChanged = true;
                }
            }

            //按起始位置活动
            if (!rotationChanged)
            {
                // Otherwise, the NPC turns back inward once it has drifted past either end of its
                // range.
                if (transform.localPosition.x < startXPos - heroMoveRange)
                {
                    transform.localRotation = Quaternion.identity;
                }
                else if (transform.localPosition.x > startXPos + heroMoveRange)
                {
                    transform.localRotation = leftRotation;
                }
            }
        }

        //移动逻辑
        float moveRotate = 0;

        string animName = string.Empty;

        switch (npcState)
        {
            case ArmyNormalState.idle:
                animName = "idle0";
                break;
            case ArmyNormalState.run:
                animName = "walk0";
                moveRotate = 1;
                break;
            case ArmyNormalState.work:
                animName = "work";
                break;
        }

        // moveRotate is 1 only when running; it is negated for identity facing, so Vector3.left
        // times -1 moves the NPC toward +x.
        if (transform.localRotation == Quaternion.identity)
        {
            moveRotate = -moveRotate;
        }

        if (moveRotate != 0)
        {
            transform.localPosition += Vector3.left * Time.deltaTime * NPCSpeed * moveRotate;
        }


        // The animation changes only when track 0 is already playing a different one; if nothing
        // is playing, no animation is started here.
        if (heroSkeleton.state.GetCurrent(0) != null
            &&
            heroSkeleton.state.GetCurrent(0).animation.name != animName)
        {
            // Starts the looping animation at a random time in its first half, for example between
            // 0 and 0.5 s for a 1 s clip.
            float animTime = Random.Range(0.0f, 0.5f *heroSkeleton.
                skeletonDataAsset.GetSkeletonData(true).FindAnimation(animName).duration);
            heroSkeleton.state.SetAnimation(0, animName, true).TrackTime = animTime;
        }
    }

    /// <summary>
    /// 生成说话UI
    /// </summary>
    public void HeroTalk(string talkText,bool notranslation)
    {
        // An existing bubble is reused: it is reactivated, its idle timer is reset, its text is
        // replaced, and its scale and alpha tweens and its sound are restarted.
        if (heroTalkUI != null)
        {
            heroTalkUI.SetActive(true);
            heroTalkUI.GetComponent<HeroTalkUI>().lastActiveTime = 0;

            // The text is shown as given when notranslation is true, and otherwise looked up
            // through LTLocalization.
            heroTalkUI.transform.Find("TalkText").GetComponent<UILabel>().text = notranslation == true ? talkText : LTLocalization.GetText(talkText);
            heroTalkUI.GetComponent<TweenScale>().ResetToBeginning();
            heroTalkUI.GetComponent<TweenScale>().PlayForward();
            heroTalkUI.GetComponent<TweenAlpha>().ResetToBeginning();
            heroTalkUI.GetComponent<TweenAlpha>().PlayForward();
            heroTalkUI.GetComponent<AudioSource>().Play();
        }
        else
        {
            // On the first call, the bubble is created under the local map UI at zero scale, 25
            // units up, and stored in heroTalkUI for later reuse.
            GameObject heroTalk = NGUITools.AddChild(ReGameController.Instance.localMapUI, RePrefabController.Instance.heroTalkUIPrefab);

            heroTalk.transform.Find("TalkText").GetComponent<UILabel>().text = notranslation == true ? talkText : LTLocalization.GetText(talkText);

            heroTalk.transform.localScale = Vector3.zero;
            heroTalk.transform.localPosition = new Vector3(0, 25, 0);


            heroTalkUI = heroTalk;

            heroTalkUI.GetComponent<HeroTalkUI>().followTarget = gameObject;

            // Each new bubble takes the shared NPCTalkUIDepth for its sprite and that value plus
            // one for its label, then advances it by 2; reaching 0 wraps it to -300, so from -2
            // this bubble gets -2/-1 and the next gets -300/-299.
            heroTalk.GetComponent<UISprite>().depth = AreaGameController.Instance.NPCTalkUIDepth;
            heroTalk.transform.Find("TalkText").GetComponent<UILabel>().depth = AreaGameController.Instance.NPCTalkUIDepth + 1;

            AreaGameController.Instance.NPCTalkUIDepth += 2;

            if (AreaGameController.Instance.NPCTalkUIDepth >= 0)
            {
                AreaGameController.Instance.NPCTalkUIDepth = -300;
            }
        }
    }

    /// <summary>
    /// 生成说话UI
    /// </summary>
    public void HeroTalk(string talkText)
    {
        // This overload always translates the text, and does nothing when the game runs as
        // CheckVersion.
        if (ReGameDataController.Instance.Version == Version.CheckVersion)
        {
            return;
        }

        HeroTalk(talkText, false);
    }

    public void RefreshHeroFace()
    {
        // Slots whose faceID is -1 are left unchanged.
        for (int i = 0; i < heroFaceData.faceID.Count; i++)
        {
            if (heroFaceData.faceID[i] != -1)
            {
                // The attachment name is the folder prefix, a sex tag, the slot's FaceTypeName and
                // the ID; slot 6 uses a different pair of sex tags and adds an extra suffix.
                string refreshAttachMentName = "游戏中头像切图v1/" + (i == 6 ? (sex == 0 ? "nan" : "nv") : (sex == 0 ? "男" : "女")) +
                    GlobalData.FaceTypeName[i] + (i == 6 ? "件" : string.Empty) + heroFaceData.faceID[i].ToString();
                // If the skeleton lacks the built name, the slot is cleared rather than left
                // showing the old attachment.
                if (heroSkeleton.skeleton.GetAttachment(GlobalData.HeroFaceSkeletonName[i], refreshAttachMentName) != null)
                {
                    heroSkeleton.skeleton.SetAttachment(GlobalData.HeroFaceSkeletonName[i], refreshAttachMentName);
                }
                else
                {
                    heroSkeleton.skeleton.SetAttachment(GlobalData.HeroFaceSkeletonName[i], null);
                }

                // Slot 7 also sets the hairback slot to the same name with -1 appended, or clears
                // it if that attachment is absent.
                if (i == 7)
                {
                    if (heroSkeleton.skeleton.GetAttachment("hairback", refreshAttachMentName + "-1") != null)
                    {
                        heroSkeleton.skeleton.SetAttachment("hairback", refreshAttachMentName + "-1");
                    }
                    else
                    {
                        heroSkeleton.skeleton.SetAttachment("hairback", null);
                    }
                }
            }
        }
    }
}
