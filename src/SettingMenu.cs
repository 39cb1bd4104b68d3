/*
 * Drives the settings panel: volume and mute, resolution and window mode, saving, helmet
 * visibility and tutorial reset. Preferences are stored through
 * ReGameDataController.playerPrefData under the keys GameVolume, SoundSetting and unshowHelmet,
 * and Awake restores volume and mute from them. SettingButtonClicked opens or closes the panel,
 * pausing the game through Time.timeScale while it is open, and calls RefreshSettingMenu to match
 * labels and buttons to the current game state. Update keeps volume, its stored value and the
 * window label in step with the UI every frame.
 */
using UnityEngine;

public class SettingMenu : MonoBehaviour
{
	public UILabel legacyPointLabel;

	public UISlider soundSlider;

	public UISprite soundButtonSprite;

	public GameObject resulotionButton;

	public GameObject windowButton;

	public UIButton saveButton;

	public GameObject quitButton;

	public UILabel unshowHelmet;

	/// <summary>
	/// Time scale captured when the panel opens and put back when it closes.
	/// </summary>
	private float originTimeScale;

	private void Awake()
	{
		if (ReGameDataController.playerPrefData.playerPrefData.ContainsKey("GameVolume"))
		{
			AudioListener.volume = ReGameDataController.playerPrefData.playerPrefData.GetFloat("GameVolume");
		}
		// A stored 1 means muted. The key is reset to 0 first because SoundButtonClicked flips it,
		// so the call sets it back to 1 and also applies the muted sprite, zero volume and locked
		// slider.
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt("SoundSetting") == 1)
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("SoundSetting", 0);
			SoundButtonClicked();
		}
		// Written as "WxH" so ResulotionButtonClicked can find this text in
		// GlobalData.ResulotionChoice.
		resulotionButton.GetComponent<UILabel>().text = Screen.width + "x" + Screen.height;
	}

	private void RefreshSettingMenu()
	{
		soundSlider.value = AudioListener.volume;
		if (legacyPointLabel != null)
		{
			legacyPointLabel.text = ((int)ReGameController.Instance.worldData.LegacyPoint).ToString();
		}
		if (saveButton != null)
		{
			// Saving is allowed only while the camp object is active; otherwise the button is
			// disabled and the AddInfo label is shown at full alpha with a notice.
			if (!ReGameController.Instance.campObj.activeInHierarchy)
			{
				saveButton.isEnabled = false;
				base.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 1f;
				base.transform.Find("AddInfo").GetComponent<UILabel>().text = LTLocalization.GetText("只能在营地中进行存档");
			}
			else
			{
				saveButton.isEnabled = true;
				base.transform.Find("AddInfo").GetComponent<UILabel>().alpha = 0f;
			}
			// Hard mode hides the save button. The quit label shows the save-and-quit text when
			// the local map is not active, and the plain quit text when it is.
			if (ReGameController.Instance.worldData.hardMode)
			{
				saveButton.gameObject.SetActive(false);
				quitButton.transform.Find("Label").GetComponent<UILabel>().text = ((!ReGameController.Instance.localMap.activeInHierarchy) ? LTLocalization.GetText("存档并退出") : LTLocalization.GetText("退出"));
			}
			else
			{
				saveButton.gameObject.SetActive(true);
				quitButton.transform.Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText("退出");
			}
			// Save button visibility may have changed, so the grid is laid out again.
			if (base.transform.Find("ButtonGrid") != null)
			{
				base.transform.Find("ButtonGrid").GetComponent<UIGrid>().repositionNow = true;
			}
		}
		if (unshowHelmet != null)
		{
			if (ReGameDataController.playerPrefData.playerPrefData.GetInt("unshowHelmet") == 0)
			{
				unshowHelmet.text = LTLocalization.GetText("探索时显示头盔");
			}
			else
			{
				unshowHelmet.text = LTLocalization.GetText("探索时隐藏头盔");
			}
		}
	}

	private void Update()
	{
		// The slider is the source of truth; its value is applied and stored every frame, which
		// Awake reads back on the next load.
		AudioListener.volume = soundSlider.value;
		ReGameDataController.playerPrefData.playerPrefData.SetKey("GameVolume", AudioListener.volume);
		windowButton.GetComponent<UILabel>().text = LTLocalization.GetText((!Screen.fullScreen) ? "窗口" : "全屏");
		// Holding left Control and pressing C deletes every PlayerPrefs key.
		if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.C))
		{
			PlayerPrefs.DeleteAll();
			Debug.Log("PlayerPref Cleared !");
		}
	}

	public void SoundButtonClicked()
	{
		// Flips SoundSetting between 0 and 1. Muting also disables the slider thumb's collider so
		// it can't be dragged.
		ReGameDataController.playerPrefData.playerPrefData.SetKey("SoundSetting", (ReGameDataController.playerPrefData.playerPrefData.GetInt("SoundSetting") == 0) ? 1 : 0);
		soundButtonSprite.spriteName = ((ReGameDataController.playerPrefData.playerPrefData.GetInt("SoundSetting") != 0) ? "关" : "开");
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt("SoundSetting") == 0)
		{
			AudioListener.volume = 1f;
			soundSlider.value = 1f;
			soundSlider.thumb.GetComponent<Collider>().enabled = true;
		}
		else
		{
			AudioListener.volume = 0f;
			soundSlider.value = 0f;
			soundSlider.thumb.GetComponent<Collider>().enabled = false;
		}
	}

	public void SaveButtonClicked()
	{
		ReGameDataController.Instance.Save(true);
	}

	public void ResulotionButtonClicked(GameObject buttonClicked)
	{
		// IndexOf gives -1 for an unknown label, so the cycle restarts at entry 0. With three
		// choices and the label at index 2, 3 wraps back to 0.
		int nextResolutionID = GlobalData.ResulotionChoice.IndexOf(resulotionButton.GetComponent<UILabel>().text) + 1;
		if (nextResolutionID >= GlobalData.ResulotionChoice.Count)
		{
			nextResolutionID = 0;
		}
		SetResolution(nextResolutionID);
	}

	public void SetResolution(int resulotionID)
	{
		resulotionButton.GetComponent<UILabel>().text = GlobalData.ResulotionChoice[resulotionID];
		// Splits "WxH" on 'x' into width and height and keeps the current full-screen flag.
		string[] widthAndHeight = GlobalData.ResulotionChoice[resulotionID].Split('x');
		GlobalData.SetResolution(int.Parse(widthAndHeight[0]), int.Parse(widthAndHeight[1]), Screen.fullScreen);
	}

	public void WindowButtonClicked(GameObject buttonClicked)
	{
		GlobalData.SetFullScreen(!Screen.fullScreen);
	}

	public void ShowHelmetButtonClicked()
	{
		if (ReGameDataController.playerPrefData.playerPrefData.GetInt("unshowHelmet") == 0)
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("unshowHelmet", 1);
			unshowHelmet.text = LTLocalization.GetText("探索时隐藏头盔");
		}
		else
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("unshowHelmet", 0);
			unshowHelmet.text = LTLocalization.GetText("探索时显示头盔");
		}
		NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
	}

	public void SettingButtonClicked()
	{
		// The panel counts as closed when it is inactive or fully transparent; any other state
		// closes it.
		if (GetComponent<UIPanel>().alpha == 0f || !base.gameObject.activeInHierarchy)
		{
			NGUITools.PlaySound(Resources.Load("Sound/Button/WoodButton") as AudioClip);
			if (!base.gameObject.activeInHierarchy)
			{
				base.gameObject.SetActive(true);
			}
			GetComponent<TweenAlpha>().PlayForward();
			GetComponent<TweenScale>().PlayForward();
			GetComponent<TweenPosition>().PlayForward();
			// Saved before zeroing, so closing restores the speed the game had when the panel
			// opened.
			originTimeScale = Time.timeScale;
			Time.timeScale = 0f;
			RefreshSettingMenu();
		}
		else
		{
			NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.6f);
			GetComponent<TweenAlpha>().PlayReverse();
			GetComponent<TweenScale>().PlayReverse();
			GetComponent<TweenPosition>().PlayReverse();
			Time.timeScale = originTimeScale;
		}
	}

	public void ResetAllTutorialClicked()
	{
		StartMenu.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("此选项将重置所有学习过的教程，确认继续吗？");
		// Fills the shared confirmation menu's text, then passes it the name
		// "ResetAllTutorialSured".
		StartMenu.Instance.CallSureMenu("ResetAllTutorialSured");
	}
}
