/*
 * Shows a tooltip for the map point under the NGUI cursor. Each frame it checks the hovered object
 * and shows the tooltip only over an object with a LocalPointIcon, placing it at that icon and
 * filling labels from the icon's LocalPoint data. Values the player has not yet seen show as "?".
 * It hides itself through sprite alpha 0 over any other object or nothing, and plays a short sound
 * when the shown point changes.
 */
using UnityEngine;

public class PointInfo : MonoBehaviour {
	
	public GameObject nowShowObject;

	void Update () {
		
		if (UICamera.hoveredObject!=null) {
			// The previous target is kept so the sound plays only when a different icon is
			// hovered.
			GameObject old = nowShowObject;
			if (UICamera.hoveredObject.GetComponent<LocalPointIcon>()!=null) {
				nowShowObject = UICamera.hoveredObject;
				LocalPoint localPoint = UICamera.hoveredObject.GetComponent<LocalPointIcon>().pointData;
				
				gameObject.GetComponent<UISprite>().alpha=1;
				transform.position = UICamera.hoveredObject.transform.position;
				transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.
				GetText(ReGameController.Instance.localSizeData[localPoint.mapSizeID].sizeName)
				+GlobalData.GetMiddleSpace()+
				LTLocalization.
					GetText(ReGameController.Instance.areaTypeData[localPoint.areaType].typeName);

				// The suggested level is dangerLv × 3, so dangerLv 4 shows 12. It shows "?" while
				// the danger level is unseen.
				transform.Find("SuggestLv").GetComponent<UILabel>().text = LTLocalization.
					GetText("推荐等级") + " "+ (localPoint.dangerLvSeen?(localPoint.dangerLv*3).ToString():"?");

				transform.Find("DangerLv").GetComponent<UILabel>().text = localPoint.dangerLvSeen?localPoint.dangerLv.ToString():"?";
				transform.Find("TreasureLv").GetComponent<UILabel>().text = localPoint.treasureLvSeen?localPoint.treasureLv.ToString():"?";
				// A point with passedTime above 0 gets the "[s]" prefix, which is NGUI's
				// strikethrough tag.
				transform.Find("Reward").GetComponent<UILabel>().text = ((localPoint.passedTime>0)?"[s]":string.Empty) + LTLocalization.GetText("探索奖励") + ":"+ localPoint.finishReward.GetResourceText(true);

				// An ID of -1 means the point has no special buff, and the Buff label is then
				// hidden.
				if (localPoint.speLocalBuffID!=-1) {
					transform.Find("Buff").GetComponent<UILabel>().alpha=1; 
					transform.Find("Buff").GetComponent<UILabel>().text = localPoint.speLocalBuffSeen?"★"
					+ LTLocalization.GetText(ReGameDataController.Instance.reLocalBuffData[localPoint.speLocalBuffID].buffName)
					+ " :\n"
					+LTLocalization.GetText(ReGameDataController.Instance.reLocalBuffData[localPoint.speLocalBuffID].buffDescribe)
					: "★" + LTLocalization.GetText("未知特性");
				}else{
					transform.Find("Buff").GetComponent<UILabel>().alpha=0; 
				}
			}else{
				gameObject.GetComponent<UISprite>().alpha=0;
				nowShowObject=null;
			}

			// No sound plays when hovering stops or when the same icon stays hovered.
			if (nowShowObject!=old&&nowShowObject!=null) {
				NGUITools.PlaySound(Resources.Load("Sound/LittleSharp")as AudioClip,0.1f);
			}
		}else{
			gameObject.GetComponent<UISprite>().alpha=0;
			nowShowObject=null;
		}
	}
}
