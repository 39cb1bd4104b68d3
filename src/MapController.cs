/*
 * Drives the pannable, zoomable world map and fills in its legend labels. Start converts the
 * screen size into UIRoot units and writes area-type and road-type descriptions into children of
 * areaTypeIconGrid. Each frame, Update either runs a paused government-army move phase or applies
 * pending focus requests, then eases the scale toward nowScale and clamps the position with
 * LimitMapPos. The NGUI input callbacks OnDrag and OnScroll only change position and nowScale
 * while no SpringPosition is running and no target point icon exists. Other classes drive it
 * through Instance and its public fields.
 */
using System;
using UnityEngine;

public class MapController : MonoBehaviour
{
	private void Awake()
	{
		MapController._instance = this;
	}

	private void Start()
	{
		UIRoot uiroot = UnityEngine.Object.FindObjectOfType<UIRoot>();
		if (uiroot != null)
		{
			// Converts screen pixels to UIRoot units. With activeHeight 720 on a 1920x1080 screen,
			// screenToRootScale is 0.667, giving rootHeight 720 and rootWidth 1280.
			float screenToRootScale = (float)uiroot.activeHeight / Screen.height;
			this.rootHeight = Mathf.CeilToInt(Screen.height * screenToRootScale);
			this.rootWidth = Mathf.CeilToInt(Screen.width * screenToRootScale);
		}
		// Area type i is shown in the child named i; its bold title is replaced, and each
		// earn-rate line is then appended to it.
		for (int i = 0; i < ReGameController.Instance.areaTypeData.Count; i++)
		{
			this.areaTypeIconGrid.transform.Find(i.ToString()).GetComponent<SimpleDetailText>().text = "[b]" + LTLocalization.GetText(ReGameController.Instance.areaTypeData[i].typeName) + "[/b]";
			for (int j = 0; j < ReGameController.Instance.areaTypeData[i].resourceEarnRate.Count; j++)
			{
				SimpleDetailText areaTypeDetail = this.areaTypeIconGrid.transform.Find(i.ToString()).GetComponent<SimpleDetailText>();
				string oldText = areaTypeDetail.text;
				// The resource type is a power of two whose base-2 log indexes ResourceTypeName,
				// so type 8 gives index 3. A rate of 0.05 with a multiplier of 2 shows as "+10%"
				// in the positive color, while a rate of 0 takes the negative color with a space
				// instead of a sign.
				areaTypeDetail.text = string.Concat(new object[]
				{
					oldText,
					"\n",
					(ReGameController.Instance.areaTypeData[i].resourceEarnRate[j].resourceRate > 0f) ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor,
					LTLocalization.GetText(GlobalData.ResourceTypeName[(int)Mathf.Log((float)ReGameController.Instance.areaTypeData[i].resourceEarnRate[j].resourceType, 2f)]),
					(ReGameController.Instance.areaTypeData[i].resourceEarnRate[j].resourceRate > 0f) ? "+" : " ",
					ReGameController.Instance.areaTypeData[i].resourceEarnRate[j].resourceRate * GlobalData.AreaTypeResourceEarnRateMulti * 100f,
					"%"
				});
			}
		}
		// Road child "Road" + k is overwritten with its title and then gets two appended lines.
		// Speed is colored negative below 1 and enemy rate above 1, so a speedRate of 1.2 shows
		// "x120%" in the positive color.
		for (int k = 0; k < ReGameController.Instance.RoadTypeData.Count; k++)
		{
			this.areaTypeIconGrid.transform.Find("Road" + k.ToString()).GetComponent<SimpleDetailText>().text = "[b]" + LTLocalization.GetText(ReGameController.Instance.RoadTypeData[k].roadTypeName) + "[/b]\n";
			SimpleDetailText roadSpeedDetail = this.areaTypeIconGrid.transform.Find("Road" + k.ToString()).GetComponent<SimpleDetailText>();
			string oldText = roadSpeedDetail.text;
			roadSpeedDetail.text = string.Concat(new object[]
			{
				oldText,
				(ReGameController.Instance.RoadTypeData[k].speedRate < 1f) ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor,
				LTLocalization.GetText("移动速度"),
				" x",
				ReGameController.Instance.RoadTypeData[k].speedRate * 100f,
				"%[-]\n"
			});
			SimpleDetailText roadEnemyDetail = this.areaTypeIconGrid.transform.Find("Road" + k.ToString()).GetComponent<SimpleDetailText>();
			oldText = roadEnemyDetail.text;
			roadEnemyDetail.text = string.Concat(new object[]
			{
				oldText,
				(ReGameController.Instance.RoadTypeData[k].enemyRate > 1f) ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor,
				LTLocalization.GetText("遇敌概率"),
				" x",
				ReGameController.Instance.RoadTypeData[k].enemyRate * 100f,
				"%[-]"
			});
		}
	}

