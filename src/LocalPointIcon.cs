/*
 * Drives a map point icon in one of two modes. With justShowNow false it is an ordinary point:
 * while the main map panel is visible, it toggles SpeIcon by zoom level, highlights on hover, and
 * forwards scroll and drag to MapController. With justShowNow true it tracks the player's current
 * point: it tweens in when playerPoint changes and out when it becomes null, updates its sprite
 * and distance circle, and matches its label's alpha to the main map panel. Clicks either request
 * travel to the point or explain why travel is blocked.
 */
using UnityEngine;

public class LocalPointIcon : MonoBehaviour {

	public bool justShowNow = false;

	public LocalPoint pointData;

	void Update()
	{
		if(!justShowNow)
		{
			if(ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha > 0)
			{
				GameObject speIcon = transform.Find("SpeIcon").gameObject;
				// SpeIcon is shown only at or above showTextScale. The activeInHierarchy checks
				// avoid calling SetActive every frame.
				if(MapController.Instance.nowScale < MapController.Instance.showTextScale)
				{
					if(speIcon.activeInHierarchy)
						speIcon.SetActive(false);
				}
				else if(!speIcon.activeInHierarchy)
				{
					speIcon.SetActive(true);
				}

				Transform highLight = transform.Find("HighLight");
				if(highLight != null)
				{
					highLight.GetComponent<UISprite>().alpha = UICamera.hoveredObject == gameObject ? 0.75f : 0f;
				}
			}
		}
		else
		{
			if(ReGameController.Instance.worldData.playerPoint == null)
			{
				if(pointData != null)
				{
					pointData = null;
					GetComponent<TweenPosition>().PlayForward();
					transform.Find("DistanceCircle").GetComponent<UISprite>().fillAmount = 0;
				}
			}
			else
			{
				// A reference comparison, so the sprite, tween and ManageLocalPointIcon run once
				// per change of player point, not every frame.
				if(pointData != ReGameController.Instance.worldData.playerPoint)
				{
					pointData = ReGameController.Instance.worldData.playerPoint;
					GetComponent<UISprite>().spriteName = ReGameController.Instance.areaTypeData[pointData.areaType].typeName;
					GetComponent<TweenPosition>().PlayReverse();
					ReGameController.Instance.ManageLocalPointIcon(pointData, gameObject, false);
				}
				if(!ReGameController.Instance.localMap.activeInHierarchy)
				{
					transform.Find("DistanceCircle").GetComponent<UISprite>().fillAmount = ReGameController.Instance.worldData.playerPoint.passed ? 1 : 0;
				}
			}
			transform.Find("CurrentPointLabel").GetComponent<UILabel>().alpha = ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha;
		}
	}

	public void LocalPointClicked()
	{
		// Clicks are ignored while a target point that already has an icon exists.
		if(ReGameController.Instance.targetPoint == null || ReGameController.Instance.targetPoint.icon == null)
		{
			if(pointData.moveAble == true)
			{
				// The GameObject's name must parse as an integer index, or int.Parse throws.
				ReGameController.Instance.LocalIconClicked(int.Parse(name));
			}
			else if(pointData.locked == true)
			{
				ReGameController.Instance.ShowTextOnMouse("区域被封锁");
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
			else if(pointData != ReGameController.Instance.worldData.playerPoint)
			{
				ReGameController.Instance.ShowTextOnMouse("没有可通行的道路");
				NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			}
		}
	}

	public void OnPress(bool bPress)
	{
		if(!bPress)
		{
			CursorManager.Instance.ChangeCursorType(CursorType.normal);
		}
	}
		
	public void OnScroll(float delta)
	{
		if(!justShowNow)
			MapController.Instance.OnScroll(delta);
	}

	public void OnDrag(Vector2 delta)
	{
		if(!justShowNow)
		{
			MapController.Instance.OnDrag(delta);
			CursorManager.Instance.ChangeCursorType(CursorType.drag);
		}
	}
}
