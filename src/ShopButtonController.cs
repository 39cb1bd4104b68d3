/*
 * Opens the shop URL from GlobalData and records an analytics design event.
 */
using UnityEngine;

public class ShopButtonController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ShopButtonClicked()
	{
		Application.OpenURL(GlobalData.SteamShopUrl);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("OpenSteamShop", 1f);
	}
}