	/// <summary>
	/// Clamps a map offset so the scaled map sprite still covers the root area. With a 2000-wide
	/// map at scale 1 and rootWidth 1280, x is kept within -360..360. If the scaled map is narrower
	/// than the root, the second check runs after the first, so x ends at the lower bound: with a
	/// width of 1000 that is 140.
	/// </summary>
	private Vector3 LimitMapPos(Vector3 originPos, float scale)
	{
		Vector3 result = originPos;
		if (result.x > 0.5f * this.mapSprite.width * scale - 0.5f * this.rootWidth)
		{
			result = new Vector3(0.5f * this.mapSprite.width * scale - 0.5f * this.rootWidth, result.y, result.z);
		}
		if (result.x < 0.5f * this.rootWidth - 0.5f * this.mapSprite.width * scale)
		{
			result = new Vector3(0.5f * this.rootWidth - 0.5f * this.mapSprite.width * scale, result.y, result.z);
		}
		if (result.y > 0.5f * this.mapSprite.height * scale - 0.5f * this.rootHeight)
		{
			result = new Vector3(result.x, 0.5f * this.mapSprite.height * scale - 0.5f * this.rootHeight, result.z);
		}
		if (result.y < 0.5f * this.rootHeight - 0.5f * this.mapSprite.height * scale)
		{
			result = new Vector3(result.x, 0.5f * this.rootHeight - 0.5f * this.mapSprite.height * scale, result.z);
		}
		return result;
	}

	/// <summary>
	/// While govArmyNeedMove is set and the map is fully visible, the game is paused with timeScale
	/// 0, so the countdowns use RealTime.deltaTime. The start timer runs first and triggers
	/// TweenGovArmyIcon; the move timer then clears the flag, restores timeScale and refreshes the
	/// map.
	/// </summary>
	private void Update()
	{
		if (this.govArmyNeedMove && ReGameController.Instance.mainMapPanel.GetComponent<UIPanel>().alpha == 1f)
		{
			this.govMoveCover.SetActive(true);
			Time.timeScale = 0f;
			this.nowScale = this.minScale;
			if (this.govArmyStartTime > 0f)
			{
				this.govArmyStartTime -= RealTime.deltaTime;
				if (this.govArmyStartTime <= 0f)
				{
					ReGameController.Instance.TweenGovArmyIcon();
				}
			}
			else if (this.govArmyMoveTime > 0f)
			{
				this.govArmyMoveTime -= RealTime.deltaTime;
				if (this.govArmyMoveTime <= 0f)
				{
					this.govArmyNeedMove = false;
					ReGameController.Instance.RefreshAllGovArmyDirection();
					Time.timeScale = 1f;
					ReGameController.Instance.UpdateMainMap();
				}
			}
		}
		else
		{
			this.govMoveCover.SetActive(false);
			// A target at x 0 and y 0 is treated as no request; a handled request is nulled, so it
			// runs once.
			if (this.tweenFocusTarget != null && (this.tweenFocusTarget.x != 0f || this.tweenFocusTarget.y != 0f))
			{
				this.nowScale = 2f;
				TweenScale.Begin(base.gameObject, 0.45f, Vector3.one * this.nowScale);
				// The map moves opposite to the scaled point so that the point ends up centered.
				Vector3 target = this.LimitMapPos(new Vector3(-this.tweenFocusTarget.x * this.nowScale, -this.tweenFocusTarget.y * this.nowScale, 0f), this.nowScale);
				SpringPosition.Begin(base.gameObject, target, ArmyStateData.ChangePosStrength);
				// The point must be in worldData.localPoints, and localPointsFull must share its
				// order, because the icon is found by that index.
				GameObject targetIcon = ReGameController.Instance.localPointsFull[ReGameController.Instance.worldData.localPoints.IndexOf(this.tweenFocusTarget)].icon;
				targetIcon.transform.Find("Target").gameObject.SetActive(true);
				targetIcon.transform.Find("Target").GetComponent<TweenAlpha>().ResetToBeginning();
				targetIcon.transform.Find("Target").GetComponent<TweenAlpha>().PlayForward();
				targetIcon.transform.Find("Target").GetComponent<TweenScale>().ResetToBeginning();
				targetIcon.transform.Find("Target").GetComponent<TweenScale>().PlayForward();
				targetIcon.transform.Find("Target").GetComponent<UISprite>().color = this.tweenFocusColor;
				NGUITools.PlaySound(Resources.Load("Sound/Paper") as AudioClip, 0.8f);
				this.tweenFocusTarget = null;
			}
			else if (ReGameController.Instance.targetPoint != null && ReGameController.Instance.targetPoint.icon != null)
			{
				this.nowScale = 2.5f;
				TweenScale.Begin(base.gameObject, 0.2f, Vector3.one * this.nowScale);
				Vector3 playerTarget = this.LimitMapPos(new Vector3(-ReGameController.Instance.playerIcon.transform.localPosition.x * this.nowScale, -ReGameController.Instance.playerIcon.transform.localPosition.y * this.nowScale, 0f), this.nowScale);
				SpringPosition.Begin(base.gameObject, playerTarget, ArmyStateData.ChangePosStrength * 3f);
			}
		}
		// When no spring or tween is running, the scale eases toward nowScale at 2 units per real
		// second, so going from 1 to 2.5 takes 0.75 s, and it snaps exactly on arrival.
		if (base.GetComponent<SpringPosition>() == null || !base.GetComponent<SpringPosition>().enabled)
		{
			if (base.GetComponent<TweenScale>() == null || !base.GetComponent<TweenScale>().enabled)
			{
				if (base.transform.localScale.x < this.nowScale)
				{
					base.transform.localScale += Vector3.one * RealTime.deltaTime * 2f;
					if (base.transform.localScale.x >= this.nowScale)
					{
						base.transform.localScale = Vector3.one * this.nowScale;
					}
				}
				else if (base.transform.localScale.x > this.nowScale)
				{
					base.transform.localScale -= Vector3.one * RealTime.deltaTime * 2f;
					if (base.transform.localScale.x <= this.nowScale)
					{
						base.transform.localScale = Vector3.one * this.nowScale;
					}
				}
			}
		}
		// Darkness runs from 0.4 at minScale to 0.7 at maxScale, so maxScale must differ from
		// minScale.
		this.blackCover.alpha = 0.4f + 0.3f * ((this.nowScale - this.minScale) / (this.maxScale - this.minScale));
		// Clamping waits until no spring is active so that it does not fight a spring toward its
		// target.
		if (base.GetComponent<SpringPosition>() == null || !base.GetComponent<SpringPosition>().isActiveAndEnabled)
		{
			base.transform.localPosition = this.LimitMapPos(base.transform.localPosition, base.transform.localScale.x);
		}
	}

