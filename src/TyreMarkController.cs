/*
 * Runs one clickable tyre-mark sprite. At start it loads the sprite for TyreID from Resources and
 * sizes the BoxCollider to match. Hovering swaps in an outline material. Clicking outside a fight
 * either plays a fixed speech line for the special camp mark, or, when the player is close enough,
 * judges the mark. Mark 0 succeeds and any other mark fails, which changes the first main
 * mission's StartHour and shows a popup. After it is judged, the mark's collider is switched off.
 */
using UnityEngine;

public class TyreMarkController : MonoBehaviour
{
    /// <summary>
    /// When true, a click only plays a fixed speech line and the mark is never judged.
    /// </summary>
    public bool SpeCampTyre = false;
    public bool IsImportantTyre = false;

    public int TyreID;

    /// <summary>
    /// Keeps the renderer's starting material so OnMouseExit can put it back after the hover
    /// outline.
    /// </summary>
    private Material originMaterial;
    private Material outLineMaterial;
    private Material importantMaterial;

    // Use this for initialization
    void Start()
    {
        originMaterial = GetComponent<SpriteRenderer>().material;
        outLineMaterial = (Material)(Resources.Load("PickUpMaterial", typeof(Material)));
        importantMaterial = (Material)(Resources.Load("FurnitureImportant", typeof(Material)));
        // -1 means pick at random. Integer Random.Range excludes its upper bound, so this gives 1
        // to 4 and never the succeeding ID 0.
        if (TyreID == -1)
        {
            TyreID = UnityEngine.Random.Range(1, 5);
        }
        GetComponent<SpriteRenderer>().sprite = (Sprite)(Resources.Load("轮胎印/轮胎" + TyreID, typeof(Sprite)));
        // Matches the collider to the sprite's width and height, with a fixed depth of 10, so
        // mouse events cover the whole visible mark.
        GetComponent<BoxCollider>().size = new Vector3(GetComponent<SpriteRenderer>().sprite.bounds.size.x, GetComponent<SpriteRenderer>().sprite.bounds.size.y, 10f);
        if (IsImportantTyre)
        {
            GetComponent<SpriteRenderer>().material = importantMaterial;
        }
    }

    private void OnMouseOver()
    {
        // UICamera.Raycast returns true when the cursor is over an NGUI widget, so the outline
        // only appears when no UI covers the mark.
        if (!UICamera.Raycast(Input.mousePosition))
        {
            GetComponent<SpriteRenderer>().material = outLineMaterial;
        }
    }

    private void OnMouseExit()
    {
        // An important mark returns to its highlight only while its collider is enabled. Once the
        // mark is judged, it falls back to the original material.
        GetComponent<SpriteRenderer>().material = IsImportantTyre && GetComponent<BoxCollider>().enabled ? importantMaterial : originMaterial;
    }

    private void CreateClickSand()
    {
        GameObject clonePart = NGUITools.AddChild(gameObject, Resources.Load("ClickSand") as GameObject);
        // Converts the mouse position through the NGUI main camera, then forces z to -1 so the
        // effect sits in front of the mark.
        clonePart.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        clonePart.transform.position = new Vector3(clonePart.transform.position.x, clonePart.transform.position.y, -1f);
    }

    void OnMouseDown()
    {
        if (!UICamera.Raycast(Input.mousePosition))
        {
            // Clicks do nothing while a fight is in its started state.
            if (FightController.Instance.fightState != FightState.fightStarted)
            {
                if (SpeCampTyre)
                {
                    CampPlayerArmy.Instance.PlayerTalk("这就是那台载具留下的轮胎印，看上去可能是辆重型军用卡车");
                }
                else
                {
                    // The difference is signed, so only marks more than one unit to the right of
                    // the player are refused as too far. Marks to the left always pass.
                    if (transform.position.x - PlayerArmy.Instance.transform.position.x < 1f)
                    {
                        CreateClickSand();
                        if (TyreID == 0)
                        {
                            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
                            PlayerArmy.Instance.PlayerTalk("没错！这正是任务目标留下的痕迹", false, 1.5f);
                            // On success StartHour goes up by one and the popup shows "-1". The
                            // fail branch does the opposite.
                            MissionController.Instance.mainMissions[0].StartHour++;
                            PopInfoManager.Instance.AddInfoTab("定位汽车按钮", LTLocalization.GetText("任务耗时") + GlobalData.LabelPositiveColor + " -1" + LTLocalization.GetText("小时"));
                        }
                        else
                        {
                            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
                            PlayerArmy.Instance.PlayerTalk("等等...这好像不是任务目标留下的痕迹", false, 1.5f);
                            MissionController.Instance.mainMissions[0].StartHour--;
                            PopInfoManager.Instance.AddInfoTab("定位汽车按钮", LTLocalization.GetText("任务耗时") + GlobalData.LabelNegativeColor + " +1" + LTLocalization.GetText("小时"));
                        }
                        // Disabling the collider stops any further mouse events, so each mark can
                        // be judged only once.
                        GetComponent<BoxCollider>().enabled = false;
                        // Hides the hint hand child, if one was spawned under this mark.
                        if(transform.Find("LittleHand(Clone)") != null)
                        {
                            transform.Find("LittleHand(Clone)").gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        PlayerArmy.Instance.PlayerTalk("太远了", false, 0.5f);
                    }
                }
            }
        }
    }
}
