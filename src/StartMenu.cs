/*
 * Drives the title screen before a run begins: it reads the save file and stored preferences to
 * set the load button, the second hero's lock, the title art and the volume, then builds one icon
 * per job. Start pushes each starting hero's height and weight into sliders, and from then on
 * Update reads the sliders back every frame and redraws all hero and attribute labels from
 * NewGameData.Instance.StartHero, with NowHeroID picking which hero's attributes are shown and
 * edited. Start, load and version-mismatch actions go through CallSureMenu, which stores the name
 * of the method to run on confirmation in the dialog's ClickCallFunction. Starting a game keeps
 * NewGameData alive with DontDestroyOnLoad and shows the black curtain.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using GameAnalyticsSDK;
using System;
using System.Text;
using System.Security;
using System.Threading;

public class StartMenu : MonoBehaviour {

	/// <summary>
	/// Inspector switch; when set, Start marks every job as unlocked in the stored preferences
	/// before building the job icons.
	/// </summary>
	public bool unlockAllJobs = false;

	public GameObject MenuAnim;
	public GameObject MenuAnimEnd;

	public UISprite title;

	public GameObject startMenu;
	public GameObject startGameButton;
	public GameObject loadGameButton;
	public GameObject chooseJob;
	public GameObject sureMenu;
	public List<GameObject> player;
	public Transform forwardPanel;
	public Transform backPanel;
	public GameObject jobGrid;
	public GameObject jobIconPrefab;
	public GameObject blackCurtain;
	public GameObject difficultChoice;
	public GameObject legacyPointButton;
	public UILabel versionLabel;

	/// <summary>
	/// Index of the hero being edited, 0 or 1; it selects both the StartHero entry and the matching
	/// player panel.
	/// </summary>
	public int NowHeroID = 0;

	/// <summary>
	/// Full path of the save file, built in Start; its existence decides whether loading is offered
	/// and whether a new game needs confirming.
	/// </summary>
	public string gameDataFile;
	
	public GameObject MostAbovePanel;
	public GameObject simpleTextPrefab;
	private static StartMenu _instance;
	
	public static StartMenu Instance
	{
		get { return _instance; }
	}
	
	/// <summary>
	/// timeScale is global in Unity and stays at 0 if a paused dialog set it earlier, so it is
	/// restored to 1 whenever this menu loads.
	/// </summary>
	void Awake()
	{
		_instance = this;
		Time.timeScale=1;
	}

	// Use this for initialization
	void Start () {
		// Only the file's existence is checked here; the save time shown comes from stored
		// preferences, not from the file.
		gameDataFile = ReGameDataController.GetDataPath() + "/ReSave.dat";

		if (File.Exists(gameDataFile)){
			loadGameButton.GetComponent<UIButton>().isEnabled = true;
			loadGameButton.transform.Find("SaveTime").GetComponent<UILabel>().alpha = 1;
			loadGameButton.transform.Find("SaveTime").GetComponent<UILabel>().text = ReGameDataController.playerPrefData.playerPrefData.GetString("SaveTime");
		}else{
			loadGameButton.GetComponent<UIButton>().isEnabled = false;
			loadGameButton.transform.Find("SaveTime").GetComponent<UILabel>().alpha = 0;
		}

		//第一回合以前玩家2不可使用
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt("GameRound") == 0){
			player[1].GetComponent<UIButton>().isEnabled = false;
			player[1].transform.Find("Lock").gameObject.SetActive(true);
			player[1].transform.Find("Player1Question").gameObject.SetActive(true);
		}else{
			player[1].GetComponent<UIButton>().isEnabled = true;
			player[1].transform.Find("Lock").gameObject.SetActive(false);
			player[1].transform.Find("Player1Question").gameObject.SetActive(false);
			// Once at least one round has been played, the second hero's starting job is recorded
			// as unlocked.
			ReGameDataController.playerPrefData.playerPrefData.SetKey(NewGameData.Instance.StartHero[1].jobName,"true");
		}

		// A non-zero finish count switches to the alternate title animation.
		if(ReGameDataController.playerPrefData.playerPrefData.GetInt("FinishGameTime") != 0 ){
			//如果上次是通关
			MenuAnim.SetActive(false);
			MenuAnimEnd.SetActive(true);
		}else{
			//如果上次未通关
			MenuAnim.SetActive(true);
			MenuAnimEnd.SetActive(false);
		}

		if (unlockAllJobs == true){
			UnlockAllJobs();
		}

		// Icon names are the job id zero-padded to two digits, e.g. "3" becomes "03", so text
		// order matches numeric order for ids below 100; jobID is the list position, not the
		// parsed id.
		for(int i=0;i<ReGameDataController.Instance.jobDataBase.Count;i++){
			GameObject newJobIcon = NGUITools.AddChild(jobGrid,jobIconPrefab);
			newJobIcon.name = int.Parse(ReGameDataController.Instance.jobDataBase[i].id).ToString("0#");
			newJobIcon.GetComponent<JobIconController>().jobName = ReGameDataController.Instance.jobDataBase[i].name;
			newJobIcon.GetComponent<JobIconController>().jobID = i;
		}

		jobGrid.GetComponent<UIGrid>().repositionNow = true;

		RandomPlayerNickname();
		
		// Sliders cover 40 units from 0 to 1: height 150–190 and weight 40–80, e.g. height 170
		// maps to 0.5. Update converts back with rounding, so values outside these ranges get
		// clamped by the slider.
		for (int i=0;i<player.Count;i++){
			player[i].transform.Find("HeightSlider").GetComponent<UISlider>().value = (NewGameData.Instance.StartHero[i].height-150)/40f;
			player[i].transform.Find("WeightSlider").GetComponent<UISlider>().value = (NewGameData.Instance.StartHero[i].weight-40)/40f;
		}

		// Demo and show builds get a "Demo Version " prefix ahead of the version number.
		versionLabel.text = (ReGameDataController.Instance.Version == Version.DemoVersion || ReGameDataController.Instance.Version == Version.SpeShowVersion ? "Demo Version " : string.Empty) + ReGameDataController.Instance.VersionNum;
		//设置声音
		if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("GameVolume")){
			AudioListener.volume = ReGameDataController.playerPrefData.playerPrefData.GetFloat("GameVolume");
		}
	}

	/// <summary>
	/// Writes "true" under every job name and unlocks the second hero's button, but leaves that
	/// hero's question mark as set in Start.
	/// </summary>
	private void UnlockAllJobs(){
		for (int i = 0; i < ReGameDataController.Instance.jobDataBase.Count; i++){
			ReGameDataController.playerPrefData.playerPrefData.SetKey(ReGameDataController.Instance.jobDataBase[i].name, "true");
		}
		player[1].GetComponent<UIButton>().isEnabled = true;
		player[1].transform.Find("Lock").gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		// Once the clock passes the demo time limit, the menu is hidden and a quit-only dialog
		// replaces it. The check on the dialog's state keeps it from being re-triggered and its
		// tween restarted every frame while it is already showing.
		if (System.DateTime.Compare (System.DateTime.Now, Convert.ToDateTime(GlobalData.DemoTimeLimit)) > 0) {
			if (!sureMenu.activeInHierarchy || sureMenu.transform.localScale == Vector3.zero) {
				startMenu.SetActive(false);
				sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("抱歉，本次试玩活动已结束。您可以到Steam商店页面关注归家异途2的进一步动态。");
				sureMenu.transform.Find("ShopButton").gameObject.SetActive(true);
				CallSureMenu ("QuitButtonClicked", string.Empty, string.Empty, false);
			}
		}
		// The back-quote key reveals the job screen's test button in every build except the demo.
		if (Input.GetKeyDown(KeyCode.BackQuote) && ReGameDataController.Instance.Version != Version.DemoVersion){
			chooseJob.transform.Find("TestButton").gameObject.SetActive(true);
		}

		// change title
		switch (ReGameDataController.playerPrefData.playerPrefData.GetString("Language")){
			case ("CN"):
				title.spriteName = "title";
				break;
			case ("TC"):
				title.spriteName = "title_tc";
				break;
			case ("EN"):
				title.spriteName = "title_en";
				break;
			case ("JP"):
				title.spriteName = "title_jp";
				break;
			default:
				title.spriteName = "title_en";
				break;
		}

		// These labels are rebuilt every frame for the selected hero; the special bonus shows an
		// explicit "+" for positive values, e.g. "(+2)", while negative values carry their own
		// minus sign.
		chooseJob.transform.Find("LeftAttri").GetComponent<UILabel>().text = LTLocalization.GetText("剩余属性点") + ": " + NewGameData.Instance.StartHero[NowHeroID].leftAttri.ToString();
		chooseJob.transform.Find("SpeAddText").GetComponent<UILabel>().text = ReGameDataController.Instance.GetSpeDescribeText(NewGameData.Instance.StartHero[NowHeroID].baseSpeAddData);
		chooseJob.transform.Find("SpeAddLv").GetComponent<UILabel>().text = "(" + (NewGameData.Instance.StartHero[NowHeroID].baseSpeAddValue > 0 ? "+" : string.Empty) + NewGameData.Instance.StartHero[NowHeroID].baseSpeAddValue + ")";

		// Both heroes are refreshed every frame. Height and weight are written back from the
		// sliders, which makes the sliders the source of truth after Start, and any empty effect
		// text is replaced by the localized "no special effect" line.
		for (int i = 0; i < player.Count; i++)
		{
			//年龄
			player[i].transform.Find("Age").GetComponent<UILabel>().text = NewGameData.Instance.StartHero[i].age.ToString();
			//昵称
			player[i].transform.Find("NickName").GetComponent<UILabel>().text = "\"" + NewGameData.Instance.StartHero[i].GetNickName() + "\"";
			//身高
			NewGameData.Instance.StartHero[i].height = 150 + Mathf.RoundToInt(player[i].transform.Find ("HeightSlider").GetComponent<UISlider> ().value * 40);
			player[i].transform.Find("Height").GetComponent<UILabel>().text = NewGameData.Instance.StartHero[i].height.ToString() + LTLocalization.GetText("厘米");
			player[i].transform.Find("Height").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(NewGameData.Instance.StartHero[i].GetHeightSpeAdd());
			if (player[i].transform.Find("Height").GetComponent<SimpleDetailText>().text == string.Empty){
				player[i].transform.Find("Height").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
			}
			//体重
			NewGameData.Instance.StartHero[i].weight = 40 + Mathf.RoundToInt(player[i].transform.Find ("WeightSlider").GetComponent<UISlider> ().value * 40);
			player[i].transform.Find("Weight").GetComponent<UILabel>().text = NewGameData.Instance.StartHero[i].weight.ToString() + LTLocalization.GetText("公斤");
			player[i].transform.Find("Weight").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(NewGameData.Instance.StartHero[i].GetWeightSpeAdd());
			if (player[i].transform.Find("Weight").GetComponent<SimpleDetailText>().text == string.Empty){
				player[i].transform.Find("Weight").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
			}
			//爱好
			player[i].transform.Find("Hobby").GetComponent<UILabel>().text = LTLocalization.GetText(NewGameData.Instance.StartHero[i].hobby);
			player[i].transform.Find("Hobby").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(NewGameData.Instance.StartHero[i].GetHobbySpeAddData());
			if (player[i].transform.Find("Hobby").GetComponent<SimpleDetailText>().text == string.Empty){
				player[i].transform.Find("Hobby").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
			}
		}

		// Five attributes, whose labels are children named "0" to "4". Showing "+" only while
		// points remain and the value is below 20, and "-" only above 1, is what keeps each value
		// within 1–20 for single-step clicks.
		for(int i=0;i<5;i++){
			chooseJob.transform.Find(i.ToString()).GetComponent<UILabel>().text = NewGameData.Instance.StartHero[NowHeroID].baseAttri[i].ToString();
			if(NewGameData.Instance.StartHero[NowHeroID].leftAttri >0 && NewGameData.Instance.StartHero[NowHeroID].baseAttri[i] <20){
				chooseJob.transform.Find(i.ToString()).Find("+").gameObject.SetActive(true);
			}else{
				chooseJob.transform.Find(i.ToString()).Find("+").gameObject.SetActive(false);
			}
			if(NewGameData.Instance.StartHero[NowHeroID].baseAttri[i] >1 ){
				chooseJob.transform.Find(i.ToString()).Find("-").gameObject.SetActive(true);
			}else{
				chooseJob.transform.Find(i.ToString()).Find("-").gameObject.SetActive(false);
			}
		}

		// Legacy point display, in order of priority. While the button is still moving in, it
		// shows the plain total. Pending points are then folded into the total once, and the
		// pending count is zeroed so this branch does not repeat, with a count-up tween from the
		// old total to the new one. While that count-up runs, the button pulses and its sound
		// loops. Once the count-up is over, the pulse stops and looping is turned off, so the
		// current clip plays to its end.
		if (legacyPointButton.GetComponent<TweenPosition>().isActiveAndEnabled){
			legacyPointButton.transform.Find("Label").GetComponent<UILabel>().text = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint").ToString();
		}else if (ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPointWaitToCollect") != 0){
			legacyPointButton.transform.Find("Label").GetComponent<TweenText>().from = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint");
			ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPoint", ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint") + ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPointWaitToCollect"));
			ReGameDataController.playerPrefData.playerPrefData.SetKey("LegacyPointWaitToCollect", 0);
			legacyPointButton.transform.Find("Label").GetComponent<TweenText>().to = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint");
			legacyPointButton.transform.Find("Label").GetComponent<TweenText>().ResetToBeginning();
			legacyPointButton.transform.Find("Label").GetComponent<TweenText>().PlayForward();
		}else if (legacyPointButton.transform.Find("Label").GetComponent<TweenText>().enabled){
			legacyPointButton.GetComponent<TweenScale>().enabled = true;
			if (!legacyPointButton.GetComponent<AudioSource>().isPlaying){
				legacyPointButton.GetComponent<AudioSource>().loop = true;
				legacyPointButton.GetComponent<AudioSource>().Play();
			}
		}else{
			legacyPointButton.GetComponent<TweenScale>().enabled = false;
			legacyPointButton.transform.Find("Label").GetComponent<UILabel>().text = ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyPoint").ToString();
			if (legacyPointButton.GetComponent<AudioSource>().isPlaying){
				legacyPointButton.GetComponent<AudioSource>().loop = false;
			}
		}
	}

	public void RandomPlayerNickname(){
		NewGameData.Instance.StartHero[NowHeroID].RandomNickName();
	}

	public void RandomPlayerHobby(){
		NewGameData.Instance.StartHero[NowHeroID].hobby = ReGameDataController.Instance.reHobbyDataBase[UnityEngine.Random.Range(0,ReGameDataController.Instance.reHobbyDataBase.Count)].name;
	}

	public void RandomPlayerSpe(){
		RandomHeroSpe(NowHeroID);
	}

	/// <summary>
	/// The old bonus data is cleared first so new picks do not stack on earlier ones. The value is
	/// an integer from -2 to 2 + LegacyLevel1, because the upper bound of Random.Range is
	/// exclusive. It is then spread over up to 5 picks.
	/// </summary>
	public void RandomHeroSpe(int heroID){
		NewGameData.Instance.StartHero[heroID].baseSpeAddData.Reset();
		NewGameData.Instance.StartHero[heroID].baseSpeAddValue = UnityEngine.Random.Range(-2,3+ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel1"));
		ManageSpeBuffByValue(NewGameData.Instance.StartHero[heroID].baseSpeAddValue, NewGameData.Instance.StartHero[heroID].baseSpeAddData, 5);
	}

	/// <summary>
	/// attriID comes from the parent object's name ("0" to "4"). Holding LeftShift moves up to 5
	/// points at once. For example, with 3 points left and a value of 18, "+" adds min(3, 5, 2) =
	/// 2, and "-" from 4 removes min(3, 5) = 3, down to the floor of 1.
	/// </summary>
	public void ChangeAttriButtonClicked(GameObject buttonClicked){
		int attriID = int.Parse(buttonClicked.transform.parent.name);
		int addValue = 1;
		if (buttonClicked.name == "+"){ // increase
			if (Input.GetKey(KeyCode.LeftShift) == true){
				addValue = Mathf.Min(NewGameData.Instance.StartHero[NowHeroID].leftAttri, 5, 20 - NewGameData.Instance.StartHero[NowHeroID].baseAttri[attriID]);
			}

			NewGameData.Instance.StartHero[NowHeroID].baseAttri[attriID] += addValue;
			NewGameData.Instance.StartHero[NowHeroID].leftAttri -= addValue;
		}
		else if (buttonClicked.name == "-"){ // decrease
			if (Input.GetKey(KeyCode.LeftShift) == true){
				addValue = Mathf.Min(NewGameData.Instance.StartHero[NowHeroID].baseAttri[attriID] - 1, 5);
			}

			NewGameData.Instance.StartHero[NowHeroID].baseAttri[attriID] -= addValue;
			NewGameData.Instance.StartHero[NowHeroID].leftAttri += addValue;
		}
	}

	/// <summary>
	/// Sets fixed base attributes for both heroes, then splits LegacyLevel0 into free points,
	/// rounding up for hero 0. For example, a level of 3 gives ceil(1.5) = 2 and ceil(1) = 1; a
	/// level of 0 gives 0 to both.
	/// </summary>
	public void ResetPlayerLeftAttri(){
		NewGameData.Instance.StartHero[0].baseAttri = new List<int> { 2, 2, 2, 2, 2 };
		NewGameData.Instance.StartHero[1].baseAttri = new List<int> { 3, 4, 5, 2, 1 };
		for (int i = 0; i < 2; i++){
			NewGameData.Instance.StartHero[i].leftAttri = Mathf.Max(0, Mathf.CeilToInt((ReGameDataController.playerPrefData.playerPrefData.GetInt("LegacyLevel0") - i)/2f));
		}
	}

	/// <summary>
	/// When a save exists, StartButtonSured runs only after the overwrite warning is confirmed.
	/// </summary>
	public void StartButtonClicked(){
		if (File.Exists(gameDataFile)){
			sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("开始新游戏将会覆盖现有的游戏存档，确认继续吗？");
			CallSureMenu("StartButtonSured");
			return;
		}

		StartButtonSured();
	}
	
	public void StartButtonSured(){
		ResetPlayerLeftAttri();
		NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip);
		// The show build skips job selection: it keeps NewGameData across the scene change with
		// normalStart off and goes straight to the black curtain.
		if(ReGameDataController.Instance.Version == Version.SpeShowVersion){
			NewGameData.Instance.normalStart = false;
			DontDestroyOnLoad(NewGameData.Instance.gameObject);
			blackCurtain.SetActive(true);
		}else{
			chooseJob.SetActive(true);
			chooseJob.GetComponent<TweenAlpha>().PlayForward();
			chooseJob.GetComponent<TweenPosition>().PlayForward();
			chooseJob.GetComponent<TweenScale>().PlayForward();
		}
	}

	public void confirmChooseJob(){
		// Keeping the NewGameData object through the scene load is what carries the chosen heroes
		// into the game.
		DontDestroyOnLoad(NewGameData.Instance.gameObject);
		blackCurtain.SetActive(true);
		NGUITools.PlaySound(Resources.Load("Sound/革命军短旋律") as AudioClip);

		GameAnalytics.NewDesignEvent("StartNewGame",1f);
	}

	public void cancelChooseJob(){
		NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.6f);
		chooseJob.GetComponent<TweenAlpha>().PlayReverse();
		chooseJob.GetComponent<TweenPosition>().PlayReverse();
		chooseJob.GetComponent<TweenScale>().PlayReverse();
	}

	public void HeroButtonClicked(GameObject buttonClicked){
		// Button names have the form "PlayerN", and N is the hero index. Clicking the hero that is
		// already selected does nothing.
		if (NowHeroID != int.Parse(buttonClicked.name.Replace("Player",string.Empty)) ){
			NGUITools.PlaySound(Resources.Load("Sound/Paper") as AudioClip);
			NowHeroID = int.Parse(buttonClicked.name.Replace("Player",string.Empty));
			// The selected hero's panel is moved to the front panel at full colour and the other
			// to the back panel, tinted gray. Hero 1 plays the position tweens forward and hero 0
			// plays them back.
			if (NowHeroID == 0){
				player[0].transform.parent = forwardPanel;
				player[0].GetComponent<TweenPosition>().PlayReverse();
				player[0].GetComponent<UIButton>().defaultColor = Color.white;
				player[1].transform.parent = backPanel;
				player[1].GetComponent<TweenPosition>().PlayReverse();
				player[1].GetComponent<UIButton>().defaultColor = Color.gray*1.5f;
			}
			else if (NowHeroID == 1){
				player[0].transform.parent = backPanel;
				player[0].GetComponent<TweenPosition>().PlayForward();
				player[0].GetComponent<UIButton>().defaultColor = Color.gray*1.5f;
				player[1].transform.parent = forwardPanel;
				player[1].GetComponent<TweenPosition>().PlayForward();
				player[1].GetComponent<UIButton>().defaultColor = Color.white;
			}
			for(int i=0;i<2;i++){ // show the dice of the selected hero only
				for (int k = 0; k < player[i].transform.childCount; k++){
					if (player[i].transform.GetChild(k).name.Contains("Random")){
						player[i].transform.GetChild(k).GetComponent<UISprite>().alpha = NowHeroID == i ? 1 : 0;
					}
				}
			}

			// Called after reparenting so NGUI re-resolves which panel draws these widgets.
			NGUITools.MarkParentAsChanged (player[0]);
			NGUITools.MarkParentAsChanged (player[1]);
		}
	}

	public void LoadButtonClicked(){
		// When the saved version differs from the running one, a warning is shown first. The
		// localized text must keep the #SaveVersion# and #GameVersion# tokens, and its literal
		// "\n" sequences are turned into real line breaks.
		if (ReGameDataController.playerPrefData.playerPrefData.GetString("SaveVersion") != ReGameDataController.Instance.VersionNum)
		{
			sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("存档游戏版本与当前游戏版本不符!\\n-存档游戏版本#SaveVersion#\\n-当前游戏版本#GameVersion#\\n可能导致未知错误，请先备份存档再点击确认进行读取！").Replace("#SaveVersion#", ReGameDataController.playerPrefData.playerPrefData.GetString("SaveVersion")).Replace("#GameVersion#", ReGameDataController.Instance.VersionNum).Replace("\\n", "\n");
			CallSureMenu("LoadButtonSured");
		}
		else
		{
			LoadButtonSured();
		}
	}

	public void LoadButtonSured(){
		NGUITools.PlaySound(Resources.Load("Sound/革命军短旋律") as AudioClip);
		// Creates an empty marker object named "LoadGame" that survives the scene change; nothing
		// is attached to it.
		GameObject go = new GameObject("LoadGame");
		DontDestroyOnLoad(go);
		blackCurtain.SetActive(true);
	}

	public void QuitButtonClicked(){
		Application.Quit ();
	}

	public void LoadLoadLevel(){
		UnityEngine.SceneManagement.SceneManager.LoadScene("Load");
	}

	public void DifButtonClicked(GameObject clickedButton){
		Instance.ShowTextOnMouse(LTLocalization.GetText("试玩版暂不开放，敬请期待"),false);
		NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
	}

	/// <summary>
	/// Splits targetValue across pickCount picks, each worth -5..5 in steps of 5-based units. pickCount is at
	/// least ceil(|target|/5) so the value fits, e.g. target 7 needs at least 2 picks.
	/// </summary>
	public void ManageSpeBuffByValue(int targetValue, HeroSpeAddData speAddData, int maxSpeNum){
		int speValue = 5;
		// minNum = ceil(|target|/5) guarantees that the picks can reach the target. For example,
		// target 7 gives 2, so with 2 picks totalCount = 7 + 10 = 17.
		int minNum = (int)Mathf.Ceil(Mathf.Abs(targetValue*1f/speValue));
		int pickCount = UnityEngine.Random.Range(minNum,maxSpeNum+1);
		// Shifting each pick by +5 makes all parts non-negative: the parts sum to target + 5·pickCount,
		// split by random cut points. Subtracting 5 again restores the target sum.
		int totalCount = targetValue + speValue * pickCount;
		List<int> tempList = new List<int>();
		// pickCount - 1 random cut points in [0, totalCount) are kept sorted. When totalCount is
		// 0, every cut is 0.
		for (int i = 0; i < pickCount - 1; ++i)
		{
			tempList.Add(UnityEngine.Random.Range(0,totalCount));
			tempList.Sort();
		}
		tempList.Add(totalCount);
		// Working from the end, each entry becomes the gap to the previous cut, while entry 0
		// keeps its own value. The parts are then non-negative and add up to totalCount. Example:
		// cut 3 gives [3, 17] and then [3, 14].
		for(int i = pickCount-1; i>0; --i)
		{
			tempList[i] -= tempList[i - 1];
		}

		int lft = 0;
		List<int> outList = new List<int>();
		// Removing the shift of 5 gives parts that add up to the target, e.g. [-2, 9]. Any part
		// above 5 is capped, with the excess kept in lft (9 becomes 5, lft = 4). Parts below 5 are
		// listed as able to take more.
		for(int i = 0; i < pickCount; ++i)
		{
			tempList[i] -= speValue;
			if(tempList[i] > speValue)
			{
				lft += tempList[i] - speValue;
				tempList[i] = speValue;
			}
			else if(tempList[i] < speValue)
			{
				outList.Add(i);
			}
		}

		// The excess is handed out one unit at a time to random parts below 5, and a part leaves
		// the list when it reaches 5. In the example, -2 rises to 2, giving [2, 5], which still
		// sums to 7. Because the target is at most 5 × pickCount, there is always room for all of
		// lft.
		while(lft > 0)
		{
			int random = UnityEngine.Random.Range(0, outList.Count);
			tempList[outList[random]]++;
			if(tempList[outList[random]] >= speValue)
			{
				outList.RemoveAt(random);
			}
			lft--;
		}


		// Each part goes to a random bonus type, scaled by that type's speValue from
		// heroSpeDataBase, so two picks can land on the same type and add together.
		for (int i = 0; i < pickCount; ++i)
		{
			int random = UnityEngine.Random.Range(0, Enum.GetValues(typeof(HeroSpeAddDataType)).Length);
			speAddData.heroSpeAddData[random] += tempList[i] * ReGameDataController.Instance.heroSpeDataBase[random].speValue;
		}
	}

	public void NormalStartButtonClicked(GameObject buttonClicked){
		NewGameData.Instance.normalStart = !NewGameData.Instance.normalStart;
		if (NewGameData.Instance.normalStart){
			// The check sprite shows when normalStart is off and is cleared when it is on.
			buttonClicked.GetComponent<UISprite>().spriteName = string.Empty;
		}else{
			buttonClicked.GetComponent<UISprite>().spriteName = "区域难度check";
		}
	}

	public void HardModeButtonClicked(GameObject buttonClicked){
		Instance.ShowTextOnMouse(LTLocalization.GetText("试玩版暂不开放，敬请期待"),false);
		NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
	}

	/// <summary>
	/// These overloads fill in the defaults: empty parameter, no target tag, cancel allowed, no
	/// pause and no picture.
	/// </summary>
	public void CallSureMenu(string fucName){
		CallSureMenu(fucName, string.Empty);
	}

	public void CallSureMenu(string fucName,string param){
		CallSureMenu(fucName, param, string.Empty, true);
	}

	public void CallSureMenu(string fucName,string param,string tagToSendMessage,bool canCancel){
		CallSureMenu(fucName, param, tagToSendMessage, canCancel, false);
	}

	public void CallSureMenu(string fucName,string param,string tagToSendMessage, bool canCancel, string picName){
		CallSureMenu(fucName, param, tagToSendMessage, canCancel, false, picName);
	}

	//Call Menu,param is the function you want to send as param,pause to stop the game
	public void CallSureMenu(string fucName,string param,string tagToSendMessage, bool canCancel, bool pause){
		CallSureMenu(fucName, param, tagToSendMessage, canCancel, pause, string.Empty);
	}

	/// <summary>
	/// Pausing sets timeScale to 0 for the whole game. Awake restores it the next time this menu
	/// loads.
	/// </summary>
	public void CallSureMenu(string fucName,string param,string tagToSendMessage, bool canCancel, bool pause, string picName){
		if (pause)
		{
			Time.timeScale = 0;
		}
		sureMenu.SetActive(true);
		if (picName == string.Empty){
			sureMenu.transform.Find("Pic").GetComponent<UISprite>().alpha = 0; // hide the pic
		}else{
			sureMenu.transform.Find("Pic").GetComponent<UISprite>().alpha = 1;
			sureMenu.transform.Find("Pic").GetComponent<UISprite>().spriteName = picName;
			sureMenu.transform.Find("Pic").GetComponent<UISprite>().MakePixelPerfect();
			sureMenu.transform.Find("Pic").transform.localScale = Vector3.one*0.8f;
		}
		sureMenu.GetComponent<ClickCallFunction>().pause = pause;
		sureMenu.GetComponent<ClickCallFunction>().SetButtonState(true);
		// Playing, resetting and playing again restarts the pop-in from its start even if the
		// tween was already running.
		sureMenu.GetComponent<TweenScale>().PlayForward();
		sureMenu.GetComponent<TweenScale>().ResetToBeginning();
		sureMenu.GetComponent<TweenScale>().PlayForward();
		sureMenu.GetComponent<ClickCallFunction>().fucName = fucName;
		sureMenu.GetComponent<ClickCallFunction>().fucParam = param;
		sureMenu.GetComponent<ClickCallFunction>().tagToSendMessage = tagToSendMessage; //Functions are call to this specified tag
		// Without a cancel button the dialog can only be confirmed; repositioning the grid
		// recentres the buttons that remain.
		sureMenu.transform.Find("ButtonGrid").Find("Cancel").gameObject.SetActive(canCancel);
		sureMenu.transform.Find("ButtonGrid").GetComponent<UIGrid>().repositionNow = true;
		NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip,0.5f);
	}

	public void ResetAllTutorialSured(){
		// Clears the flags "0TutorialFinished" through "98TutorialFinished".
		for (int i=0;i<99;i++){
			ReGameDataController.playerPrefData.playerPrefData.RemoveKey(i.ToString() + "TutorialFinished");
		}
		NGUITools.PlaySound(Resources.Load("Sound/Button/ConfirmButton") as AudioClip);
	}

	/// <summary>
	/// Spawns floating text at the mouse position, converted through the UI camera. The prefab's
	/// DamageTextSource is removed, and its mover and timed destroy are started. The text pops in
	/// at once and begins fading after 1.2 seconds.
	/// </summary>
	public GameObject ShowTextOnMouse(string text, bool needTranslate){
		GameObject go = NGUITools.AddChild(MostAbovePanel, simpleTextPrefab);
		go.GetComponent<UILabel>().text = needTranslate?LTLocalization.GetText(text):text;
		go.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Destroy(go.GetComponent<DamageTextSource>());
		go.GetComponent<AdjustPos>().stopped = false;
		go.GetComponent<DestroyAfterTimeOld>().stopped = false;
		go.GetComponent<TweenScale>().ResetToBeginning();
		go.GetComponent<TweenScale>().PlayForward();
		go.GetComponent<TweenAlpha>().delay = 1.2f;
		go.GetComponent<TweenAlpha>().ResetToBeginning();
		go.GetComponent<TweenAlpha>().PlayForward();

		return go;
	}
}
