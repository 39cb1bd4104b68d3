/*
 * Loads two CSV tables of text events in Awake, newspaper events and camp events, into lists of
 * NewsPaperEvent. ShowNewsPaper finds an event by title, and ShowNewspaper then checks the
 * per-title occurrence cap and any open panel, rolls the random heroes, resource and stat change
 * that the templates can reference, fills the panel text and up to three choice buttons, pauses
 * time and counts the occurrence. EventButtonClicked either forwards the button's callFuc through
 * SendMessage to a handler method such as those in the CarFight and Function regions, or parses
 * the button's describe lines, checks costs and applies each change. nowEvent and the random*
 * fields are written when a panel is shown and read when it is clicked, so a click always acts on
 * the values rolled by the latest show.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewspaperController:MonoBehaviour {

    /// <summary>
    /// Resources paths without extension; Awake casts the loaded asset to TextAsset and reads its
    /// text.
    /// </summary>
    const string NewspaperEventData_FILE_PATH = "ReData/ReNewspaperEventData";
    const string CampEventData_FILE_PATH = "ReData/ReCampEventData";

    /// <summary>
    /// One entry per data row of the newspaper table, in file order; title lookups take the first
    /// match.
    /// </summary>
    public List<NewsPaperEvent> reNewspaperEventData;
    public List<NewsPaperEvent> reCampEventData;
    /// <summary>
    /// Set at the end of ShowNewspaper and cleared by UnshowNewspaper; EventButtonClicked reads its
    /// buttons by index.
    /// </summary>
    public NewsPaperEvent nowEvent;

    public GameObject newspaperUI;
    /// <summary>
    /// Button slots are filled in list order, and EventButtonClicked parses a clicked button's
    /// GameObject name as its index into the event's buttons, so the names are expected to be "0",
    /// "1" and so on.
    /// </summary>
    public List<GameObject> newspaperButtonUI;
    public GameObject campeventUI;
    public List<GameObject> campeventButtonUI;

    /// <summary>
    /// Heroes drawn without repeats for the current event; element i replaces the
    /// #RandomHeroName{i}# placeholder, and RandomHeroAddWound and RandomHeroAddSpe act on element
    /// 0 only.
    /// </summary>
    public List<HeroData> randomHero;
    /// <summary>
    /// Rolled in ShowNewspaper only when the event's rate is non-zero, otherwise it keeps its
    /// previous value; a positive num means a gain and a negative num a cost.
    /// </summary>
    public GetResource randomResource;
    public HeroSpeAddData randomHeroSpe;

    public CarFightController carFightController;
    /// <summary>
    /// Result of a car fight, shown through the #CarFightChangeResource# placeholder and applied
    /// then cleared by ManageCarFightChangeResource; the two recipe strings have the form
    /// "id:level", and an empty string means none.
    /// </summary>
    public List<GetResource> carFightChangeResource;
    public string carFightGetPartRecipe;
    public string carFightGetWeaponRecipe;

    /// <summary>
    /// Static instance pointing at whichever component ran Awake last.
    /// </summary>
    private static NewspaperController _instance;
    public static NewspaperController Instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = this;

        //报纸
        var csvtext = (Resources.Load(NewspaperEventData_FILE_PATH, typeof(TextAsset)) as TextAsset).text;
        LTCSVLoader csvloader = new LTCSVLoader();
        csvloader.ReadMultiLine(csvtext);
        int dataRow = csvloader.GetRow();
        // Row 0 is the header and is skipped. Newspaper columns: 0 title, 1 describe, 2
        // happenLimit, 3 timeLimit, 4 special flag, 5 to 13 three button triplets, 14 to 16 random
        // settings.
        for(int i = 1; i < dataRow; i++){
            var nowData = new NewsPaperEvent();

            nowData.title = csvloader.GetValueAt(0,i);

            nowData.describe = csvloader.GetValueAt(1, i);

            nowData.happenLimit = csvloader.GetValueAt(2,i);
            // TryParse leaves 0 when the cell is empty or invalid, and a timeLimit of 0 means the
            // event has no occurrence cap.
            int.TryParse(csvloader.GetValueAt(3, i),out nowData.timeLimit);

            // Any non-empty cell marks the event as special, which keeps it out of
            // ShowRandomNewspaper.
            if(csvloader.GetValueAt(4,i) == string.Empty){
                nowData.speEvent = false;
            }else{
                nowData.speEvent = true;
            }

            // Button j uses columns 5+3j to 7+3j, so j = 2 reads 11, 12 and 13. An empty title
            // skips that slot and later slots are still read, so the buttons list stays compact
            // with no gaps.
            for(int j = 0;j < 3;j++){
                if(csvloader.GetValueAt(5+j * 3, i) != string.Empty){
                    var nowButton = new NewsPaperEventButton();
                    nowButton.title = csvloader.GetValueAt(5+j * 3,i);
                    nowButton.describe = csvloader.GetValueAt(6+j * 3, i);
                    nowButton.callFuc = csvloader.GetValueAt(7+j * 3, i);
                    nowData.buttons.Add(nowButton);
                }
            }

            // These three fields keep 0 on an empty cell, and 0 disables the matching random roll
            // in ShowNewspaper.
            int.TryParse(csvloader.GetValueAt(14,i),out nowData.randomHeroNum);
            float.TryParse(csvloader.GetValueAt(15,i),out nowData.randomResourceValueRate);
            int.TryParse(csvloader.GetValueAt(16,i),out nowData.randomHeroSpe);

            reNewspaperEventData.Add(nowData);
        }

        //营地事件
        csvtext = (Resources.Load(CampEventData_FILE_PATH, typeof(TextAsset)) as TextAsset).text;
        csvloader = new LTCSVLoader();
        csvloader.ReadMultiLine(csvtext);
        dataRow = csvloader.GetRow();
        // The camp table is shifted one column to the right: column 0 is never read, the title is
        // in column 1, button j uses 6+3j to 8+3j, and column 18 adds the random resource type.
        for(int i = 1; i < dataRow; i++){
            var nowData = new NewsPaperEvent();

            nowData.title = csvloader.GetValueAt(1,i);

            nowData.describe = csvloader.GetValueAt(2, i);

            nowData.happenLimit = csvloader.GetValueAt(3,i);
            int.TryParse(csvloader.GetValueAt(4, i),out nowData.timeLimit);

            if(csvloader.GetValueAt(5,i) == string.Empty){
                nowData.speEvent = false;
            }else{
                nowData.speEvent = true;
            }

            for(int j = 0;j < 3;j++){
                if(csvloader.GetValueAt(6+j * 3, i) != string.Empty){
                    var nowButton = new NewsPaperEventButton();
                    nowButton.title = csvloader.GetValueAt(6+j * 3,i);
                    nowButton.describe = csvloader.GetValueAt(7+j * 3, i);
                    nowButton.callFuc = csvloader.GetValueAt(8+j * 3, i);
                    nowData.buttons.Add(nowButton);
                }
            }

            int.TryParse(csvloader.GetValueAt(15,i),out nowData.randomHeroNum);
            float.TryParse(csvloader.GetValueAt(16,i),out nowData.randomResourceValueRate);
            int.TryParse(csvloader.GetValueAt(17,i),out nowData.randomHeroSpe);
            // ShowNewspaper compares this against "Material"; any other value, empty included,
            // selects oil. Newspaper events never set this field.
            nowData.randomResourceType = csvloader.GetValueAt(18,i);

            reCampEventData.Add(nowData);
        }

    }

    void Update() {

    }

    /// <summary>
    /// Does nothing while RePlayer's speShowPanel is active. Otherwise it searches the chosen table
    /// by title and, when no title matches, only logs an error.
    /// </summary>
    public void ShowNewsPaper(string eventName, bool isNewsPaper, List<ReplaceString> replaceStrings) {
        if (!RePlayer.Instance.speShowPanel.activeInHierarchy) {
            if (isNewsPaper) {
                for (int i = 0; i < reNewspaperEventData.Count; i++) {
                    if (reNewspaperEventData[i].title == eventName) {
                        ShowNewspaper(reNewspaperEventData[i], isNewsPaper, replaceStrings);
                        return;
                    }
                }
                Debug.LogError("No Newspaper Name: " + eventName);
            } else {
                for (int i = 0; i < reCampEventData.Count; i++) {
                    if (reCampEventData[i].title == eventName) {
                        ShowNewspaper(reCampEventData[i], isNewsPaper, replaceStrings);
                        return;
                    }
                }
                Debug.LogError("No CampEvent Name: " + eventName);
            }
        }
    }

    public void ShowNewsPaper(string eventName, bool isNewsPaper) {
        ShowNewsPaper(eventName, isNewsPaper, null);
    }

    #region Public

    /// <summary>
    /// Applies the pairs in list order, so a later pair also matches text produced by an earlier
    /// one; with a null list the text is returned unchanged.
    /// </summary>
    string ReplaceText(string targetText, List<ReplaceString> replaceStrings) {
        if (replaceStrings != null) {
            for (int i = 0; i < replaceStrings.Count; i++) {
                targetText = targetText.Replace(replaceStrings[i].oldString, replaceStrings[i].newString);
            }
        }
        return targetText;
    }

    /// <summary>
    /// Shared display routine for both tables; ShowNewsPaper, ShowRandomNewspaper and JumpCampEvent
    /// all reach it, and only the first of these checks speShowPanel.
    /// </summary>
    void ShowNewspaper(NewsPaperEvent newspaperEvent, bool isNewsPaper, List<ReplaceString> replaceStrings) {
        // Occurrence cap: with timeLimit 2 and a recorded count of 2 the event is skipped without
        // any message; a timeLimit of 0 never caps.
        if (newspaperEvent.timeLimit > 0 && ReGameController.Instance.worldData.newsEventHappenTime.ContainsKey(newspaperEvent.title) 
            && ReGameController.Instance.worldData.newsEventHappenTime[newspaperEvent.title] >= newspaperEvent.timeLimit) {
            return;
        }
        // Only one event panel can be open at a time, so a request made while either panel is
        // active is dropped rather than queued; the CheckVersion version suppresses all events.
        if (newspaperUI.activeInHierarchy || campeventUI.activeInHierarchy || ReGameDataController.Instance.Version == Version.CheckVersion) {
            return;
        }

        //处理模板文本
        randomHero.Clear();
        // Draws without replacement: a list of hero indices loses each picked value, so with 4
        // heroes and randomHeroNum 2 the two heroes are always distinct.
        List<int> nowNumList = new List<int>();
        for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++) {
            nowNumList.Add(i);
        }
        for (int i = 0; i < newspaperEvent.randomHeroNum; i++) {
            int randNum = nowNumList[Random.Range(0, nowNumList.Count)];
            randomHero.Add(RePlayer.Instance.PlayerData.heros[randNum]);
            nowNumList.Remove(randNum);
        }
        // Rate 99 is a special value that scales with world state: with resistStrength 30 the
        // factor is 0.5 + 0.3 = 0.8. The amount passed is made positive by multi, and the last
        // argument is true for negative rates. The returned num is then given the rate's sign, so
        // a num of 3 from a rate of -0.5 becomes -3.
        if (newspaperEvent.randomResourceValueRate != 0) {
            int multi = newspaperEvent.randomResourceValueRate > 0 ? 1 : -1;
            var rewardLimit = newspaperEvent.randomResourceType == "Material" ? RewardTypeLimit.material : RewardTypeLimit.oil;
            randomResource = ReGameController.Instance.GetRandomResource(rewardLimit, LocalEventController.Instance.GetBaseRewardValue()
                * (newspaperEvent.randomResourceValueRate != 99 ? newspaperEvent.randomResourceValueRate : (0.5f + ReGameController.Instance.worldData.resistStrength * 0.01f)) * multi, newspaperEvent.randomResourceValueRate > 0 ? false : true);
            randomResource.num *= multi;
            // A positive num is kept at least 1, and any other num ends up at most -1.
            if (randomResource.num > 0) {
                randomResource.num = Mathf.Max(1, randomResource.num);
            } else {
                randomResource.num = Mathf.Min(-1, randomResource.num);

            }
        }
        // Recreated on every show; when the event's randomHeroSpe is non-zero it is filled with a
        // change whose sign is +1 or -1 with equal chance.
        randomHeroSpe = new HeroSpeAddData();
        if (newspaperEvent.randomHeroSpe != 0) {
            ReGameController.Instance.ManageSpeBuffByValue(Random.Range(0, 2) == 0 ? 1 : -1, randomHeroSpe, 1);
        }


        var uiTarget = isNewsPaper ? newspaperUI : campeventUI;
        var uiButton = isNewsPaper ? newspaperButtonUI : campeventButtonUI;

        //animation
        uiTarget.SetActive(true);
        // The fade is restarted from its beginning each time, so a panel opened again fades in
        // again.
        uiTarget.GetComponent<TweenAlpha>().ResetToBeginning();
        uiTarget.GetComponent<TweenAlpha>().PlayForward();

        //图片
        //营地事件图片
        if (!isNewsPaper) {
            // Only camp events choose a picture; titles found in any of the three car-fight name
            // lists get the car-fight image.
            if (GlobalData.MiddleRoadEventName.Contains(newspaperEvent.title) ||
            GlobalData.CarFightResultEventName.Contains(newspaperEvent.title) ||
            GlobalData.CarFinalFightResultEventName.Contains(newspaperEvent.title)) {
                uiTarget.transform.Find("Pic").GetComponent<UISprite>().spriteName = "载具战事件图";
            } else {
                uiTarget.transform.Find("Pic").GetComponent<UISprite>().spriteName = "营地新闻素材图";
            }
        }

        uiTarget.transform.Find("Title").GetComponent<UILabel>().text = ReplaceText(LTLocalization.GetText(newspaperEvent.title), replaceStrings);
        // A non-empty happenLimit is prefixed in parentheses on its own line. The table stores
        // line breaks as the two characters backslash and n, which are converted here, and
        // #MinDangerLv# is filled from world data.
        uiTarget.transform.Find("Describe").GetComponent<UILabel>().text = (newspaperEvent.happenLimit != string.Empty ? "(" + LTLocalization.GetText(newspaperEvent.happenLimit) + ")\n" : string.Empty) + ReplaceText(LTLocalization.GetText(newspaperEvent.describe), replaceStrings).Replace("\\n", "\n").Replace("#MinDangerLv#", ReGameController.Instance.worldData.minDangerLv.ToString());
        // Runs once per drawn hero, replacing #RandomHeroName0#, #RandomHeroName1# and so on with
        // localized names.
        for (int i = 0; i < newspaperEvent.randomHeroNum; i++) {
            uiTarget.transform.Find("Describe").GetComponent<UILabel>().text =
                uiTarget.transform.Find("Describe").GetComponent<UILabel>().text.Replace("#RandomHeroName" + i.ToString() + "#", LTLocalization.GetText(randomHero[i].name));
        }

        // Each resource line starts with a colour tag picked by the sign of its num, and lines
        // after the first are preceded by "[-]\n", which closes the previous NGUI colour before
        // the break.
        if (carFightChangeResource != null && carFightChangeResource.Count > 0) {
            var str = string.Empty;
            for (int i = 0; i < carFightChangeResource.Count; i++) {
                if (i > 0) {
                    str += "[-]\n";
                }
                str += (carFightChangeResource[i].num > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + carFightChangeResource[i].GetResourceText(true);
            }
            if (carFightGetPartRecipe != string.Empty) {
                // "3:2", for example, names entry 3 of the part database at level 2; the weapon
                // recipe below uses the same form.
                var recipeStr = carFightGetPartRecipe.Split(':');
                str += "\n" + LTLocalization.GetText("获得车辆配件蓝图") + " " + LTLocalization.GetText(ReGameDataController.Instance.reCarPartDataBase[int.Parse(recipeStr[0])].name) + " (" + LTLocalization.GetText("等级") + recipeStr[1] + ")";
            }
            if (carFightGetWeaponRecipe != string.Empty) {
                var recipeStr = carFightGetWeaponRecipe.Split(':');
                str += "\n" + LTLocalization.GetText("获得车载武器") + " " + LTLocalization.GetText(ReGameDataController.Instance.reCarWeaponDataBase[int.Parse(recipeStr[0])].name) + " (" + LTLocalization.GetText("等级") + recipeStr[1] + ")";
            }
            uiTarget.transform.Find("Describe").GetComponent<UILabel>().text =
                uiTarget.transform.Find("Describe").GetComponent<UILabel>().text.Replace("#CarFightChangeResource#", str);
        }

        // The enemy car text is built only when the description asks for it, from
        // carFightController's current enemy type and weapon type IDs.
        if (uiTarget.transform.Find("Describe").GetComponent<UILabel>().text.Contains("#EnemyCarDescribe#")) {
            var str = LTLocalization.GetText("敌方载具是一辆#CarTypeName#(#CarWeaponTypeName#)，你观察到他们#CarWeaponTypeDescribe#。");
            str = str.Replace("#CarTypeName#", LTLocalization.GetText(ReGameDataController.Instance.reCarTypeDataBase[carFightController.enemyCarTypeID].name))
                .Replace("#CarWeaponTypeName#", LTLocalization.GetText(GlobalData.CarWeaponTypeName[carFightController.enemyCarWeaponTypeID]))
                .Replace("#CarWeaponTypeDescribe#", LTLocalization.GetText(GlobalData.CarWeaponTypeDescribe[carFightController.enemyCarWeaponTypeID]));
            uiTarget.transform.Find("Describe").GetComponent<UILabel>().text =
                uiTarget.transform.Find("Describe").GetComponent<UILabel>().text.Replace("#EnemyCarDescribe#", str);
        }

        // Slots beyond the event's button count are hidden, so an event with one button shows only
        // uiButton[0].
        for (int i = 0; i < uiButton.Count; i++) {
            if (i < newspaperEvent.buttons.Count) {
                uiButton[i].SetActive(true);
                uiButton[i].GetComponent<TweenScale>().ResetToBeginning();
                uiButton[i].GetComponent<TweenScale>().PlayForward();
                uiButton[i].transform.Find("text").GetComponent<UILabel>().text = LTLocalization.GetText(newspaperEvent.buttons[i].title);
                // Splits on the literal two characters backslash and n; each piece is one effect
                // line such as a keyword followed by a signed number.
                var splitStrs = newspaperEvent.buttons[i].describe.Split(new string[] { @"\n" }, System.StringSplitOptions.None);

                for (int j = 0; j < splitStrs.Length; j++) {
                    var nowPreStr = string.Empty;
                    // The first keyword that matches in this order wins. The rest of the line must
                    // parse as an integer, and it is scaled by 1 + level * 0.2, where gains use
                    // the last point's treasureLv and costs use its dangerLv: "金钱-10" with
                    // dangerLv 3 shows -16, and +10 with treasureLv 2 shows 14. EventButtonClicked
                    // uses the same formula, so the shown value matches the applied one.
                    if (splitStrs[j].Contains(@"金钱")) {
                        nowPreStr = "金钱";
                    }else if (splitStrs[j].Contains(@"补给")) {
                        nowPreStr = "补给";
                    }else if (splitStrs[j].Contains(@"石油")) {
                        nowPreStr = "石油";
                    }else if (splitStrs[j].Contains(@"全队经验")) {
                        nowPreStr = "全队经验";
                    }
                    if (nowPreStr != string.Empty) {
                        int tDataNum = int.Parse(splitStrs[j].Replace(nowPreStr, string.Empty));
                        tDataNum = Mathf.RoundToInt(tDataNum * (1 + (tDataNum > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                        splitStrs[j] = LTLocalization.GetText(nowPreStr) + (tDataNum > 0 ? "+" : string.Empty) + tDataNum;
                    }

                    splitStrs[j] = splitStrs[j].Replace("#RandomResource#", randomResource.GetResourceText(true)).Replace("#RandomHeroSpe#",ReGameDataController.Instance.GetSpeDescribeText(randomHeroSpe));
                    // Lines containing 危险 or 伤势 use reversed colours, so a minus is shown in the
                    // positive colour; on other lines a minus is shown in the negative colour. The
                    // check looks at the whole line, so any "-" in it counts.
                    if (splitStrs[j].Contains("危险") || splitStrs[j].Contains("伤势")) {
                        if (splitStrs[j].Contains("-")) {
                            splitStrs[j] = GlobalData.LabelPositiveColor + splitStrs[j];
                        } else if (splitStrs[j].Contains("+")) {
                            splitStrs[j] = GlobalData.LabelNegativeColor + splitStrs[j];
                        }
                    } else {
                        if (splitStrs[j].Contains("-")) {
                            splitStrs[j] = GlobalData.LabelNegativeColor + splitStrs[j];
                        } else if (splitStrs[j].Contains("+")) {
                            splitStrs[j] = GlobalData.LabelPositiveColor + splitStrs[j];
                        }
                    }
                    
                }
                // Lines are joined with "[-]\n" so that each line's colour tag is closed before
                // the next line starts.
                uiButton[i].GetComponent<SimpleDetailText>().text = splitStrs[0];
                for (int j = 1; j < splitStrs.Length; j++) {
                    uiButton[i].GetComponent<SimpleDetailText>().text += "[-]\n" + splitStrs[j];
                }
                // Translates effect keywords that the number parsing above leaves untouched, such
                // as the region and reward keywords.
                uiButton[i].GetComponent<SimpleDetailText>().text = uiButton[i].GetComponent<SimpleDetailText>().text.Replace("地区危险", LTLocalization.GetText("地区危险")).Replace("地区财富", LTLocalization.GetText("地区财富")).Replace("获得新队员", LTLocalization.GetText("获得新队员")).Replace("获得新武器", LTLocalization.GetText("获得新武器")).Replace("获得新装备", LTLocalization.GetText("获得新装备")).Replace("获得随机战术", LTLocalization.GetText("获得随机战术")).Replace("革命士气", LTLocalization.GetText("革命士气")).Replace("伤势", LTLocalization.GetText("伤势"));
                // On buttons, hero names are wrapped in square brackets, unlike in the
                // description.
                for (int j = 0; j < newspaperEvent.randomHeroNum; j++) {
                    uiButton[i].GetComponent<SimpleDetailText>().text =
                        uiButton[i].GetComponent<SimpleDetailText>().text.Replace("#RandomHeroName" + j.ToString() + "#", "[" + LTLocalization.GetText(randomHero[j].name) + "]");
                }

                // For the escape and chase handlers the whole detail text is replaced by a success
                // rate: a rate of 0.65 shows "65%". Only the ambush variant passes true.
                if (newspaperEvent.buttons[i].callFuc == "EscapeEnemyCar" || newspaperEvent.buttons[i].callFuc == "ChaseEnemyCar") {
                    uiButton[i].GetComponent<SimpleDetailText>().text = LTLocalization.GetText("成功率") + " " + (carFightController.GetEscapeEnemyCarRate(false) * 100).ToString("f0") + "%";
                } else if(newspaperEvent.buttons[i].callFuc == "EscapeEnemyCarAmbush"){
                    uiButton[i].GetComponent<SimpleDetailText>().text = LTLocalization.GetText("成功率") + " " + (carFightController.GetEscapeEnemyCarRate(true) * 100).ToString("f0") + "%";
                }
            } else {
                uiButton[i].SetActive(false);
            }
        }

        nowEvent = newspaperEvent;
        // Pauses the game until UnshowNewspaper sets the time scale back to 1.
        Time.timeScale = 0;
        NGUITools.PlaySound(Resources.Load("Sound/telegram") as AudioClip);

        //记录
        if (ReGameController.Instance.worldData.newsEventHappenTime.ContainsKey(newspaperEvent.title)) {
            ReGameController.Instance.worldData.newsEventHappenTime[newspaperEvent.title] += 1;
        } else {
            ReGameController.Instance.worldData.newsEventHappenTime.Add(newspaperEvent.title, 1);
        }
    }

    /// <summary>
    /// Picks uniformly among events whose special flag is unset and skips the speShowPanel check
    /// that ShowNewsPaper makes.
    /// </summary>
    public void ShowRandomNewspaper(bool isNewsPaper) {
        List<NewsPaperEvent> rList = new List<NewsPaperEvent>();
        if (isNewsPaper) {
            for (int i = 0; i < reNewspaperEventData.Count; i++) {
                if (!reNewspaperEventData[i].speEvent) {
                    rList.Add(reNewspaperEventData[i]);
                }
            }
        } else {
            for (int i = 0; i < reCampEventData.Count; i++) {
                if (!reCampEventData[i].speEvent) {
                    rList.Add(reCampEventData[i]);
                }
            }
        }
        ShowNewspaper(rList[Random.Range(0, rList.Count)], isNewsPaper, null);
    }

    //--Public

    public void EventButtonClicked(GameObject buttonClicked) {
        var nowData = nowEvent;
        // The button's GameObject name is its index into nowEvent's buttons.
        int buttonNum = int.Parse(buttonClicked.name);
        // The panel is closed before SendMessage so that the handler can open another panel, which
        // ShowNewspaper would refuse while this one is active. Splitting on ";" turns
        // "JumpCampEvent;3:5" into a call of JumpCampEvent with the argument "3:5"; any third part
        // is ignored.
        if (nowData.buttons[buttonNum].callFuc != string.Empty) {
            UnshowNewspaper(buttonClicked.transform.parent.gameObject);
            var callFucSplit = nowData.buttons[buttonNum].callFuc.Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
            if (callFucSplit.Length == 1) {
                SendMessage(nowData.buttons[buttonNum].callFuc);
            } else {
                SendMessage(callFucSplit[0], callFucSplit[1]);
            }
        } else if (nowData.buttons[buttonNum].describe != string.Empty) {
            var splitStrs = nowData.buttons[buttonNum].describe.Split(new string[] { @"\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < splitStrs.Length; i++) {
                if (splitStrs[i].Contains(@"金钱")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"金钱", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    var noEnough = preValue < 0 && !RePlayer.Instance.HaveItem(new GetResource(0, -preValue));
                    if (noEnough) {
                        ReGameController.Instance.ShowTextOnMouse("金钱不足");
                        return;
                    }
                } else if (splitStrs[i].Contains(@"补给")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"补给", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    var noEnough = preValue < 0 && !RePlayer.Instance.HaveItem(new GetResource(1, -preValue));
                    if (noEnough) {
                        ReGameController.Instance.ShowTextOnMouse("补给不足");
                        return;
                    }
                } else if (splitStrs[i].Contains(@"石油")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"石油", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    var noEnough = preValue < 0 && !RePlayer.Instance.HaveItem(new GetResource(2, -preValue));
                    if (noEnough) {
                        ReGameController.Instance.ShowTextOnMouse("石油不足");
                        return;
                    }
                }
            }
            UnshowNewspaper(buttonClicked.transform.parent.gameObject);
            for (int i = 0; i < splitStrs.Length; i++) {
                // This check comes first and its float value is passed on without scaling; the
                // money, supply, oil and team experience branches below are scaled exactly as in
                // ShowNewspaper.
                if (splitStrs[i].Contains(@"革命士气")) {
                    ReGameController.Instance.ChangeResistStrength(float.Parse(splitStrs[i].Replace(@"革命士气", string.Empty)));
                } else if (splitStrs[i].Contains(@"金钱")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"金钱", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    if (preValue > 0) {
                        // A gain is given at the mouse position in world space, and a cost is
                        // charged by its magnitude.
                        RePlayer.Instance.GetItem(new GetResource(0, preValue), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
                    } else {
                        RePlayer.Instance.CostItem(new GetResource(0, -preValue));
                    }
                } else if (splitStrs[i].Contains(@"补给")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"补给", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    if (preValue > 0) {
                        RePlayer.Instance.GetItem(new GetResource(1, preValue), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
                    } else {
                        RePlayer.Instance.CostItem(new GetResource(1, -preValue));
                    }
                } else if (splitStrs[i].Contains(@"石油")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"石油", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    if (preValue > 0) {
                        RePlayer.Instance.GetItem(new GetResource(2, preValue), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
                    } else {
                        RePlayer.Instance.CostItem(new GetResource(2, -preValue));
                    }
                } else if (splitStrs[i].Contains(@"全队经验")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"全队经验", string.Empty));
                    preValue = Mathf.RoundToInt(preValue * (1 + (preValue > 0 ? ReGameController.Instance.worldData.lastPoint.treasureLv : ReGameController.Instance.worldData.lastPoint.dangerLv) * 0.2f));
                    RePlayer.Instance.AllGetExp(preValue);
                } else if (splitStrs[i].Contains(@"地区危险")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"地区危险", string.Empty));
                    LocalEventController.Instance.ChangeLocalDangerLvWithText(preValue);
                } else if (splitStrs[i].Contains(@"地区财富")) {
                    int preValue = int.Parse(splitStrs[i].Replace(@"地区财富", string.Empty));
                    LocalEventController.Instance.ChangeLocalTreasureLvWithText(preValue);
                } else if (splitStrs[i].Contains(@"获得新队员")) {
                    int lv = ReGameController.Instance.worldData.lastPoint.treasureLv;
                    // Hero level is a float from lv*0.25 to lv*0.5+2 truncated to an integer, so
                    // treasureLv 4 gives mostly 1 to 3.
                    RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)Random.Range(lv * 0.25f, lv * 0.5f + 2), false), true);
                } else if (splitStrs[i].Contains(@"获得新装备")) {
                    int lv = ReGameController.Instance.worldData.lastPoint.treasureLv;
                    // Gives a weapon from WeaponGenerator with type 0 half of the time, armor a
                    // quarter of the time, and a decoration a quarter of the time at level 1 +
                    // round(lv*0.35 to lv*0.65).
                    if (Random.value < 0.5f) {
                        RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(lv, 0, true), true);
                    } else {
                        if (Random.value < 0.5f) {
                            LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[]{RewardTypeLimit.armor}, 0, Vector3.zero);
                        } else {
                            RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(Random.Range(lv * 0.35f, lv * 0.65f)), true), true);
                        }
                    }
                } else if (splitStrs[i].Contains(@"获得新武器")) {
                    int lv = ReGameController.Instance.worldData.lastPoint.treasureLv;
                    RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(lv, 1, true), true);
                } else if (splitStrs[i].Contains(@"获得随机战术")) {
                    // When GetRandomTactic returns false, a notice is shown and money worth 1.5
                    // times the base reward is given instead.
                    if (!LocalEventController.Instance.GetRandomTactic()) {
                        PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("战术已满，自动出售"));
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), transform.position);
                    }
                }
            }
        } else {
            // A button with neither a callFuc nor a describe only closes the panel.
            UnshowNewspaper(buttonClicked.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Resets the shared state that ShowNewspaper set and unpauses the game; the caller passes the
    /// panel object to hide.
    /// </summary>
    public void UnshowNewspaper(GameObject target) {
        nowEvent = null;
        Time.timeScale = 1;
        target.SetActive(false);
    }
    #endregion

    #region CarFight
    /// <summary>
    /// Adds a team buff with time 999 that raises the wil stat by 5; LoseFinalCarFight below lowers
    /// it by 5.
    /// </summary>
    public void WinFinalCarFight() {
        var buffData = new HeroBuffData();
        buffData.name = "钢铁意志";
        buffData.time = 999;
        buffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 5;
        RePlayer.Instance.PlayerData.TeamAddBuff(buffData);
    }

    public void LoseFinalCarFight() {
        var buffData = new HeroBuffData();
        buffData.name = "破碎意志";
        buffData.time = 999;
        buffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -5;
        RePlayer.Instance.PlayerData.TeamAddBuff(buffData);
    }

    /// <summary>
    /// Positive entries are given and non-positive entries are charged by their magnitude; the
    /// lists and recipe strings are then cleared so that the same result cannot be applied twice.
    /// </summary>
    public void ManageCarFightChangeResource() {
        for (int i = 0; i < carFightChangeResource.Count; i++) {
            if (carFightChangeResource[i].num > 0) {
                RePlayer.Instance.GetItem(carFightChangeResource[i], UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
            } else {
                RePlayer.Instance.CostItem(new GetResource(carFightChangeResource[i].sourceID, -carFightChangeResource[i].num));
            }
        }
        if (carFightGetPartRecipe != string.Empty) {
            RePlayer.Instance.PlayerData.GetCarPartRecipe(carFightGetPartRecipe, false, false);
        }
        if (carFightGetWeaponRecipe != string.Empty) {
            RePlayer.Instance.PlayerData.GetCarWeaponRecipe(carFightGetWeaponRecipe, false, false);
        }
        carFightChangeResource.Clear();
        carFightGetPartRecipe = string.Empty;
        carFightGetWeaponRecipe = string.Empty;
    }

    public void FightEnemyCar() {
        carFightController.StartCarFight();
    }

    /// <summary>
    /// The bool selects which side gets the sneak attack: true for the player here, false in
    /// FightEnemyCarEnemyAdv.
    /// </summary>
    public void FightEnemyCarPlayerAdv() {
        carFightController.StartCarFight(FightAdvantage.sneakAttack,true);
    }

    public void FightEnemyCarEnemyAdv() {
        carFightController.StartCarFight(FightAdvantage.sneakAttack, false);
    }

    /// <summary>
    /// Succeeds when Random.value is at or below the same rate the button showed, and then starts a
    /// fight with the player's sneak-attack advantage.
    /// </summary>
    public void ChaseEnemyCar() {
        if (Random.value <= carFightController.GetEscapeEnemyCarRate(false)) {
            ReGameController.Instance.ShowTextOnMouse("追击成功");
            carFightController.StartCarFight(FightAdvantage.sneakAttack,true,1);
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
        } else {
            ReGameController.Instance.ShowTextOnMouse("追击失败");
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
        }
    }

    /// <summary>
    /// A success shows the Escape result camp event, which can open because EventButtonClicked
    /// closed the current panel first; a failure starts a fight with no advantage.
    /// </summary>
    public void EscapeEnemyCar(){
        if (Random.value <= carFightController.GetEscapeEnemyCarRate(false)) {
            ReGameController.Instance.ShowTextOnMouse("逃跑成功");
            ShowNewsPaper(GlobalData.CarFightResultEventName[(int)CarFightResult.Escape], false);
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
        }else{
            ReGameController.Instance.ShowTextOnMouse("逃跑失败");
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
            carFightController.StartCarFight();
        }
    }

    /// <summary>
    /// Same as EscapeEnemyCar but uses the ambush rate, and a failure gives the enemy the sneak
    /// attack.
    /// </summary>
    public void EscapeEnemyCarAmbush(){
        if (Random.value <= carFightController.GetEscapeEnemyCarRate(true)) {
            ReGameController.Instance.ShowTextOnMouse("逃跑成功");
            ShowNewsPaper(GlobalData.CarFightResultEventName[(int)CarFightResult.Escape], false);
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
        }else{
            ReGameController.Instance.ShowTextOnMouse("逃跑失败");
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
            carFightController.StartCarFight(FightAdvantage.sneakAttack,false);
        }
    }
    #endregion

    /// <summary>
    /// Takes a colon-separated list of list indices, not titles: "4:7" shows reCampEventData[4] or
    /// [7] with equal chance, which are data rows 5 and 8 of the table because the header is
    /// skipped.
    /// </summary>
    public void JumpCampEvent(string eventID) {
        var idSplits = eventID.Split(new string[] { ":" }, System.StringSplitOptions.RemoveEmptyEntries);
        var idList = new List<int>();
        for (int i = 0; i < idSplits.Length; i++) {
            idList.Add(int.Parse(idSplits[i]));
        }
        int ranNum = idList[Random.Range(0, idList.Count)];
        ShowNewspaper(reCampEventData[ranNum], false, null);
    }

    #region Function
    /// <summary>
    /// Both of these handlers give a random resource worth 1.5 times the base reward at the mouse
    /// position.
    /// </summary>
    void EventGetSupply() {
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
    }

    void EventGetMed() {
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, LocalEventController.Instance.GetBaseRewardValue() * 1.5f), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
    }

    /// <summary>
    /// A cost is stored as a negative num, so its sign is flipped before it is charged by
    /// magnitude.
    /// </summary>
    void EventChangeRandomResource() {
        if (randomResource.num > 0) {
            RePlayer.Instance.GetItem(randomResource, UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), true);
        } else {
            randomResource.num *= -1;
            RePlayer.Instance.CostItem(randomResource);
        }
    }

    void RandomHeroAddWound(){
        // Only the first drawn hero is affected, so the event needs a randomHeroNum of at least 1.
        randomHero[0].RandomChangeWound(20);
    }

    void RandomHeroAddSpe() {
        // Adds the rolled change to the hero's base data and sets the dirty flag so that the
        // hero's detail data is marked for refresh.
        randomHero[0].baseSpeAddData = randomHero[0].baseSpeAddData + randomHeroSpe;
        randomHero[0].heroDetailDirty = true;
    }
    #endregion
}
