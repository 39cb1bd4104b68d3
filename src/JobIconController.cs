/*
 * Drives one job icon on the start screen, refreshing its sprite, selection mark, lock state, sex
 * restriction and tooltip every frame for the hero StartMenu is currently editing. Pressing the
 * icon assigns the job to that hero in NewGameData.
 */
using System;
using UnityEngine;

public class JobIconController : MonoBehaviour
{
	public string jobName;
	public int jobID;
	// Update is called once per frame
	void Update()
	{
		GetComponent<UISprite>().spriteName = jobName;
		// The selection mark follows the job stored on the current start hero, so it moves as soon
		// as OnPress changes that job.
		if (NewGameData.Instance.StartHero[StartMenu.Instance.NowHeroID].jobName == jobName)
		{
			transform.Find("Selected").gameObject.SetActive(true);
		}
		else
		{
			transform.Find("Selected").gameObject.SetActive(false);
		}

		// A job counts as unlocked when it is in the free starting list or has a key in the stored
		// preference data.
		if(GlobalData.StartFreeJobs.Contains(jobName) || ReGameDataController.playerPrefData.playerPrefData.ContainsKey(jobName)) {
			GetComponent<BoxCollider>().enabled = true;
			transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(jobName);
			GetComponent<UISprite>().color = Color.white;
		}
		else {
			GetComponent<BoxCollider>().enabled = false;
			transform.Find("Name").GetComponent<UILabel>().text = "?";
			GetComponent<UISprite>().color = Color.grey;
		}

		// This check runs after the unlock block, so a sex restriction overrides it, disabling the
		// collider and dimming the icon even for an unlocked job.
		if(StartMenu.Instance.NowHeroID == 0 && ReGameDataController.Instance.GetJobData(jobName).sexType == JobSexType.Male) {
			GetComponent<BoxCollider>().enabled = false;
			transform.Find("Limit").GetComponent<UILabel>().text = LTLocalization.GetText("仅限男性");
			GetComponent<UISprite>().color = Color.gray * 0.65f;
		}
		else if(StartMenu.Instance.NowHeroID == 1 && ReGameDataController.Instance.GetJobData(jobName).sexType == JobSexType.Female) {
			GetComponent<BoxCollider>().enabled = false;
			transform.Find("Limit").GetComponent<UILabel>().text = LTLocalization.GetText("仅限女性");
			GetComponent<UISprite>().color = Color.gray * 0.65f;
		}
		else {
			transform.Find("Limit").GetComponent<UILabel>().text = "";
		}

		// The tooltip indexes jobDataBase by jobID while the other lookups use jobName, so the two
		// fields must refer to the same job.
		GetComponent<SimpleDetailText>().text = LTLocalization.GetText(ReGameDataController.Instance.jobDataBase[jobID].describe) + "\n" + LTLocalization.GetText("推荐定位") + ": " + ReGameDataController.Instance.jobDataBase[jobID].GetQuickDescribe();
	}

	void OnPress(bool bPress)
	{
		if (bPress)
		{
			// Only jobs in the free starting list are assigned here. A job unlocked only through
			// the preference key shows the message and plays the wrong-click sound.
			if(GlobalData.StartFreeJobs.Contains(jobName)) {
				NewGameData.Instance.StartHero[StartMenu.Instance.NowHeroID].jobName = jobName;
			}
			else {
				StartMenu.Instance.ShowTextOnMouse(LTLocalization.GetText("试玩版暂不开放，敬请期待"), false);
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
		}
	}
}
