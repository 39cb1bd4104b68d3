/*
 * Drives the retreat button. Each frame it hides the sprite while indoors or once a fight has
 * started, recomputes the retreat cost and rewrites its label. A click checks that the player has
 * that amount of both resource 0 and resource 1. It then opens a confirmation menu routed to
 * RetreatButtonSured, or plays a fail sound and shows a message.
 */
using UnityEngine;

public class RetreatButtonController : MonoBehaviour {
	public int costMoneyAndSupply;

	private static RetreatButtonController _instance;
	public static RetreatButtonController Instance
	{
		get { return _instance; }
	}

	
	void Awake() {
		_instance = this;
	}
	// Update is called once per frame
	void Update () {
		if(LocalEventController.Instance.isIndoor || FightController.Instance.fightState == FightState.fightStarted){
			GetComponent<UISprite>().alpha = 0;
		}else{
			GetComponent<UISprite>().alpha = 1;
		}
		// Cost is 20 × max(1, dangerLv × 0.5), times 1.5 unless not fighting; for example,
		// dangerLv 6 in a fight gives 20 × 3 × 1.5 = 90, and dangerLv 1 outside one gives 20.
		costMoneyAndSupply = Mathf.RoundToInt(20f * Mathf.Max(1 , ReGameController.Instance.worldData.playerPoint.dangerLv * 0.5f) * (FightController.Instance.fightState == FightState.notFighting ? 1 : 1.5f));
		GetComponent<SimpleDetailText>().text = LTLocalization.GetText("撤退") + "\n[FF0000]" + LTLocalization.GetText("金钱") + "-" + costMoneyAndSupply.ToString() + "\n" + LTLocalization.GetText("补给") + "-" + costMoneyAndSupply.ToString();
	}

	public void RetreatButtonClicked(){
		// Uses the cost stored by the last Update, so the check matches the amount shown on the
		// label.
		if(RePlayer.Instance.HaveItem(new GetResource(0, costMoneyAndSupply)) && RePlayer.Instance.HaveItem(new GetResource(1,costMoneyAndSupply))){
			ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = 
				LTLocalization.GetText("安排撤退行动消耗#CostNum#点金钱和补给。\\n本次探索获得的所有资源和装备都会丢失，确认执行吗？")
					.Replace("#CostNum#", costMoneyAndSupply.ToString()).Replace("\\n","\n")
					+(FightController.Instance.fightState == FightState.notFighting ?  string.Empty : ("\n" + GlobalData.LabelNegativeColor + "(" + LTLocalization.GetText("战斗状态下，消耗增加了50%") + ")"));
			ReGameController.Instance.CallSureMenu("RetreatButtonSured", string.Empty, "ReAreaGameController", true);
		}else{
			NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip, 0.5f);
			ReGameController.Instance.ShowTextOnMouse(LTLocalization.GetText("撤退所需资源不足！"));
		}
	}
}
