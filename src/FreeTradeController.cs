/*
 * Runs a resource trade panel. The +/- buttons build a basket of supply, oil, stone, wood, metal
 * and elec counts with a running moneyNum, and a tab chooses whether the player sells those
 * resources for money or buys them with it. The confirm button settles the basket through
 * RePlayer. Update mirrors the counts to labels every frame, and ResetNum clears the basket after
 * each confirmed trade and each mode change. SetBuildingUIState tweens the panel open from the
 * trade button, or closed.
 */
using UnityEngine;

public class FreeTradeController : MonoBehaviour {

	public GameObject freeTradeButton;

	public bool buildingUIActive;
	public bool sell;

	public UILabel sellLabel;
	public int supplyNum;
	public UILabel supplyLabel;
	public int oilNum;
	public UILabel oilLabel;
	public int stoneNum;
	public UILabel stoneLabel;
	public int woodNum;
	public UILabel woodLabel;
	public int metalNum;
	public UILabel metalLabel;
	public int elecNum;
	public UILabel elecLabel;
	public int moneyNum;
	public UILabel moneyLabel;

	public UIButton sureButton;

	public GameObject talkUI;

	/// <summary>
	/// Singleton set in Awake: the last awakened instance wins, and it is null before any Awake
	/// runs.
	/// </summary>
	private static FreeTradeController _instance;
	public static FreeTradeController Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}

	void Update()
	{
		supplyLabel.text = supplyNum.ToString();
		oilLabel.text = oilNum.ToString();
		stoneLabel.text = stoneNum.ToString();
		woodLabel.text = woodNum.ToString();
		metalLabel.text = metalNum.ToString();
		elecLabel.text = elecNum.ToString();
		// Selling shows money as a green gain; buying shows it as a red cost.
		moneyLabel.text = (sell?"+":"-")+moneyNum.ToString();
		moneyLabel.color = sell? Color.green : Color.red;
		// An empty basket cannot be confirmed.
		sureButton.isEnabled = moneyNum == 0? false:true;
	}

	public void TradeSureButtonClicked()
	{
		if(sell)
		{
			// Stock limits were enforced as the basket grew. Selling therefore pays moneyNum at
			// the mouse's world point, then deducts each count under its paired resource id.
			RePlayer.Instance.GetItem(new GetResource(0,moneyNum), 
			                          UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
			RePlayer.Instance.CostItem(new GetResource(1,supplyNum));
			RePlayer.Instance.CostItem(new GetResource(2,oilNum));
			RePlayer.Instance.CostItem(new GetResource(10,stoneNum));
			RePlayer.Instance.CostItem(new GetResource(11,woodNum));
			RePlayer.Instance.CostItem(new GetResource(12,metalNum));
			RePlayer.Instance.CostItem(new GetResource(13,elecNum));
			
			ResetNum();
			TraderTalk();
		}
		else
		{
			// Buying rechecks the full price against current money. On failure the basket is kept
			// unchanged and only a localized warning shows.
			if(RePlayer.Instance.PlayerData.money>=moneyNum)
			{
				RePlayer.Instance.CostItem(new GetResource(0,moneyNum));
				RePlayer.Instance.GetItem(new GetResource(1,supplyNum), 
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				RePlayer.Instance.GetItem(new GetResource(2,oilNum),
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				RePlayer.Instance.GetItem(new GetResource(10,stoneNum),
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				RePlayer.Instance.GetItem(new GetResource(11,woodNum),
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				RePlayer.Instance.GetItem(new GetResource(12,metalNum),
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				RePlayer.Instance.GetItem(new GetResource(13,elecNum),
				            UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition),true); 
				ResetNum();
				TraderTalk();
			}
			else
			{
				ReGameController.Instance.ShowTextOnMouse(LTLocalization.GetText("金钱不足"));
			}
		}
	}

	public void TraderTalk()
	{
		// Both tweens are rewound before playing, so the bubble pops again on every trade.
		talkUI.GetComponent<TweenScale>().ResetToBeginning();
		talkUI.GetComponent<TweenScale>().PlayForward();
		
		talkUI.GetComponent<TweenAlpha>().ResetToBeginning();
		talkUI.GetComponent<TweenAlpha>().PlayForward();
		
		// Random.Range with int bounds excludes Count, so any entry of FreeTradeTalkText can be
		// chosen.
		talkUI.transform.Find("TalkText").GetComponent<UILabel>().text = LTLocalization.GetText(
						GlobalData.FreeTradeTalkText[Random.Range(0,GlobalData.FreeTradeTalkText.Count)]);	
	}

	public void BuildingButtonPressed()
	{
		SetBuildingUIState(!buildingUIActive);
	}
	
	public void SetBuildingUIState(bool state)
	{
		// Calling with the current state does nothing, so no sound or tween replays.
		if(buildingUIActive != state)
		{
			buildingUIActive = state;
			
			if(buildingUIActive)
			{
				NGUITools.PlaySound(Resources.Load("Sound/NPC/0Meet0") as AudioClip,0.6f);
			}
			else
			{
				NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip,0.6f);
			}
			
			// The panel is activated first in both directions, so the reverse tweens can still run
			// while closing.
			gameObject.SetActive(true);
			if(buildingUIActive)
			{
				gameObject.GetComponent<TweenAlpha>().PlayForward();
				gameObject.GetComponent<TweenScale>().PlayForward();
				// Opening starts from the trade button's position in the parent's local space, so
				// the panel grows out of the button.
				gameObject.GetComponent<TweenPosition>().from = transform.parent.InverseTransformPoint(freeTradeButton.transform.position);
				gameObject.GetComponent<TweenPosition>().PlayForward();
			}
			else
			{
				gameObject.GetComponent<TweenAlpha>().PlayReverse();
				gameObject.GetComponent<TweenScale>().PlayReverse();
				gameObject.GetComponent<TweenPosition>().PlayReverse();
			}
		}
	}

	public void BuySellButtonClicked(GameObject buttonClicked)
	{
		// Any tab not named BuyTab switches to selling. The basket is cleared because its moneyNum
		// was priced in the old mode.
		if(buttonClicked.name == "BuyTab")
		{
			sell = false;
		}
		else
		{
			sell = true;
		}

		ResetNum();
	}

	private void ResetNum()
	{
		supplyNum = 0;
		oilNum = 0;
		stoneNum = 0;
		woodNum = 0;
		metalNum = 0;
		elecNum = 0;
		moneyNum = 0;
	}

	public int GetSellValue()
	{
		// Selling pays a flat 5 per step.
		return 5;
	}
	
	public int GetBuyValue()
	{
		// Buying costs 20 plus the last point's dangerLv per step; for example, dangerLv 3 gives
		// 23.
		return 20+ReGameController.Instance.worldData.lastPoint.dangerLv;
	}

	public void ChangeButtonClicked(GameObject buttonClicked)
	{
		// Set when a step is refused, so the wrong-click sound plays once at the end.
		bool notValid = false;

		// Holding Left Shift multiplies the step by 5.
		int add = Input.GetKey(KeyCode.LeftShift)?5:1;

		// The resource is chosen by the clicked button's parent name. A button named - removes,
		// and any other name adds. An unmatched parent name changes nothing and plays no sound.
		switch(buttonClicked.transform.parent.name)
		{
		case "Supply":
			if(buttonClicked.name == "-")
			{
				// Supply moves in lots of 10 per price step. For example, selling with Shift adds
				// 50 supply and 25 money.
				if((supplyNum)>=10*add)
				{
					supplyNum-=10*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						// Removing refunds at the current rate, so moneyNum stays equal to price
						// times steps while that rate holds.
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					// Selling is capped by the player's own supply.
					if((supplyNum + 10*add)<=RePlayer.Instance.PlayerData.supply)
					{
						supplyNum+=10*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					// Buying is capped by the whole basket's cost against current money, not by
					// this step alone. Example at dangerLv 3 with Shift: moneyNum 100 becomes 215
					// only if money is at least 215.
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						supplyNum+=10*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		case "Oil":
			if(buttonClicked.name == "-")
			{
				// Every resource other than supply moves one unit per price step, times add.
				if((oilNum)>=1*add)
				{
					oilNum-=1*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					// Oil is capped by the matching PlayerData field, and the same holds for
					// stone, wood, metal and elec below.
					if((oilNum + 1*add)<=RePlayer.Instance.PlayerData.oil)
					{
						oilNum+=1*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						oilNum+=1*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		case "Stone":
			if(buttonClicked.name == "-")
			{
				if((stoneNum)>=1*add)
				{
					stoneNum-=1*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					if((stoneNum + 1*add)<=RePlayer.Instance.PlayerData.stone)
					{
						stoneNum+=1*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						stoneNum+=1*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		case "Wood":
			if(buttonClicked.name == "-")
			{
				if((woodNum)>=1*add)
				{
					woodNum-=1*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					if((woodNum + 1*add)<=RePlayer.Instance.PlayerData.wood)
					{
						woodNum+=1*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						woodNum+=1*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		case "Metal":
			if(buttonClicked.name == "-")
			{
				if((metalNum)>=1*add)
				{
					metalNum-=1*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					if((metalNum + 1*add)<=RePlayer.Instance.PlayerData.metal)
					{
						metalNum+=1*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						metalNum+=1*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		case "Elec":
			if(buttonClicked.name == "-")
			{
				if((elecNum)>=1*add)
				{
					elecNum-=1*add;
					if(sell)
					{
						moneyNum-=GetSellValue()*add;
					}
					else
					{
						moneyNum-=GetBuyValue()*add;
					}
				}
				else
				{
					notValid = true;
				}
			}
			else
			{
				if(sell)
				{
					if((elecNum + 1*add)<=RePlayer.Instance.PlayerData.elec)
					{
						elecNum+=1*add;
						moneyNum+=GetSellValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
				else
				{
					if((moneyNum+GetBuyValue()*add)<=RePlayer.Instance.PlayerData.money)
					{
						elecNum+=1*add;
						moneyNum+=GetBuyValue()*add;
					}
					else
					{
						notValid = true;
					}
				}
			}
			break;
		}
		
		if(notValid)
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
		}
	}
}
