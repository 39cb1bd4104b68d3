/*
 * Drives one clickable car-fight status icon: while a target-choosing cursor is active it decides
 * whether this icon may be clicked, builds its hover tooltip, and shows a hit chance on enemy
 * icons and a health fill for car parts. Start derives targetID from the object's name, and Update
 * reads shared state from CarFightController and CursorManager every frame. The icon itself stores
 * no choice. OnClick writes targetID, and for crew also the own-or-enemy flag, into the hero or
 * weapon component held as the cursor's current source, then resets the cursor type.
 */
using UnityEngine;

public class CarFightChooseTargetIcon : MonoBehaviour
{
    public bool isPlayerIcon;
    public bool canClick;
    public int targetID;
    // Start is called before the first frame update
    void Start()
    {
        // The crew icon is recognised by name and gets ID 4. Other names lose their "SelfStatus"
        // or "EnemyStatus" part and the rest is parsed, e.g. "EnemyStatus2" gives 2. A name that
        // leaves non-digits makes int.Parse throw.
        if(name.Contains("CarHeroStatus"))targetID = 4;
        else targetID = int.Parse(name.Replace((isPlayerIcon?"Self":"Enemy")+"Status", string.Empty));
    }
    // Update is called once per frame
    void Update()
    {
        // Nothing below runs outside an active fight; the else branch then keeps the icon
        // unclickable.
        if (CarFightController.Instance != null && CarFightController.Instance.carFightState != 0)
        {
            // Own-car icons are clickable only when the source choosing a target is a crew member,
            // not a weapon.
            canClick = CursorManager.Instance.cursorType == CursorType.chooseCarFightTarget && (!isPlayerIcon || CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>()!=null);
            if(targetID == 4)
            {
                // The crew icon of a car with no living crew cannot be picked.
                if (isPlayerIcon && CarFightController.Instance.playerCar.GetComponent<CarController>().CountAliveHeroNum() <= 0 ||
                    !isPlayerIcon && CarFightController.Instance.enemyCar.GetComponent<CarController>().CountAliveHeroNum() <= 0)
                {
                    canClick = false;
                }
            }
            if (UICamera.hoveredObject == gameObject && CursorManager.Instance.cursorType == CursorType.chooseCarFightTarget)
            {
                if (isPlayerIcon)
                {
                    // For own-car icons the tooltip names the part to repair and, for a crew
                    // source, its repair strength, formatted with an explicit sign, e.g. 3.5 shows
                    // as "+3.5".
                    GetComponent<SimpleDetailText>().text = LTLocalization.GetText("维修我方") + GlobalData.GetMiddleSpace(true) + LTLocalization.GetText(GlobalData.CarPartName[targetID]);

                    if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>() != null)
                    {
                        GetComponent<SimpleDetailText>().text += "\n" + LTLocalization.GetText("每轮耐久") + GlobalData.GetMiddleSpace(true) + GlobalData.LabelPositiveColor +
                            CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>().GetRepairStrength().ToString("+0.##;-0.##;0");
                    }
                }
                else
                {
                    GetComponent<SimpleDetailText>().text = LTLocalization.GetText("攻击敌方") + " " + LTLocalization.GetText(GlobalData.CarPartName[targetID]);
                    int realAcc=0;
                    // Crew sources deal 100% to crew and 50% to parts. Weapons deal 150% to IDs in
                    // goodTarget, 50% to those in badTarget, and 100% otherwise.
                    if(CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>() != null)
                    {
                        if (targetID == 4)
                        {
                            realAcc = 100;
                        }
                        else
                        {
                            realAcc = 50;
                        }
                    }
                    else if (targetID == 4)
                    {
                        if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Contains(targetID))
                        {
                            realAcc = 150;
                        }
                        else if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(targetID))
                        {
                            realAcc = 50;
                        }
                        else realAcc = 100;
                    }
                    else
                    {
                        if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Contains(targetID))
                        {
                            realAcc = 150;
                        }
                        else if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(targetID))
                        {
                            realAcc = 50;
                        }
                        else realAcc = 100;
                    }
                    string tempLabelColor = string.Empty;
                    // The percentage is coloured by band: above 100 positive, above 75 yellow,
                    // above 50 orange, else negative. The "[-]" at the end closes the NGUI colour
                    // tag.
                    if (realAcc > 100)
                    {
                        tempLabelColor = GlobalData.LabelPositiveColor;
                    }
                    else if (realAcc > 75)
                    {
                        tempLabelColor = "[ffff00]";
                    }
                    else if (realAcc > 50)
                    {
                        tempLabelColor = "[ffa500]";
                    }
                    else if (realAcc <= 50)
                    {
                        tempLabelColor = GlobalData.LabelNegativeColor;
                    }
                    GetComponent<SimpleDetailText>().text += "\n" + tempLabelColor+LTLocalization.GetText("伤害比例") + " "+ realAcc + "%[-]";
                }
            }
            else
            {
                // Leaving the icon clears the tooltip, so stale text from a previous hover is not
                // kept.
                GetComponent<SimpleDetailText>().text=string.Empty;
            }
            if (!isPlayerIcon && CursorManager.Instance.cursorType == CursorType.chooseCarFightTarget)
            {

                float realAcc = 0;
                float realAccEnhance = 1f;
                string textBeforeLabel = string.Empty;
                if(targetID < 4)
                {
                    // Part targets (IDs below 4) get a hit multiplier of 1 plus a per-part change
                    // plus 0.1 for each missing quarter of the enemy car's part 1 health,
                    // truncated. E.g. with part 1 at 40%, 0.4*4 = 1.6 truncates to 1, giving
                    // 0.1*(3-1) = +0.2. At full health the term is 0.
                    realAccEnhance = 1+GlobalData.CarPartAccChange[targetID]+0.1f*Mathf.Max(0,3-(int)(CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carPartHpNow[1]*4/ CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carPartHp[1]));
                }
                if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>() != null)
                {
                    // Crew attacks hit at 75% of the hero's own accuracy, before the multiplier.
                    realAcc = CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>().heroData.acc*0.75f;
                    textBeforeLabel="\n[ffff00]" + LTLocalization.GetText("载具战乘员")+"\n"+LTLocalization.GetText("命中率")+" x75%";
                }
                else
                {
                    

                    float distanceAffect = 1f;
                    // distance[0] and distance[1] bound the weapon's range. Each unit outside it
                    // costs 0.5% of accuracy, down to zero. E.g. 40 units beyond distance[1] gives
                    // 1 - 0.005*40 = 0.8, shown as "-20%".
                    if (CarFightController.Instance.CarDistance > CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.distance[1])
                    {
                        distanceAffect = Mathf.Max(0, 1 - 0.005f * (CarFightController.Instance.CarDistance - CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.distance[1]));
                    }
                    else if (CarFightController.Instance.CarDistance < CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.distance[0])
                    {
                        distanceAffect = Mathf.Max(0, 1 - 0.005f * (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.distance[0] - CarFightController.Instance.CarDistance));
                    }
                    realAcc = CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().carWeaponData.acc* distanceAffect;
                    textBeforeLabel = "\n";
                    if (distanceAffect == 1) textBeforeLabel = textBeforeLabel + GlobalData.LabelPositiveColor + LTLocalization.GetText("符合武器射程") + "\n" + LTLocalization.GetText("命中率") + "x100%";
                    else textBeforeLabel = textBeforeLabel +  GlobalData.LabelNegativeColor + LTLocalization.GetText("超出武器射程") + "\n" + LTLocalization.GetText("命中率") + "-" + ((1- distanceAffect)*100).ToString("f0")+"%";

                }
                // The shown chance never drops below 5%. E.g. acc 0.6 times multiplier 1.2 gives
                // 0.72, displayed as "72%".
                realAcc = Mathf.Max(0.05f, realAcc * realAccEnhance);
                transform.Find("Label").GetComponent<UILabel>().text=(realAcc*100).ToString("f0") + "%";
                // The range or crew note is appended to whatever tooltip text was set above.
                GetComponent<SimpleDetailText>().text += "\n" + textBeforeLabel;
            }
            if (targetID < 4)
            {
                CarController tempCar = isPlayerIcon ? CarFightController.Instance.playerCar.GetComponent<CarController>() : CarFightController.Instance.enemyCar.GetComponent<CarController>();
                // The bar shows the current health fraction of the part this icon stands for; the
                // crew icon has no such bar.
                float tempHpAmount = tempCar.carData.carPartHpNow[targetID] / tempCar.carData.carPartHp[targetID];
                transform.Find("Bar").GetComponent<UISprite>().fillAmount = tempHpAmount;
            }
        }
        else
        {
            canClick = false;
        }
    }
    
    private void AddLittleAim(int aimID,bool isWeapon,GameObject parent,Color targetColor)
    {
        GameObject newObject= NGUITools.AddChild(parent, RePrefabController.Instance.carFightLittleAimPrefab);
        newObject.name=aimID.ToString();
        newObject.GetComponent<UISprite>().color=targetColor;
        newObject.transform.Find("Sprite").GetComponent<UISprite>().spriteName = isWeapon?"准心_武器":"准心_成员";
        newObject.transform.Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
        newObject.transform.Find("Label").GetComponent<UILabel>().text = aimID.ToString();
        newObject.transform.Find("Label").GetComponent<UILabel>().color = targetColor;
        parent.GetComponent<UIGrid>().repositionNow=true;
    }
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            if (Input.GetMouseButton(0))
            {
                // Hovered icons enlarge, slightly less while the left button is held, and reset to
                // normal size when the pointer leaves.
                transform.localScale = Vector3.one * 1.1f;
            }
            else
            {
                transform.localScale = Vector3.one*1.2f;
            }
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }
    void OnClick()
    {
        // A valid click stores the choice on the source, leaves target mode, plays a confirm sound
        // and records in player prefs that the target-choosing tutorial is done.
        if (canClick && CursorManager.Instance.nowChooseCarFightTargetSource != null)
        {

            if (CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>() != null)
            {
                CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>().targetID = targetID;
                CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarHeroController>().targetSelf = isPlayerIcon;
            }
            else
            {
                CursorManager.Instance.nowChooseCarFightTargetSource.GetComponent<CarWeaponController>().targetID = targetID;
            }
            CursorManager.Instance.ChangeCursorType(0);
            NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
            ReGameDataController.playerPrefData.playerPrefData.SetKey("ChooseCarTargetTutorialFinished", 1);
        }
        else
        {
            // An invalid click still leaves target-choosing mode, cancelling the selection, and
            // plays an error sound.
            CursorManager.Instance.ChangeCursorType(0);
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }
    }
}
