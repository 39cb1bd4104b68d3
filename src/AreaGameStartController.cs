/*
 * Runs the loading screen shown when the player enters an area. AreaGameStart resets the weather
 * timers and fades in a black overlay with a loading tip. Update then waits for the overlay to
 * reach full opacity, pauses game time, turns the area controller on, fills a progress bar in
 * unscaled time and waits for a left click. After the click it restores time and fades the overlay
 * out over five seconds. Once a one-second countdown ends and the army has reached playerPoint, it
 * sets up the area (foreground, retreat button, morale, air raids, movement, title, tutorial) and
 * disables itself.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class AreaGameStartController : MonoBehaviour {

	public Transform playerPoint;
	public GameObject forGroundPanel;
	public float startTimer;
	public bool startMouseClicked;
	public float progress;
	public UILabel progressText;
	public UILabel tipText;
	public ProgressAnimController progressAnimController;
	public GameObject localStartBlack;
	public GameObject worldTitle;
	/// <summary>
	/// Set in Awake. With several instances, the one awakened last is returned.
	/// </summary>
	private static AreaGameStartController _instance;

	public static AreaGameStartController Instance
	{
		get{return _instance;}
	}

	void Awake () 
	{
		_instance = this;
	}

	void OnEnable ()
	{
		AreaGameStart ();
	}

	public void AreaGameStart()
	{
		forGroundPanel.SetActive (false);

		// This countdown only runs after the click, in scaled time, so it starts once
		// Time.timeScale is back to 1.
		startTimer = 1;

		EnvironmentController.Instance.nowWeather = EnvironmentController.Instance.weathers [0];
		// The integer overload of Random.Range excludes the max, so this picks 15 to 29.
		EnvironmentController.Instance.weatherChangeTime = Random.Range (15, 30);
		EnvironmentController.Instance.lastWeatherChangeTime = 0;

		ReshowStartBlack ();
	}

	public void ReshowStartBlack()
	{
		startMouseClicked = false;

		localStartBlack.SetActive (true);
		localStartBlack.GetComponent<TweenAlpha> ().duration = 0.5f;
		localStartBlack.GetComponent<TweenAlpha> ().PlayForward ();

		progress = 0;

		progressText.text = string.Empty;

		// CheckVersion builds show a fixed loading text instead of a tip and do not touch the tip
		// show counts.
		if (ReGameDataController.Instance.Version == Version.CheckVersion) 
		{
			tipText.text = "载入中";
		}
		else
		{
			// A tip is available when needGameTime * 3600 is at most the stored TotalGameTime;
			// e.g. needGameTime 2 needs TotalGameTime of at least 7200.
			List<int> availabelTips = new List<int>();
			for(int i=0;i< ReGameDataController.Instance.Tips.Count;i++)
			{
				if(ReGameDataController.Instance.Tips [i].needGameTime * 3600  <= ReGameDataController.playerPrefData.playerPrefData.GetFloat ("TotalGameTime"))
				{
					availabelTips.Add (i);
				}
			}

			int maxTipTime = ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + availabelTips[0]);
			// haveDif stays true only when every available tip has the same show count. If any
			// count differs, the tips at the highest count are dropped below, so less-shown tips
			// are preferred; e.g. counts {tip0:2, tip1:1, tip2:1} leave tip1 and tip2 to choose
			// from.
			bool haveDif = true;
			for(int i=0;i< availabelTips.Count;i++)
			{
				if (ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + availabelTips[i]) != maxTipTime) 
				{
					haveDif = false;
				}
				if (ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + availabelTips[i]) > maxTipTime) 
				{
					maxTipTime = ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + availabelTips[i]);
				}
			}

			if (!haveDif) 
			{
				// Iterates backwards so that removing entries does not skip the next one.
				for(int i= availabelTips.Count -1;i >= 0;i--)
				{
					if (ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + availabelTips[i]) >= maxTipTime) 
					{
						availabelTips.Remove (availabelTips [i]);
					}
				}
			}
				



			int tipIndex = availabelTips [Random.Range (0, availabelTips.Count)];
			tipText.text = LTLocalization.GetText (ReGameDataController.Instance.Tips [tipIndex].text);

			// Persists one more showing of the chosen tip, which feeds the balancing above the
			// next time the overlay is shown.
			ReGameDataController.playerPrefData.playerPrefData.SetKey ("TipIDShowTime" + tipIndex, ReGameDataController.playerPrefData.playerPrefData.GetInt ("TipIDShowTime" + tipIndex) + 1);
		}
	}

	public void PlayStartBlackAnim(float duration)
	{
		localStartBlack.GetComponent<TweenAlpha> ().duration = duration;
		localStartBlack.GetComponent<TweenAlpha> ().ResetToBeginning ();
		localStartBlack.GetComponent<TweenAlpha> ().PlayReverse ();
	}

	void Update () 
	{
		if (startMouseClicked) 
		{
			progressText.gameObject.SetActive (false);
			progressAnimController.gameObject.SetActive (false);
			tipText.gameObject.SetActive (false);
			startTimer -= Time.deltaTime;

			if(startTimer <= 0)
			{
				// True once the army's x is at or past playerPoint's x, minus 0.001. Until then
				// this is rechecked every frame after the timer expires, and the x is snapped
				// exactly onto the point.
				if(playerPoint.position.x - PlayerArmy.Instance.transform.position.x < 0.001f)
				{
					PlayerArmy.Instance.transform.position = new Vector3(playerPoint.position.x,PlayerArmy.Instance.transform.position.y,PlayerArmy.Instance.transform.position.z);
					ReGameController.Instance.nowLocalPoint.GetComponent<TweenPosition> ().PlayReverse ();
					forGroundPanel.SetActive(true);
					forGroundPanel.GetComponent<TweenAlpha>().ResetToBeginning();
					forGroundPanel.GetComponent<TweenAlpha>().PlayForward();

					// The retreat button appears away from point 0, or at point 0 in a test world
					// unless the build is SpeShowVersion.
					if (ReGameController.Instance.worldData.playerPointID != 0 || (ReGameController.Instance.worldData.testVersion &&  ReGameDataController.Instance.Version != Version.SpeShowVersion))
					{
						ReGameController.Instance.retreatButton.SetActive (true);
						ReGameController.Instance.retreatButton.GetComponent<TweenScale> ().ResetToBeginning ();
						ReGameController.Instance.retreatButton.GetComponent<TweenScale> ().PlayForward ();
					} 
						
					if (ReGameController.Instance.worldData.playerPointID != 0) 
					{
						AreaType areaType = ReGameController.Instance.areaTypeData [ReGameController.Instance.worldData.playerPoint.areaType];
						PlayerArmy.Instance.PlayerTalk (areaType.startSearchText [Random.Range (0, areaType.startSearchText.Count)]);
					}
					else if(ReGameDataController.Instance.Version != Version.SpeShowVersion)
					{
						ReGameController.Instance.PlayerTalkAboutTyre ();
					}

					// Every formation member starts the area with the world's resistStrength as
					// morale.
					for (int j = 0; j < RePlayer.Instance.PlayerData.formation.Count; j++) 
					{
						RePlayer.Instance.PlayerData.formation [j].morale = ReGameController.Instance.worldData.resistStrength;
					} 

					// Local event 2 turns on air bombing and schedules its first bomb.
					if(ReGameController.Instance.worldData.playerPoint.speLocalEventID == 2)
					{
						AirBombController.Instance.startBomb = true;
						AirBombController.Instance.ResetNextBombTime ();
					}
						
					AreaGameController.Instance.goButton.SetActive(true);
					// The player stands still at the first local point and starts moving at any
					// other.
					if(ReGameController.Instance.worldData.playerPoint == ReGameController.Instance.worldData.localPoints[0])
					{
						AreaGameController.Instance.PlayerStop();
					}
					else
					{
						AreaGameController.Instance.PlayerGo();
					}

					worldTitle.SetActive (true);
					worldTitle.GetComponent<TweenAlpha> ().ResetToBeginning ();
					worldTitle.GetComponent<TweenAlpha> ().PlayForward ();
					// Point 1 gets a fixed localized title; others combine the map size name and
					// area type name.
					if (ReGameController.Instance.worldData.playerPointID != 1) 
					{
						worldTitle.GetComponent<UILabel> ().text = LTLocalization.GetText(ReGameController.Instance.localSizeData [ReGameController.Instance.worldData.playerPoint.mapSizeID].sizeName)+GlobalData.GetMiddleSpace()+LTLocalization.GetText (ReGameController.Instance.areaTypeData [ReGameController.Instance.worldData.playerPoint.areaType].typeName);
					}
					else
					{
						worldTitle.GetComponent<UILabel> ().text = LTLocalization.GetText("首都近郊");
					}


					// Disabling stops Update, so this setup runs once. Re-enabling calls
					// AreaGameStart again through OnEnable.
					this.enabled = false;

					TutorialController.Instance.ShowTutorialPic (0);
					if(ReGameDataController.Instance.Version == Version.CheckVersion && ReGameController.Instance.worldData.playerPoint == ReGameController.Instance.worldData.localPoints[1])
					{
						PlotController.Instance.PlotHappen (1);
					}

					if (ReGameDataController.Instance.Version == Version.SpeShowVersion) 
					{
						ReGameController.Instance.sureMenu.transform.Find ("Text").GetComponent<UILabel> ().text = LTLocalization.GetText("记住正确的车辙印并点击，可以缩短任务消耗的时间！\n\n(任务消耗的时间越短，卡车受到的损伤越小)");
						ReGameController.Instance.CallSureMenu ("PlayerTalkAboutTyre", string.Empty, string.Empty, false, true, "目标轮胎印");
					}
				}
			}
		}
		else
		{
			// Exact comparison: the progress UI only appears once the overlay sprite is fully
			// opaque.
			if (localStartBlack.GetComponent<UISprite> ().alpha == 1) 
			{
				progressText.gameObject.SetActive (true);
				progressAnimController.gameObject.SetActive (true);
				tipText.gameObject.SetActive (true);
				// The first opaque frame pauses time and hides the map and camp UI. It then
				// enables the area and environment controllers, so later frames fall to the
				// branches below.
				if(!AreaGameController.Instance.enabled)
				{
					Time.timeScale = 0;
					ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha = 0;
					ReGameController.Instance.campObj.SetActive(false);
					ReGameController.Instance.campButtonUI.SetActive(false);
					ReGameController.Instance.mapButton.SetActive(false);
					AreaGameController.Instance.ResetBackgroundAndPickup();
					AreaGameController.Instance.enabled = true;
					EnvironmentController.Instance.enabled = true;
				}

				else if (progress >= 1) 
				{
					// Holding progress above 1 keeps this branch active while waiting for the
					// click.
					progress = 1.01f;
					progressAnimController.progress = progress;
					progressText.text = LTLocalization.GetText ("点击鼠标继续");

					// The overlay fades out with a 5-second tween, while the 1-second startTimer
					// counts down alongside it.
					if (Input.GetMouseButtonDown (0)) {
						startMouseClicked = true;
						Time.timeScale = 1;
						localStartBlack.GetComponent<TweenAlpha> ().duration = 5;
						localStartBlack.GetComponent<TweenAlpha> ().PlayReverse ();

					}
				}
				else
				{
					// RealTime keeps advancing while timeScale is 0; at 0.5 per second the bar
					// fills in about two seconds.
					progress += RealTime.deltaTime*0.5f;
					progressAnimController.progress = progress;
					progressText.text = LTLocalization.GetText ("队员准备中");

					// Fires on the single frame progress crosses 1, because the next frame takes
					// the branch above.
					if (progress >= 1) 
					{
						progressText.GetComponent<TweenScale> ().ResetToBeginning ();
						progressText.GetComponent<TweenScale> ().PlayForward ();
					}
				}
			} 
			else 
			{
				progressText.gameObject.SetActive (false);
				progressAnimController.gameObject.SetActive (false);
				tipText.gameObject.SetActive (false);
			}
		}
	}
}
