/*
 * Switches between the camp view and the world map when the map button is clicked, unless a
 * tutorial check intercepts the click. Awake stores the component in a static field that Instance
 * returns. The click handler flips the map panel's alpha and the camp object's active state, then
 * updates the hero list, the button sprite and the MapController focus fields that
 * MapController.Update reads on a later frame.
 */
using System;
using UnityEngine;

public class MapButtonFuc : MonoBehaviour
{
	private void Awake()
	{
		MapButtonFuc._instance = this;
	}

	public void MapButtonClicked()
	{
		// Outside SpeShowVersion, a player whose car hero count is below carHeroPosUnlockNum and
		// who has no tutorial-40 key is sent to tutorial 40 instead; 40 + "TutorialFinished"
		// builds the same key that is written below.
		if (ReGameDataController.Instance.Version != Version.SpeShowVersion && RePlayer.Instance.PlayerData.carData.CountCarHeroNum() < RePlayer.Instance.PlayerData.carHeroPosUnlockNum && !ReGameDataController.playerPrefData.playerPrefData.ContainsKey(40 + "TutorialFinished"))
		{
			TutorialController.Instance.MainTutorialStart(40);
			return;
		}
		// Getting past the check marks tutorial 40 as finished, so later clicks skip it even if
		// the hero count drops again.
		ReGameDataController.playerPrefData.playerPrefData.SetKey("40TutorialFinished", 1);
		// Alpha works as a two-state flag: any nonzero value becomes 0, and 0 becomes 1.
		ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha = ((ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha != 0f) ? 0f : 1f);
		ReGameController.Instance.campObj.SetActive(!ReGameController.Instance.campObj.activeInHierarchy);
		HeroList.Instance.gameObject.SetActive(ReGameController.Instance.campObj.activeInHierarchy);
		NGUITools.PlaySound(Resources.Load("Sound/Paper") as AudioClip, 0.7f);
		// A hidden camp means the map is now showing, so setting tweenFocusTarget makes
		// MapController.Update zoom to the player's point.
		if (!ReGameController.Instance.campObj.activeInHierarchy)
		{
			MapController.Instance.tweenFocusTarget = ReGameController.Instance.worldData.playerPoint;
			MapController.Instance.tweenFocusColor = RePrefabController.Instance.focusTargetColor;
			MapController.Instance.areaTypeIconGrid.GetComponent<TweenPosition>().ResetToBeginning();
			MapController.Instance.areaTypeIconGrid.GetComponent<TweenPosition>().PlayForward();
			base.GetComponent<UIButton>().normalSprite = "切换_营地";
			RePlayer.Instance.UnShowHeroDetail(null);
			HeroList.Instance.UnshowBackup();
			RePlayer.Instance.UnshowAllBuildingUI();
			if (RePlayer.Instance.PlayerData.scenePassed == 1)
			{
				TutorialController.Instance.MainTutorialStart(39);
			}
			else if (RePlayer.Instance.PlayerData.scenePassed >= 2)
			{
				TutorialController.Instance.MainTutorialStart(1);
			}
		}
		else
		{
			base.GetComponent<UIButton>().normalSprite = "切换_地图";
		}
		base.GetComponent<TweenRotation>().ResetToBeginning();
		base.GetComponent<TweenRotation>().PlayForward();
		RePlayer.Instance.AllHeroDetailDirty = true;
	}

	public static MapButtonFuc Instance
	{
		get
		{
			return MapButtonFuc._instance;
		}
	}

	private static MapButtonFuc _instance;
}
