/*
 * Redraws one mission entry every frame from missionData. That covers the title, header sprite,
 * localized description with status notes, and whether the show-target button is visible and
 * clickable. Clicking that button switches from the camp to the map if needed. It then tells
 * MapController which point to focus on and in which colour.
 */
using UnityEngine;

public class MissionIcon : MonoBehaviour
{
    public ReMissionData missionData;

    public UILabel title;
    public UISprite titleBack;
    public UILabel describe;
    public GameObject showTargetButton;

    public string[] missionSpriteName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (missionData != null && missionData.name != string.Empty)
        {
            title.text = missionData.GetTitle();
            // Both the header sprite here and the focus colour in ShowTargetButtonClicked are
            // indexed by mission source type, so those arrays need an entry for every type used.
            titleBack.spriteName = missionSpriteName[(int)missionData.missionSourceType];
            // Non-diplomacy texts are localized, and their literal \n sequences are turned into
            // line breaks. Diplomacy texts are shown raw, after the localized force name in
            // parentheses.
            describe.text = missionData.missionSourceType != MissionSourceType.diplomacy ? LTLocalization.GetText(missionData.describe).Replace("\\n", "\n") :
"(" + LTLocalization.GetText(ReGameController.Instance.diplomacyForceDataBase[missionData.sourceForcceID].name) + ")" + missionData.describe;

            if (missionData.needUnlockAllBuilding)
            {
                bool unlocked = true;
                for (int i = 0; i < ReGameController.Instance.worldData.campBuildingLv.Count; i++)
                {
                    // Any camp building with a level below 0 counts as locked and adds the
                    // warning.
                    if (ReGameController.Instance.worldData.campBuildingLv[i] < 0)
                    {
                        unlocked = false;
                        break;
                    }
                }

                if (!unlocked)
                {
                    describe.text += GlobalData.LabelNegativeColor + LTLocalization.GetText("(你必须解锁所有的营地建筑，才能探索目标地点！)");
                }
            }
            if (missionData.importantBranchMission)
            {
                describe.text += GlobalData.LabelPositiveColor + " (" + LTLocalization.GetText("关键任务") + ")";
            }

        }

        // The button is hidden when there is no target or the map button is invisible. On the
        // local map it appears, unclickable, only when the target is the player's current point.
        // Otherwise it is shown and clickable.
        if (missionData.targetPoint == null || ReGameController.Instance.mapButton.GetComponent<UISprite>().alpha == 0)
        {
            showTargetButton.SetActive(false);
        }
        else if (ReGameController.Instance.localMap.activeInHierarchy)
        {
            if (missionData.targetPoint == ReGameController.Instance.worldData.playerPoint)
            {
                showTargetButton.SetActive(true);
                showTargetButton.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                showTargetButton.SetActive(false);
            }
        }
        else
        {
            showTargetButton.SetActive(true);
            showTargetButton.GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void ShowTargetButtonClicked(GameObject missionClicked)
    {
        if (ReGameController.Instance.campObj.activeInHierarchy)
        {
            MapButtonFuc.Instance.MapButtonClicked();
        }
        // Reads the data of the icon passed in, which need not be this one.
        MapController.Instance.tweenFocusTarget = missionClicked.GetComponent<MissionIcon>().missionData.targetPoint;
        MapController.Instance.tweenFocusColor = RePrefabController.Instance.MissionColor[(int)missionClicked.GetComponent<MissionIcon>().missionData.missionSourceType];
    }
}
