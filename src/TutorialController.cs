/*
 * Runs scripted tutorials made of Tutorial steps, which are consumed from the front of each
 * MainTutorial's list. MainTutorialStart checks for blocking UI and finished flags, records the
 * running index in tutorialStarted, pauses the game with timeScale 0 and shows step 0 through
 * ManageNowTutorial. ManageNowTutorial moves the highlighted object under the tutorial UI, sets
 * text and picture, and may invoke a special method or an auto-click. MainTutorialGo puts that
 * object back, removes the step and shows the next one. When no steps remain it stores an
 * "<id>TutorialFinished" flag and restores the area's time scale; tutorialStarted of -1 means none
 * is running.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Tutorial
{
	public string tutorialText;//文字
	public Vector3 tutorialTextPos;//文字位置
	public UIWidget.Pivot pivot;//对齐方式
	public GameObject showUI;//要主要显示的物体
	/// <summary>
	/// When non-empty, ManageNowTutorial looks this name up with GameObject.Find and overwrites
	/// showUI with the result.
	/// </summary>
	public string showUIName;//要主要显示的物体的位置
	public GameObject AutoClick;//自动点击按钮
	/// <summary>
	/// Filled at runtime with showUI's original parent, so the object can be moved back when the
	/// step ends.
	/// </summary>
	public GameObject showUIParent;//要显示的物体父实体
	public bool skipIfCheck=false;//审核版本跳过
	/// <summary>
	/// Name of a method on this component invoked through SendMessage, such as ShowBackup, HideBag
	/// or FocusSelf.
	/// </summary>
	public string callSpeFuc;//特殊功能
	public string showTutorialPicName;//图片
}

[System.Serializable]
public class MainTutorial
{
	public bool hideIfCheck;//审核时不显示
	public bool speFinish;//执行完直接结束教程
	public bool showIfSpeShow;//特殊效果演示版显示教程
	public List<Tutorial> tutorial;//教程序列
}

public class TutorialController : MonoBehaviour {

    public GameObject tutorialUI;//教程界面
    public GameObject tutorialUIText;//字
    public UISprite tutorialCover;
    public UISprite tutorialPic;//教程的图
	public List<MainTutorial> mainTutorial;//主线教程
	/// <summary>
	/// Index into mainTutorial of the running tutorial. MainTutorialStart only starts one while
	/// this is -1.
	/// </summary>
	public int tutorialStarted;//开始主线教程
	public List<GameObject> tutorialPics;//图片提示

	/// <summary>
	/// Seconds after a start during which MainTutorialGo is ignored. The countdown is only reset by
	/// MainTutorialStart, not for each step.
	/// </summary>
	public float nogoTime;
	private float nogoTimeLeft;

	static TutorialController _instance;

	public static TutorialController Instance {
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start () {

	}

	void Update() {
		// Uses unscaled real time because Time.timeScale is 0 while a tutorial runs.
		nogoTimeLeft-=RealTime.deltaTime;
	}
	
	///<summary>开始教程</summary>
	public void MainTutorialStart(int tutorialID)
	{
		// The tutorial is not started, and no flag is set, while any of these is true: another
		// panel is showing, a plot is queued, the check version hides this tutorial, or the
		// confirm menu is visible with non-zero scale.
		if(RePlayer.Instance.speShowPanel.activeInHierarchy||
		NewspaperController.Instance.newspaperUI.activeInHierarchy||
		PlotController.Instance.plotUI.activeInHierarchy||
		ReGameController.Instance.worldData.plotNeedHappen.Count>0||
		ReGameDataController.Instance.Version == Version.CheckVersion && mainTutorial[tutorialID].hideIfCheck||
		ReGameController.Instance.sureMenu.activeInHierarchy&&ReGameController.Instance.sureMenu.transform.localScale!=Vector3.zero)
		{
			return;
		}
        // The special-show version runs only tutorials marked showIfSpeShow.
        if (tutorialStarted == -1 && (ReGameDataController.Instance.Version != Version.SpeShowVersion || mainTutorial[tutorialID].showIfSpeShow))
        {
			if(ReGameDataController.playerPrefData.playerPrefData.ContainsKey(tutorialID+"TutorialFinished"))
			{
				return;
			}
			if(LocalEventController.Instance.stuffUI.activeInHierarchy&&LocalEventController.Instance.stuffUI.GetComponent<UIPanel>().alpha!=0)
			{
				return;
			}
			// Depth 999 keeps the cover above ordinary widgets while the game is frozen.
			tutorialCover.depth=999;
            tutorialStarted = tutorialID;
            Time.timeScale = 0;
			nogoTimeLeft=nogoTime;
            tutorialUI.SetActive(true);
			tutorialUIText.GetComponent<AudioSource>().Play();
			ManageNowTutorial();
		}
	}

	///<summary>显示教程图片</summary>
    public void ShowTutorialPic(int id)
    {
        // Each picture id is shown at most once, tracked by an "<id>TutorialPicShowed" flag. It is
        // never shown in the check or special-show versions.
        if (ReGameDataController.Instance.Version != Version.CheckVersion && ReGameDataController.Instance.Version != Version.SpeShowVersion && !ReGameDataController.playerPrefData.playerPrefData.ContainsKey(id + "TutorialPicShowed"))
        {
            tutorialPics[id].SetActive(true);
            ReGameDataController.playerPrefData.playerPrefData.SetKey(id + "TutorialPicShowed",true.ToString());
        }
    }

	///<summary>教程进入下一个</summary>
	public void MainTutorialGo()
	{
		if(nogoTimeLeft>0)
		{
			return;
		}
		tutorialUIText.GetComponent<AudioSource>().Play();
		// The current step's highlighted object returns to the parent recorded in
		// ManageNowTutorial before the step is dropped.
		if(mainTutorial[tutorialStarted].tutorial[0].showUI!=null)
		{
			mainTutorial[tutorialStarted].tutorial[0].showUI.transform.parent=mainTutorial[tutorialStarted].tutorial[0].showUIParent.transform;
			NGUITools.MarkParentAsChanged(mainTutorial[tutorialStarted].tutorial[0].showUI);
		}
		// With speFinish, the tutorial closes after its current step without writing the finished
		// flag or hiding the picture.
		if(!mainTutorial[tutorialStarted].speFinish)
		{
			mainTutorial[tutorialStarted].tutorial.Remove(mainTutorial[tutorialStarted].tutorial[0]);
			// In the check version, steps marked skipIfCheck are dropped here so they are never
			// displayed.
			while(mainTutorial[tutorialStarted].tutorial.Count>0&&
			ReGameDataController.Instance.Version==Version.CheckVersion&&mainTutorial[tutorialStarted].tutorial[0].skipIfCheck)
			{
				mainTutorial[tutorialStarted].tutorial.Remove(mainTutorial[tutorialStarted].tutorial[0]);
			}
			if(mainTutorial[tutorialStarted].tutorial.Count>0)
			{
				ManageNowTutorial();
			}else
			{
				ReGameDataController.playerPrefData.playerPrefData.SetKey(tutorialStarted+"TutorialFinished","1");
				tutorialUI.SetActive(false);
				tutorialStarted = -1;
				// Restores the area's chosen time scale instead of 1.
				Time.timeScale = AreaGameController.Instance.nowTimeScale;
				tutorialPic.GetComponent<TweenAlpha>().enabled=false;
				tutorialPic.GetComponent<UISprite>().alpha=0;
			}
		}else
		{
			tutorialUI.SetActive(false);
			tutorialStarted = -1;
			Time.timeScale = AreaGameController.Instance.nowTimeScale;
		}
	}

	///<summary>管理当前教程</summary>
	void ManageNowTutorial()
	{
		// Runs every time a step becomes step 0. It works only on tutorial[0] of the running
		// tutorial.
		if(mainTutorial[tutorialStarted].tutorial[0].showUIName!=null&&mainTutorial[tutorialStarted].tutorial[0].showUIName!=string.Empty)
		{
			mainTutorial[tutorialStarted].tutorial[0].showUI=GameObject.Find(mainTutorial[tutorialStarted].tutorial[0].showUIName);
		}
		if(mainTutorial[tutorialStarted].tutorial[0].showUI!=null)
		{
			// The original parent must be saved before reparenting, because MainTutorialGo and
			// SkipButtonClicked read it to move the object back.
			mainTutorial[tutorialStarted].tutorial[0].showUIParent=mainTutorial[tutorialStarted].tutorial[0].showUI.transform.parent.gameObject;

			mainTutorial[tutorialStarted].tutorial[0].showUI.transform.parent=tutorialUI.transform;
			NGUITools.MarkParentAsChanged(mainTutorial[tutorialStarted].tutorial[0].showUI);
		}
		tutorialUIText.GetComponent<UILabel>().pivot=mainTutorial[tutorialStarted].tutorial[0].pivot;
		// "[000000]" is NGUI colour markup for black. Literal backslash-n sequences in the
		// localized text become real line breaks.
		tutorialUIText.GetComponent<UILabel>().text="[000000]"+LTLocalization.GetText(mainTutorial[tutorialStarted].tutorial[0].tutorialText).Replace("\\n","\n");
		tutorialUIText.transform.localPosition=mainTutorial[tutorialStarted].tutorial[0].tutorialTextPos;
		tutorialUIText.GetComponent<TweenScale>().ResetToBeginning();
		tutorialUIText.GetComponent<TweenScale>().PlayForward();
		if(mainTutorial[tutorialStarted].tutorial[0].callSpeFuc!=string.Empty)
		{
			SendMessage(mainTutorial[tutorialStarted].tutorial[0].callSpeFuc);
		}
		if(mainTutorial[tutorialStarted].tutorial[0].AutoClick!=null)
		{
			mainTutorial[tutorialStarted].tutorial[0].AutoClick.SendMessage("OnClick");
		}
		// The picture fades in again only when the sprite changes or it is not fully visible, so
		// consecutive steps with the same picture do not flicker.
		if(mainTutorial[tutorialStarted].tutorial[0].showTutorialPicName!=string.Empty)
		{
			if(tutorialPic.spriteName!=mainTutorial[tutorialStarted].tutorial[0].showTutorialPicName||tutorialPic.alpha<1)
			{
				tutorialPic.spriteName=mainTutorial[tutorialStarted].tutorial[0].showTutorialPicName;
				tutorialPic.MakePixelPerfect();
				tutorialPic.transform.localScale=Vector3.one*0.8f;
				tutorialPic.GetComponent<TweenAlpha>().ResetToBeginning();
				tutorialPic.GetComponent<TweenAlpha>().PlayForward();
			}
		}else if(tutorialPic.GetComponent<UISprite>().alpha>0||tutorialPic.GetComponent<TweenAlpha>().isActiveAndEnabled&&tutorialPic.GetComponent<TweenAlpha>().direction==AnimationOrTween.Direction.Forward)
		{
			tutorialPic.GetComponent<TweenAlpha>().PlayReverse();
		}
	}

	///<summary>按跳过被点击</summary>
	public void SkipButtonClicked()
	{
		// Skipping marks the tutorial finished, unlike the speFinish path in MainTutorialGo.
		if(mainTutorial[tutorialStarted].tutorial[0].showUI!=null)
		{
			mainTutorial[tutorialStarted].tutorial[0].showUI.transform.parent=mainTutorial[tutorialStarted].tutorial[0].showUIParent.transform;
			NGUITools.MarkParentAsChanged(mainTutorial[tutorialStarted].tutorial[0].showUI);
		}
		ReGameDataController.playerPrefData.playerPrefData.SetKey(tutorialStarted+"TutorialFinished","1");
		tutorialStarted = -1;
		tutorialUI.SetActive(false);
		Time.timeScale = AreaGameController.Instance.nowTimeScale;
	}
	
	///<summary>重置所有教程</summary>
	public void ResetAllTutorial()
	{
		// Removes the finished flag for every index so MainTutorialStart will accept them again.
		// The "TutorialPicShowed" flags are left in place.
		for(int i=0;i<mainTutorial.Count;i++)
		{
			ReGameDataController.playerPrefData.playerPrefData.RemoveKey(i+"TutorialFinished");
		}
	}

	///<summary>显示助手被点击</summary>
	public void ShowBackup()
	{
		if(!HeroList.Instance.backupGrid.activeInHierarchy)
		{
			HeroList.Instance.ShowBackupButtonClicked();
		}
	}

	///<summary>关闭背包被点击</summary>
	public void HideBag()
	{
		RePlayer.Instance.UnshowBagUI();
	}

	///<summary>定位到自身</summary>
	public void FocusSelf()
	{
		MapController.Instance.PlayerPosButtonClicked();
	}

	///<summary>定位到任务1目标点</summary>
	public void FocusMission1Target()
	{
		// Looks the mission up by name twice, once for its target point and once for its source
		// type, which indexes the colour table.
		MapController.Instance.tweenFocusTarget=ReGameController.Instance.GetMission("秘密基地").targetPoint;
		MapController.Instance.tweenFocusColor=RePrefabController.Instance.MissionColor[(int)ReGameController.Instance.GetMission("秘密基地").missionSourceType];
	}

	///<summary>显示临时仓库</summary>
	public void ShowTempList()
	{
		if(!TempListController.Instance.tempListShow)
		{
			TempListController.Instance.TempListButtonClicked();
		}
	}
}
