/*
 * Queues, plays and closes scripted dialogue scenes. PlotHappen adds a plot ID to
 * worldData.plotNeedHappen, and Update starts the oldest queued ID once no blocking UI is open.
 * PlotRealHappen copies the Plot, resets the dialogue UI, slows Time.timeScale to 0.02 and shows
 * the first line. Each later PlotGo call, from Space, auto-skip, ScreenBlackFinished or
 * PlotRealHappen, either finishes the typing text, shows the next talk, or closes the scene after
 * the last talk. Talks and plot ends can name methods of this GameObject by string, and these are
 * run through SendMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;

public class PlotController : MonoBehaviour {
	public GameObject plotUI;
	public GameObject plotText;
	/// <summary>
	/// The playing plot. PlotGo removes talks from the front of its plotTalks list.
	/// </summary>
	public Plot nowPlot=null;
	/// <summary>
	/// Set by PlotGo when it shows the last talk, so that the next PlotGo closes the scene.
	/// </summary>
	bool finishPlot=false;
	
	public GameObject skipButton;
	public bool skipPlot=false;
	/// <summary>
	/// Seconds of real time between automatic PlotGo calls while skipPlot is on. Update restores it
	/// to 0.05 after each call.
	/// </summary>
	public float skipTime=0.05f;
	
	/// <summary>
	/// Spine portrait objects for each side. Each object's name holds its speaker name, and PlotGo
	/// compares that name to decide whether to rebuild the portrait.
	/// </summary>
	public GameObject LeftFace=null;	
	public GameObject RightFace=null;	
	public GameObject LeftScreen;	
	public GameObject RightScreen;	
	
	/// <summary>
	/// Real seconds during which PlotGo returns at once. ShowTalkArrow sets it to 0.15, and Update
	/// counts it down to 0.
	/// </summary>
	float noPlotGoTime = 0;

	static PlotController _instance;
	public static PlotController Instance {
		get { return _instance; }
	}
	void Awake()
    {
        _instance = this;  
    } 
	/// <summary>
	/// Timing uses RealTime.deltaTime because Time.timeScale is 0.02 while a plot plays.
	/// </summary>
	void Update () {		
		// Input counts only while the dialogue UI is open and the ScreenBlack overlay is fully
		// clear, so a fade cannot be skipped by pressing keys.
		if (plotUI.activeInHierarchy && plotUI.transform.Find("ScreenBlack").GetComponent<UISprite>().alpha<=0) {
			// Auto-skip also clears noPlotGoTime every frame, so the arrow delay never blocks it.
			if (skipPlot) {
				noPlotGoTime = 0;
				// At 60 fps, 0.05 s lasts about three frames, so the scene advances roughly every
				// third frame.
				skipTime -= RealTime.deltaTime;
				if (skipTime<=0) {
					skipTime = 0.05f;
					PlotGo();
				}
			}else if(Input.GetKeyDown(KeyCode.Space)){
				PlotGo();
			}
		}	
		if (noPlotGoTime>0) {
			noPlotGoTime -= RealTime.deltaTime;
		}else{
			noPlotGoTime = 0;
		}
		
		//检测剧情行为出发
		if (ReGameController.Instance.HaveNoSpeUI() && !MapController.Instance.govArmyNeedMove) {
			// A queued plot starts only when no special UI is open, no government army move is
			// pending and no gamble cover is showing. Only one plot starts per frame, always the
			// head of the queue.
			if (!(GambleController.Instance != null && GambleController.Instance.Cover.activeInHierarchy)) {
				if (ReGameController.Instance.worldData.plotNeedHappen.Count>0) {
					PlotRealHappen(ReGameController.Instance.worldData.plotNeedHappen[0]);
					ReGameController.Instance.worldData.plotNeedHappen.Remove(ReGameController.Instance.worldData.plotNeedHappen[0]);
				}
			}
		}
	}

	/// <summary>
	/// Changes the autoSelfSpeak text of the current local event. StopAutoSelfSpeak clears it.
	/// </summary>
	public void ChangeAutoSelfSpeak (string text) {
		LocalEventController.Instance.nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = text;
	}
	public void StopAutoSelfSpeak () {
		LocalEventController.Instance.nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = string.Empty;
	}

	/// <summary>
	/// int.Parse throws if plotID is not an integer string.
	/// </summary>
	public void PlotHappen (string plotID) {
		PlotHappen(int.Parse(plotID));
	}
	public void PlotHappen (int plotID) {
		// A plot ID is queued only once, and nothing is queued in SpeShowVersion.
		if (!ReGameController.Instance.worldData.plotNeedHappen.Contains(plotID) && ReGameDataController.Instance.Version!=Version.SpeShowVersion) {
			ReGameController.Instance.worldData.plotNeedHappen.Add(plotID);
		}
	}
	/// <summary>
	/// Skips the sound for plot 0. Picks the CheckPlots table in CheckVersion and the Plots table
	/// otherwise.
	/// </summary>
	public void PlotRealHappen (int plotID) {
		if (plotID!=0) {
			NGUITools.PlaySound(Resources.Load("Sound/Event") as AudioClip,0.6f);
		}
		ReGameController.Instance.ShowBlack(true,0.9f);
		plotUI.SetActive(true);
		nowPlot = ReGameDataController.Instance.Version==Version.CheckVersion?(Plot)ReGameDataController.Instance.CheckPlots[plotID].Clone():(Plot)ReGameDataController.Instance.Plots[plotID].Clone();
		finishPlot = false;
		// Finishing both typewriters and destroying both faces first stops the previous scene's
		// text and portraits from carrying over.
		plotText.GetComponent<TypewriterEffect>().Finish();
		plotUI.transform.Find("SpeakAside").Find("TalkText").GetComponent<TypewriterEffect>().Finish();
		noPlotGoTime = 0;
		plotUI.transform.Find("TalkBack").GetComponent<UISprite>().alpha = 0;
		Destroy(LeftFace);
		LeftFace = null;
		Destroy(RightFace);
		RightFace = null;
		plotUI.transform.Find("BackPic").GetComponent<UISprite>().alpha = 0;
		plotUI.transform.Find("BackPic").GetComponent<TweenAlpha>().enabled = false;
		LeftScreen.SetActive(false);
		RightScreen.SetActive(false);
		// The skip button appears only for plots already recorded as seen, through the PlotSeen
		// key that PlotGo writes on close.
		if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("PlotSeen" + nowPlot.ID)) {
			skipButton.SetActive(true);
		}else{
			skipButton.SetActive(false);
		}
		Time.timeScale = 0.02f;
		PlotGo();
	}
	
	/// <summary>
	/// Each PlotUnlockBuilding method unlocks one building index. Some also regenerate the
	/// missions, diplomacy, telephone or shop items that depend on it. Plot data reaches these
	/// methods by name through SendMessage.
	/// </summary>
	public void PlotUnlockBuilding1 () {
		ReGameController.Instance.UnlockBuilding(0);
		ReGameController.Instance.RegenerateSimpleMission();
	}
	
	public void PlotUnlockBuilding2 () {
		ReGameController.Instance.UnlockBuilding(6);
		ReGameController.Instance.worldData.diplomacyForceData[1].unlocked=true;
		ReGameController.Instance.RegenerateDiplomacyMissionAndRequire();
		ReGameController.Instance.RegenerateTelephoneItem();
	}
	public void PlotUnlockBuilding3 () {
		ReGameController.Instance.UnlockBuilding(2);
	}
	public void PlotUnlockBuilding4 () {
		ReGameController.Instance.UnlockBuilding(1);
	}
	public void PlotUnlockBuilding5 () {
		ReGameController.Instance.UnlockBuilding(8);
	}
	public void PlotUnlockBuilding6 () {
		ReGameController.Instance.UnlockBuilding(4);
		ReGameController.Instance.RegenerateShopitem();
	}
	public void PlotUnlockBuilding7 () {
		ReGameController.Instance.UnlockBuilding(5);
	}

	/// <summary>
	/// Fades to black over 0.5 s when skipping and 2.5 s otherwise.
	/// </summary>
	public void ScreenBlack () {
		plotUI.transform.Find("ScreenBlack").GetComponent<TweenAlpha>().duration=skipPlot?0.5f:2.5f;
		plotUI.transform.Find("ScreenBlack").GetComponent<TweenAlpha>().PlayForward();
	}
	/// <summary>
	/// Acts only at the end of the fade to black (alpha above 0.5). It then fades back over 1 s and
	/// advances. The end of that reverse fade leaves alpha near 0, so this method does nothing
	/// then.
	/// </summary>
	public void ScreenBlackFinished () {
		if (plotUI.transform.Find("ScreenBlack").GetComponent<UISprite>().alpha>0.5f) {
			plotUI.transform.Find("ScreenBlack").GetComponent<TweenAlpha>().duration=1;
			plotUI.transform.Find("ScreenBlack").GetComponent<TweenAlpha>().PlayReverse();
			PlotGo();
		}
	}	
	
	/// <summary>
	/// Advances the scene one step. First it picks the name label and arrow for the side of the
	/// head talk. The left pair is used when faceLeft is true, and the pair is swapped otherwise.
	/// </summary>
	public void PlotGo () {
		GameObject faceName, faceName1, faceNameAside, faceNameAside1;
		if (nowPlot.plotTalks[0].faceLeft) {
			faceName = plotUI.transform.Find("TalkBack").Find("Name").gameObject;
			faceName1 = plotUI.transform.Find("TalkBack").Find("Name1").gameObject;
			faceNameAside = plotUI.transform.Find("TalkBack").Find("Arrow").gameObject;
			faceNameAside1 = plotUI.transform.Find("TalkBack").Find("Arrow1").gameObject;
		}else {
			faceName = plotUI.transform.Find("TalkBack").Find("Name1").gameObject;
			faceName1 = plotUI.transform.Find("TalkBack").Find("Name").gameObject;
			faceNameAside = plotUI.transform.Find("TalkBack").Find("Arrow1").gameObject;
			faceNameAside1 = plotUI.transform.Find("TalkBack").Find("Arrow").gameObject;
		}
		GameObject faceNameSpeakAside = plotUI.transform.Find("SpeakAside").Find("TalkText").gameObject;
		
		// Calls that come inside the 0.15 s arrow window set by ShowTalkArrow do nothing.
		if (noPlotGoTime > 0) {
			return;
		}
		noPlotGoTime = 0;
		// A first press while text is still typing only completes the text. The next press moves
		// on.
		if (plotText.GetComponent<TypewriterEffect>().isActive) {
			NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip,0.4f);
			plotText.GetComponent<TypewriterEffect>().Finish();
		}else if(faceNameSpeakAside.GetComponent<TypewriterEffect>().isActive){
			NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip,0.4f);
			faceNameSpeakAside.GetComponent<TypewriterEffect>().Finish();
		}else if(finishPlot){
			if (nowPlot.plotEndFuc != string.Empty) {
				SendMessage(nowPlot.plotEndFuc);
			}
			if (skipPlot) {
				SkipButtonClicked();
			}
			if (nowPlot.plotEndFuc != "GameTotalEnd") {
				ReGameController.Instance.ShowBlack(false);
				plotUI.SetActive(false);
			}
			Time.timeScale = 1;
			ReGameController.Instance.worldData.plotHappened.Add(nowPlot.ID);
			//判断观看过
			ReGameDataController.playerPrefData.playerPrefData.SetKey("PlotSeen"+nowPlot.ID,"1");
			//判断音乐
			ReBGMController.Instance.SetPlotBgm(-1);
		}else if(nowPlot!=null) {					
			// Speakers in this list also get a screen overlay on their side.
			List<string> specialFace= new List<string>(){"法官", "总部联络员"};

			NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip,0.7f);
			
			// One speaker name is mapped to another name for portrait and talk-sound loading. The
			// portrait object still keeps the name from the data.
			string faceName0 = nowPlot.plotTalks[0].faceName;
			if(faceName0=="神秘男子"){
				faceName0 = "王子";
			}
			// 旁白 talks use the SpeakAside box with no portraits. All other talks use the side
			// portrait and the TalkBack box.
			if (nowPlot.plotTalks[0].faceName!="旁白") {
				if (nowPlot.plotTalks[0].faceLeft) {
					// The portrait is rebuilt only when it is missing or its name differs, so
					// consecutive lines by one speaker keep the same object.
					if (LeftFace==null || LeftFace.name!=faceName0) {
						Destroy(LeftFace);
						LeftFace = NGUITools.AddChild(plotUI, Resources.Load("角色立绘/"+faceName0) as GameObject);		
						LeftFace.name = nowPlot.plotTalks[0].faceName;
						// Scale 90. The left portrait is mirrored by the -1 on x, and the two
						// sides sit at x = -700 and x = 700.
						LeftFace.transform.localScale = new Vector3(-1,1,1)*90;
						LeftFace.transform.localPosition = new Vector3(-700,-560,0);
					}
					// The talk's feeling names the Spine animation, and an empty feeling falls
					// back to "idle".
					LeftFace.GetComponent<SkeletonAnimation>().AnimationName = nowPlot.plotTalks[0].feeling==string.Empty?"idle":nowPlot.plotTalks[0].feeling;
					AreaGameController.SetSkeletonColor(LeftFace.GetComponent<SkeletonAnimation>().skeleton, Color.white);
					// The speaker is drawn white and the other side grey*0.6. The same character
					// on both sides loses the older copy.
					if (RightFace!=null) {
						if (LeftFace.name==RightFace.name) {
							Destroy(RightFace);
						}else{
							AreaGameController.SetSkeletonColor(RightFace.GetComponent<SkeletonAnimation>().skeleton, Color.grey*0.6f);
						}
					}						
				}else{
					if (RightFace==null || RightFace.name!=faceName0) {
						Destroy(RightFace);
						RightFace = NGUITools.AddChild(plotUI, Resources.Load("角色立绘/"+faceName0) as GameObject);
						RightFace.name = nowPlot.plotTalks[0].faceName;
						RightFace.transform.localScale = new Vector3(1,1,1)*90;
						RightFace.transform.localPosition = new Vector3(700,-560,0);
					}
					RightFace.GetComponent<SkeletonAnimation>().AnimationName = nowPlot.plotTalks[0].feeling==string.Empty?"idle":nowPlot.plotTalks[0].feeling;
					AreaGameController.SetSkeletonColor(RightFace.GetComponent<SkeletonAnimation>().skeleton, Color.white);
					if (LeftFace!=null) {
						if (LeftFace.name==RightFace.name) {
							Destroy(LeftFace);
						}else{
							AreaGameController.SetSkeletonColor(LeftFace.GetComponent<SkeletonAnimation>().skeleton, Color.grey*0.6f);
						}
					}						
				}
				//屏幕
				if (LeftFace!=null && specialFace.Contains(LeftFace.name)) {
					// The screen overlay is tinted white on the speaking side and grey on the
					// other side.
					LeftScreen.SetActive(true);
					AreaGameController.SetSkeletonColor(LeftScreen.GetComponent<SkeletonAnimation>().skeleton
					                                 ,
					                                 nowPlot.plotTalks[0].faceLeft?Color.white:Color.grey*0.6f);
				}else{
					LeftScreen.SetActive(false);
				}
				if (RightFace!=null && specialFace.Contains(RightFace.name)) {
					RightScreen.SetActive(true);
					AreaGameController.SetSkeletonColor(RightScreen.GetComponent<SkeletonAnimation>().skeleton
					                                 ,
					                                 nowPlot.plotTalks[0].faceLeft?Color.grey*0.6f:Color.white);
				}else{
					RightScreen.SetActive(false);
				}
				
				//剧情
				faceName.SetActive(true);
				faceName.GetComponent<UILabel>().text = LTLocalization.GetText(nowPlot.plotTalks[0].faceName);
				faceName1.SetActive(false);
				// The text is localized first, and literal backslash-n sequences are then turned
				// into real newlines.
				plotText.GetComponent<UILabel>().text = LTLocalization.GetText(nowPlot.plotTalks[0].text).Replace(@"\n","\n");
				// The box starts at x = -120 or x = 120 depending on the side. Setting to.x equal
				// to from.x makes the tween move only on y.
				plotText.transform.parent.GetComponent<TweenPosition>().from = new Vector3(nowPlot.plotTalks[0].faceLeft?-120:120,plotText.transform.parent.GetComponent<TweenPosition>().from.y,0);
				plotText.transform.parent.GetComponent<TweenPosition>().to = new Vector3(plotText.transform.parent.GetComponent<TweenPosition>().from.x,plotText.transform.parent.GetComponent<TweenPosition>().to.y,0);
				// Restarts the typewriter on the new text, with the speaker's talk sound as its
				// clip.
				plotText.GetComponent<TypewriterEffect>().ResetToBeginning();
				plotText.GetComponent<AudioSource>().clip = Resources.Load("Sound/TalkSound/"+faceName0) as AudioClip;
				// PlayForward, then ResetToBeginning, then PlayForward restarts each tween from
				// its start even if it was mid-play.
				plotText.transform.parent.GetComponent<TweenAlpha>().PlayForward();
				plotText.transform.parent.GetComponent<TweenAlpha>().ResetToBeginning();
				plotText.transform.parent.GetComponent<TweenAlpha>().PlayForward();
				plotText.transform.parent.GetComponent<TweenPosition>().PlayForward();
				plotText.transform.parent.GetComponent<TweenPosition>().ResetToBeginning();		
				plotText.transform.parent.GetComponent<TweenPosition>().PlayForward();
				
				// Hides the SpeakAside box while a portrait line is shown.
				faceNameSpeakAside.transform.parent.GetComponent<TweenAlpha>().PlayReverse();
				faceNameSpeakAside.transform.parent.GetComponent<TweenPosition>().PlayReverse();
				
				faceNameAside.SetActive(true);
				faceNameAside1.SetActive(false);
			}else{
				// A narration line removes both portraits and screens and hides the dialogue box,
				// then types into SpeakAside instead.
				Destroy(LeftFace);
				LeftFace = null;
				Destroy(RightFace);
				RightFace = null;
				LeftScreen.SetActive(false);
				RightScreen.SetActive(false);
				
				plotText.transform.parent.GetComponent<TweenAlpha>().PlayReverse();
				plotText.transform.parent.GetComponent<TweenPosition>().PlayReverse();

				faceNameSpeakAside.GetComponent<UILabel>().text = LTLocalization.GetText(nowPlot.plotTalks[0].text).Replace(@"\n","\n");
				plotText.transform.parent.GetComponent<TweenPosition>().from = new Vector3(0,plotText.transform.parent.GetComponent<TweenPosition>().from.y,0);
				plotText.transform.parent.GetComponent<TweenPosition>().to = new Vector3(plotText.transform.parent.GetComponent<TweenPosition>().from.x,plotText.transform.parent.GetComponent<TweenPosition>().to.y,0);
				faceNameSpeakAside.GetComponent<TypewriterEffect>().ResetToBeginning();
				faceNameSpeakAside.GetComponent<AudioSource>().clip = Resources.Load("Sound/TalkSound/"+nowPlot.plotTalks[0].faceName) as AudioClip;
				faceNameSpeakAside.transform.parent.GetComponent<TweenAlpha>().PlayForward();
				faceNameSpeakAside.transform.parent.GetComponent<TweenAlpha>().ResetToBeginning();
				faceNameSpeakAside.transform.parent.GetComponent<TweenAlpha>().PlayForward();
				faceNameSpeakAside.transform.parent.GetComponent<TweenPosition>().PlayForward();
				faceNameSpeakAside.transform.parent.GetComponent<TweenPosition>().ResetToBeginning();		
				faceNameSpeakAside.transform.parent.GetComponent<TweenPosition>().PlayForward();
			}
			//背景
			if (nowPlot.plotTalks[0].backPic!=string.Empty) {
				// A backPic of "close" fades the background out. Any other non-empty name fades in
				// that sprite, and an empty name leaves the background as it is.
				if (nowPlot.plotTalks[0].backPic=="close") {
					plotUI.transform.Find("BackPic").GetComponent<TweenAlpha>().PlayReverse();
				}else{
					plotUI.transform.Find("BackPic").GetComponent<TweenAlpha>().PlayForward();					
					plotUI.transform.Find("BackPic").GetComponent<UISprite>().spriteName = nowPlot.plotTalks[0].backPic;
					plotUI.transform.Find("BackPic").GetComponent<UISprite>().MakePixelPerfect();
				}
			}
			//函数
			if (nowPlot.plotTalks[0].fuc!=string.Empty) {
				// Runs the talk's named method on this GameObject, with no arguments.
				SendMessage(nowPlot.plotTalks[0].fuc);
			}
			//BGM
			if (nowPlot.plotTalks[0].bgm!=string.Empty) {
				// bgm must be an integer string, or int.Parse throws.
				ReBGMController.Instance.SetPlotBgm(int.Parse(nowPlot.plotTalks[0].bgm));
			}
			//音效
			if (nowPlot.plotTalks[0].sound!=string.Empty) {
				NGUITools.PlaySound(Resources.Load("Sound/"+nowPlot.plotTalks[0].sound)as AudioClip);
			}

			// The last talk is never removed, only flagged. With 3 talks, calls 1 and 2 remove
			// talks, call 3 shows the last talk and sets finishPlot, and call 4 closes the scene.
			if (nowPlot.plotTalks.Count>1) {
				nowPlot.plotTalks.Remove(nowPlot.plotTalks[0]);
			}else if (nowPlot.plotTalks.Count==1) {
				finishPlot=true;
			}
			// The next arrows stay hidden until RealShowTalkArrow shows them again.
			plotUI.transform.Find("TalkBack").Find("Next").gameObject.SetActive(false);
			plotUI.transform.Find("SpeakAside").Find("Next").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Shows the next arrows after 0.15 real seconds and blocks PlotGo for the same time. Real-time
	/// waiting is needed because timeScale is 0.02.
	/// </summary>
	public void ShowTalkArrow () {
		StartCoroutine(RealShowTalkArrow(0.15f));
		noPlotGoTime = 0.15f;
	}
	IEnumerator RealShowTalkArrow(float time) {
		yield return new WaitForSecondsRealtime(time);
		plotUI.transform.Find("TalkBack").Find("Next").gameObject.SetActive(true);
		plotUI.transform.Find("SpeakAside").Find("Next").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Removes the right portrait. HideSelfFace does the same for the left one.
	/// </summary>
	public void HideOtherFace () {
		Destroy(RightFace);
		RightFace = null;
	}
	public void HideSelfFace () {
		Destroy(LeftFace);
		LeftFace = null;
	}

	/// <summary>
	/// Shakes the camera with strength 3 by default and plays the shock sound.
	/// </summary>
	public void PlotShock () {
		PlotShock(3);
	}
	public void PlotShock (int shakeValue) {
		ShakeCam.Instance.StartShake (shakeValue,true);
		NGUITools.PlaySound(Resources.Load("Sound/PlotShock") as AudioClip);
	}
	/// <summary>
	/// Toggles skip. The button's default colour becomes its pressed colour while skip is on and
	/// white otherwise.
	/// </summary>
	public void SkipButtonClicked () {
		skipPlot = !skipPlot;
		skipButton.transform.GetComponent<UIButton>().defaultColor = skipPlot?skipButton.transform.GetComponent<UIButton>().pressed:Color.white;
	}

	/// <summary>
	/// Makes the current event's NPC say a fixed line and also stores that line as the event's
	/// autoSelfSpeak.
	/// </summary>
	void StrangeChefFinish () {
		string spText = "请认准“壮壮鲜肉”，品质保证...嘿嘿嘿";
		LocalEventController.Instance.NpcTalk(spText);
		LocalEventController.Instance.nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = spText;
	}
	
	
	/// <summary>
	/// Sets forceColor to 1.0 for the current indoor scene's data entry.
	/// </summary>
	public void OpenRoomLight () {
		RoomController.Instance.indoorSceneData[RoomController.Instance.indoorSceneSetting.indoorSceneID].forceColor = 1.0f;
	}
}
