/*
 * Runs a timed progress bar for an action and, when it ends, decides and delivers the outcome.
 * With randomNum at -1, only a plain time bar fills and the finish call gets no result. Otherwise
 * RestartSuccessBar shows a success bar with a moving arrow. FixedUpdate then spawns one wave of
 * clickable little tools that LittleToolClicked turns into successRate changes, and the final roll
 * compares randomNum with successRate. Setting totalTime above zero starts a run, and finishing
 * resets it to zero and always sends StuffDone.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoingStuff : MonoBehaviour
{
    public string stuffName;
    public float totalTime;
    public float passedTime;
    public string finishFuc;
    /// <summary>
    /// -1 marks a run without a roll; any other value is compared on the same percentage scale as
    /// successRate.
    /// </summary>
    public float randomNum;
    public float successRate;
    public GameObject sendMessageTarget;
    public UILabel stuffText;
    public GameObject timeBar;
    public GameObject randomBar;
    public GameObject littleToolObj;
    public float nextTimeCreateLittleTool;
    public int littleToolDepthAdd;
    public List<GameObject> littleToolObjList;

    private static DoingStuff _instance;
    public static DoingStuff Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void RestartSuccessBar()
    {
        if (randomNum == -1)
        {
            timeBar.SetActive(true);
            randomBar.SetActive(false);
        }
        else
        {
            timeBar.SetActive(false);
            randomBar.SetActive(true);
            RefreshSuccessBar();
            randomBar.transform.Find("Arrow").transform.localPosition = new Vector3(0, randomBar.transform.Find("Arrow").transform.localPosition.y, 0);
            // Maps randomNum onto the arrow's travel: 50 lands at 0, and 100 lands half the
            // min-to-max span to the right, so the arrow heads toward the pre-rolled outcome.
            randomBar.transform.Find("Arrow").GetComponent<SuccessBarArrowController>().targetX = (randomNum - 50) * (randomBar.transform.Find("Arrow").GetComponent<SuccessBarArrowController>().maxX - randomBar.transform.Find("Arrow").GetComponent<SuccessBarArrowController>().minX) / 100;
            randomBar.transform.Find("Arrow").GetComponent<SuccessBarArrowController>().StartMove();
            randomBar.GetComponent<AudioSource>().Play();
            // Schedules the little-tool wave 0.05 s into the run and restarts the depth offset for
            // its sprites.
            nextTimeCreateLittleTool = 0.05f;
            littleToolDepthAdd = 0;
        }
    }

    private void ClearLittleToolList()
    {
        for (int i = 0; i < littleToolObjList.Count; i++)
        {
            Destroy(littleToolObjList[i]);
        }
        littleToolObjList.Clear();
    }

    private void RefreshSuccessBar()
    {
        // Widths are percentages divided by 50, so successRate 60 gives a success bar of 1.2 and a
        // fail bar of 0.8, which together cover 2 while successRate stays within 0 to 100.
        randomBar.transform.Find("SuccessBar").transform.localScale = new Vector3(Mathf.Min(2.0f, successRate / 50.0f), 1, 1);
        // Local event 20 doubles the big-success zone and event 21 doubles the big-fail zone,
        // matching the doubled thresholds in the final roll.
        randomBar.transform.Find("BigSuccessBar").transform.localScale = new Vector3(Mathf.Min(20.0f, (((ReGameController.Instance.worldData.playerPoint.speLocalEventID == 20) ? 2 : 1) * successRate / 50.0f)), 1, 1);
        randomBar.transform.Find("FailBar").transform.localScale = new Vector3(Mathf.Max(0, (100.0f - successRate) / 50.0f), 1, 1);
        randomBar.transform.Find("BigFailBar").transform.localScale = new Vector3(Mathf.Max(0, ((ReGameController.Instance.worldData.playerPoint.speLocalEventID == 21)?2:1) * (100.0f - successRate) / 50.0f), 1, 1);
    }

    private void FixedUpdate()
    {
        if (totalTime > 0)
        {
            stuffText.text = stuffName;
            // Scaled against totalTime minus 0.1 and capped at 1, so the bar reads full slightly
            // before the run ends.
            timeBar.transform.localScale = new Vector3(Mathf.Min(1.0f, passedTime / (totalTime - 0.1f)), 1, 1);
            passedTime += Time.deltaTime;

            if (passedTime >= totalTime)
            {
                ClearLittleToolList();
                // Zeroing totalTime stops the run until a caller sets it again.
                passedTime = 0;
                totalTime = 0;
                if (randomNum == -1)
                {
                    LocalEventController.Instance.LocalEventResultManager(finishFuc);
                }
                else
                {
                    EventInteractResult result;
                    // Checked in order: with successRate 60, randomNum up to 6 is a big success
                    // (up to 12 under event 20), 96 or more is a big fail, below 60 is a success,
                    // and the rest is a fail.
                    if (randomNum <= successRate * 0.1f * ((ReGameController.Instance.worldData.playerPoint.speLocalEventID == 20) ? 2 : 1))
                    {
                        result = EventInteractResult.BigSuccess;
                        NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    }
                    else if (randomNum >= 100 - (100 - successRate) * 0.1f * ((ReGameController.Instance.worldData.playerPoint.speLocalEventID == 21) ? 2 : 1))
                    {
                        result = EventInteractResult.BigFail;
                        NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
                    }
                    else if (randomNum < successRate)
                    {
                        result = EventInteractResult.Success;
                        NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
                    }
                    else
                    {
                        result = EventInteractResult.Fail;
                        NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
                    }
                    // The local event controller gets the outcome text and result call directly;
                    // any other target receives finishFuc by name, with the result as the
                    // argument.
                    if (sendMessageTarget == LocalEventController.Instance.gameObject)
                    {
                        LocalEventController.Instance.ShowSuccessText(result);
                        LocalEventController.Instance.LocalEventResultManager(finishFuc, result);
                    }
                    else
                    {
                        sendMessageTarget.SendMessage(finishFuc, result);
                    }
                }
                LocalEventController.Instance.SendMessage("StuffDone");
                GetComponent<TweenAlpha>().PlayReverse();
                return;
            }

            if (randomNum != -1)
            {
                nextTimeCreateLittleTool -= RealTime.deltaTime;
                if (nextTimeCreateLittleTool <= 0)
                {
                    // The large wait means only one wave spawns per run, unless the run lasts 999
                    // more seconds.
                    nextTimeCreateLittleTool = 999;
                    int DangerLv = ReGameController.Instance.worldData.playerPoint.dangerLv;
                    // Rounding a value from -2 up to 3 plus a third of the danger level gives no
                    // tools when it lands at or below 0; at danger 3, at most 4 appear.
                    int littleToolNum = Mathf.RoundToInt(Random.Range(-2f, 3f + DangerLv / 3f));
                    for (int i = 0; i < littleToolNum; i++)
                    {
                        GameObject LittleToolObj = NGUITools.AddChild(gameObject, littleToolObj);
                        littleToolObjList.Add(LittleToolObj);
                        float posX = Random.Range(-500, 500);
                        float posY;
                        // Tools in the middle columns are kept out of the y band between -150 and
                        // 50, while those near the edges may land anywhere from -250 to 150.
                        if (posX < 390f && posX > -390f)
                        {
                            if (Random.Range(0, 2) == 0)
                            {
                                posY = Random.Range(-250f, -150f);
                            }
                            else
                            {
                                posY = Random.Range(50f, 150f);
                            }
                        }
                        else
                        {
                            posY = Random.Range(-250f, 150f);
                        }
                        LittleToolObj.transform.localPosition = new Vector3(posX, posY, 0);

                        int level = 0;
                        float rand = Random.value;
                        // At danger 0 the odds are 5% level 4, 10% level 3, 20% level 2 and 65%
                        // level 1; each danger point lowers every threshold, shifting the odds
                        // toward higher levels.
                        if (rand > (0.95f - (DangerLv * 0.005f)))
                        {
                            level = 4;
                        }
                        else if (rand > (0.85f - (DangerLv * 0.01f)))
                        {
                            level = 3;
                        }
                        else if (rand > (0.65f - (DangerLv * 0.015f)))
                        {
                            level = 2;
                        }
                        else
                        {
                            level = 1;
                        }

                        // Sprite suffixes run 0 to 3 for levels 1 to 4, with a cooking variant
                        // when the action name contains the localized cooking text.
                        LittleToolObj.GetComponent<UISprite>().spriteName = ((stuffName.Contains(LTLocalization.GetText("烹饪")))? "CookLittleTool" : "LittleTool") + (level - 1);
                        LittleToolObj.GetComponent<UISprite>().MakePixelPerfect();

                        // A good tool adds its level to successRate. The 75% chance of a good tool
                        // drops 2 points per danger level, and bad tools subtract their level and
                        // take the Bad sprite.
                        if (Random.value <= (0.75f - (DangerLv * 0.02f)))
                        {
                            LittleToolObj.GetComponent<LittleTool>().successRateChange = level;
                        }
                        else
                        {
                            LittleToolObj.GetComponent<LittleTool>().successRateChange = -level;
                            LittleToolObj.GetComponent<UISprite>().spriteName += "Bad";
                        }

                        littleToolDepthAdd++;
                        // Each new tool draws one depth above the previous one, starting above
                        // 300.
                        LittleToolObj.GetComponent<UISprite>().depth = 300 + littleToolDepthAdd;
                        // Target scale grows with level, from 0.8 at level 1 to 1.25 at level 4.
                        LittleToolObj.GetComponent<TweenScale>().to = Vector3.one * (0.65f + 0.15f * level);
                    }
                }
            }
        }
    }

    public void LittleToolClicked(GameObject toolClicked)
    {
        // Disabling the collider first stops a tool from being counted twice.
        toolClicked.GetComponent<BoxCollider>().enabled = false; 
        toolClicked.GetComponent<TweenRotation>().PlayForward();
        toolClicked.GetComponent<TweenAlpha>().delay = 0;
        // The fade is matched to the fly-off duration and restarted, while the shrink plays in
        // reverse over twice that duration.
        toolClicked.GetComponent<TweenAlpha>().duration = toolClicked.GetComponent<TweenPosition>().duration;
        toolClicked.GetComponent<TweenAlpha>().ResetToBeginning();
        toolClicked.GetComponent<TweenAlpha>().PlayForward();
        toolClicked.GetComponent<TweenPosition>().from = toolClicked.transform.localPosition;
        toolClicked.GetComponent<TweenPosition>().PlayForward();
        toolClicked.GetComponent<TweenScale>().duration = toolClicked.GetComponent<TweenPosition>().duration * 2.0f;
        toolClicked.GetComponent<TweenScale>().PlayReverse();
        NGUITools.PlaySound(Resources.Load("Sound/LittleSharp") as AudioClip);
        if (toolClicked.GetComponent<LittleTool>().successRateChange > 0)
        {
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip, 0.3f);
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip, 0.3f);
        }
        // Applies the change, redraws the bars, and shows a signed percent at the mouse, such as
        // +3% in green or -2% in red.
        successRate += toolClicked.GetComponent<LittleTool>().successRateChange;
        RefreshSuccessBar();
        ReGameController.Instance.ShowTextOnMouse(((toolClicked.GetComponent<LittleTool>().successRateChange > 0) ? "+" : string.Empty) + toolClicked.GetComponent<LittleTool>().successRateChange + "%", toolClicked.GetComponent<LittleTool>().successRateChange > 0 ? Color.green : Color.red, false);
    }
}
