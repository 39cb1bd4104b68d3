/*
 * While held, the button sets timeScale to 10 and advances the game clock by five times the
 * unscaled frame time each frame. Update disables the button and cancels the hold whenever a map,
 * camp or tomb building UI, special UI, target icon, army move or car fight is active. On any
 * frame without a hold, a continuous hold that reached 6 or more adds a buff.
 */
using UnityEngine;

public class SkipTimeButton : MonoBehaviour {
	public bool skipTimeButtonPressed;
	public float keepSkipingGameTime;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		bool someUIShowing = false;
		for(int i = 0; i < ReGameController.Instance.campBuildingController.Length; i++){
			// Index 0 is skipped, so an open UI on the first camp building does not block
			// skipping.
			if(i != 0 && ReGameController.Instance.campBuildingController[i].buildingUIActive){
				someUIShowing = true;
				break;
			}
		}
		// && binds tighter than ||, so the target point blocks only when it also has an icon.
		if(ReGameController.Instance.targetPoint != null && ReGameController.Instance.targetPoint.icon != null || ReGameController.Instance.localMap.activeInHierarchy || MapController.Instance.govArmyNeedMove || !ReGameController.Instance.HaveNoSpeUI() || someUIShowing || TombButton.Instance.buildingUIActive || (CarFightController.Instance != null && CarFightController.Instance.gameObject.activeInHierarchy)){
			GetComponent<UIButton>().isEnabled = false;
			skipTimeButtonPressed = false;
			GetComponent<AudioSource>().Stop();
		}else{

			GetComponent<UIButton>().isEnabled = true;
			if(skipTimeButtonPressed){
				SkipTimeButtonPressed();
			}
		}
		// The counter resets on every frame without a hold, so the buff fires once per continuous
		// hold; e.g. 6.2 accumulated adds the buff with 12, while 5.9 adds nothing.
		if (!skipTimeButtonPressed){
			if (keepSkipingGameTime >= 6){
				LocalEventController.Instance.EventAddBuffManager("精力充沛", 12);
				keepSkipingGameTime = 0;
			}else{
				keepSkipingGameTime = 0;
			}
		}
	}

	public void SkipTimeButtonPressed(){
		// RealTime.deltaTime is unscaled, so the clock advances at the same rate whatever
		// timeScale OnPress sets.
		ReGameController.Instance.ChangeHour(RealTime.deltaTime * 5);
		keepSkipingGameTime = keepSkipingGameTime + RealTime.deltaTime * 5;
	}

	void OnPress(bool bpress){
		if (bpress) {
			skipTimeButtonPressed = true;
			Time.timeScale = 10;
			GetComponent<AudioSource>().Play();
		} else {
			skipTimeButtonPressed = false;
			Time.timeScale = 1;
			GetComponent<AudioSource>().Stop();
		}
	}
}
