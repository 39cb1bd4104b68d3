/*
 * Drives the map icon of a GovArmy unit. Each frame it shows or hides a direction arrow based on
 * this object's TweenPosition and the shared MapController fields govArmyStartTime and
 * govArmyNeedMove. It also fades the icon while the cursor rests on the local point the army
 * stands on. RefreshMoveDirection turns the arrow from nowPoint toward targetPoint, and a click is
 * forwarded to that point's own icon.
 */
using UnityEngine;

using System;

public class GovArmyIcon : MonoBehaviour {
	public GovArmyData govArmyData;
	public GameObject moveDirection;
	// Update is called once per frame
	void Update () {
		// The arrow shows while the position tween runs, or while a start time is pending and the
		// tween's endpoints differ.
		if (GetComponent<TweenPosition> ().enabled 
			|| (MapController.Instance.govArmyStartTime > 0 && GetComponent<TweenPosition>().from != GetComponent<TweenPosition>().to)) {
			moveDirection.GetComponent<UISprite> ().alpha = 1;
		} else {
			// When the tween is idle, the arrow hides if there is no target, if the target is the
			// current point, if a move is flagged but not started, or if a pending start has a
			// zero-length tween. It shows in any other case.
			if (govArmyData.targetPoint == null || govArmyData.targetPoint == govArmyData.nowPoint
				|| (!GetComponent<TweenPosition> ().enabled && MapController.Instance.govArmyNeedMove && MapController.Instance.govArmyStartTime <= 0 
					|| (MapController.Instance.govArmyStartTime > 0 && GetComponent<TweenPosition>().from == GetComponent<TweenPosition>().to))) {
				moveDirection.GetComponent<UISprite> ().alpha = 0;
			} else {
				moveDirection.GetComponent<UISprite> ().alpha = 1;
			}
		}

		if (UICamera.hoveredObject != null && UICamera.hoveredObject.GetComponent<LocalPointIcon> () != null&& govArmyData.nowPoint == UICamera.hoveredObject.GetComponent<LocalPointIcon> ().pointData) {
			// Alpha changes by 2 per second of real time and never drops below 0.1, so a full fade
			// from 1 to 0.1 takes 0.45 seconds.
			GetComponent<UISprite> ().alpha = Mathf.Max (0.1f, GetComponent<UISprite> ().alpha - 2f*RealTime.deltaTime);
		}else{
			GetComponent<UISprite> ().alpha = Mathf.Min (1f, GetComponent<UISprite> ().alpha + 2f*RealTime.deltaTime);
		}
	}

	public void RefreshMoveDirection () {
		if (govArmyData.targetPoint == null || govArmyData.targetPoint == govArmyData.nowPoint) {
			return;
		}
		// The angle to the x axis, in degrees, comes from asin(|dy| / distance). For example, from
		// (0,0) to (-3,4) with PointDistance returning 5, asin(0.8) gives about 53.13 degrees.
		float x_axislineTorotation=Mathf.Asin(Mathf.Abs (govArmyData.targetPoint.y - govArmyData.nowPoint.y)/ReGameController.Instance.PointDistance(govArmyData.nowPoint,govArmyData.targetPoint))*180f/Mathf.PI;
		float rotationNumber=0;
		// The quadrant fixes the sign and side of the angle. In the (-3,4) example the target is
		// left and up, so the rotation is 180 - 53.13 = 126.87 degrees.
		if (govArmyData.targetPoint.x>=govArmyData.nowPoint.x) {

			if (govArmyData.targetPoint.y>=govArmyData.nowPoint.y) {
				rotationNumber = x_axislineTorotation;
			}else{
				rotationNumber = -x_axislineTorotation;
			}

		}else{
			if (govArmyData.targetPoint.y>=govArmyData.nowPoint.y) {
				rotationNumber = 180-x_axislineTorotation;
			}else{
				rotationNumber = -180+x_axislineTorotation;
			}	
		}
		moveDirection.transform.localRotation = Quaternion.Euler(new Vector3 (0, 0, rotationNumber));
	
	}

	void OnClick(){
		// This assumes worldData.localPoints and localPointsFull share indexes and that nowPoint
		// is in localPoints.
		ReGameController.Instance.localPointsFull [ReGameController.Instance.worldData.localPoints.IndexOf (govArmyData.nowPoint)].icon.SendMessage ("OnClick");
	}
}