	public void OnPress(bool bPress)
	{
		// Cursor type 6 is used while the map is pressed, and type 0 is restored on release.
		if (bPress)
		{
			CursorManager.Instance.ChangeCursorType(6);
		}
		else
		{
			CursorManager.Instance.ChangeCursorType(0);
		}
	}

	public void OnDrag(Vector2 delta)
	{
		// Dragging is ignored during a spring and while a target point icon exists, because Update
		// would pull the map back anyway.
		if (base.GetComponent<SpringPosition>() == null || !base.GetComponent<SpringPosition>().isActiveAndEnabled)
		{
			if (ReGameController.Instance.targetPoint == null || ReGameController.Instance.targetPoint.icon == null)
			{
				base.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
			}
		}
	}

	public void OnScroll(float delta)
	{
		if (base.GetComponent<SpringPosition>() == null || !base.GetComponent<SpringPosition>().isActiveAndEnabled)
		{
			if (ReGameController.Instance.targetPoint == null || ReGameController.Instance.targetPoint.icon == null)
			{
				// Only the goal scale changes here; Update eases the real scale toward it.
				this.nowScale = Mathf.Clamp(this.nowScale + delta * this.scrollSpeed, this.minScale, this.maxScale);
			}
		}
	}

	public void PlayerPosButtonClicked()
	{
		// Same request as the map button's switch to the map: Update zooms to the player's point
		// and tints its marker.
		this.tweenFocusTarget = ReGameController.Instance.worldData.playerPoint;
		this.tweenFocusColor = RePrefabController.Instance.focusTargetColor;
	}

	public static MapController Instance
	{
		get
		{
			return MapController._instance;
		}
	}

	public float maxScale;

	public float minScale;

	public float nowScale;

	public float showTextScale;

	public float scrollSpeed;

	/// <summary>
	/// Filled in by Start only when a UIRoot exists; otherwise the Inspector value stays.
	/// </summary>
	public float rootWidth;

	public float rootHeight;

	public UISprite mapSprite;

	/// <summary>
	/// One-shot request consumed and nulled by Update.
	/// </summary>
	public LocalPoint tweenFocusTarget;

	public Color tweenFocusColor;

	public GameObject areaTypeIconGrid;

	public bool govArmyNeedMove;

	/// <summary>
	/// Counts down before the move timer starts, in real time.
	/// </summary>
	public float govArmyStartTime;

	public float govArmyMoveTime;

	public GameObject govMoveCover;

	public UISprite blackCover;

	private static MapController _instance;
}
