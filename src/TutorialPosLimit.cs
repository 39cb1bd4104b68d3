/*
 * Each frame, clamps this object so its label's whole rectangle stays inside the UI Root's manual
 * width and active height.
 */
using UnityEngine;

public class TutorialPosLimit : MonoBehaviour
{
	private UILabel label;

	private void Start()
	{
		this.label = base.GetComponent<UILabel>();
	}

	private void Update()
	{
		// Offset from pivot to rectangle center; a pivot of (0,1) at 200x50 gives (100,-25).
		Vector3 centerOffset = new Vector3((0.5f - this.label.pivotOffset.x) * this.label.width, (0.5f - this.label.pivotOffset.y) * this.label.height, 0f);
		Vector3 center = base.transform.localPosition + centerOffset;
		// Center may move half the spare width each way, e.g. (1280-200)/2 = ±540.
		float clampedX = Mathf.Clamp(center.x, -0.5f * (GameObject.Find("UI Root").GetComponent<UIRoot>().manualWidth - this.label.width), 0.5f * (GameObject.Find("UI Root").GetComponent<UIRoot>().manualWidth - this.label.width));
		float clampedY = Mathf.Clamp(center.y, -0.5f * (GameObject.Find("UI Root").GetComponent<UIRoot>().activeHeight - this.label.height), 0.5f * (GameObject.Find("UI Root").GetComponent<UIRoot>().activeHeight - this.label.height));
		// Subtracting the offset turns the clamped center back into a pivot position.
		base.transform.localPosition = new Vector3(clampedX, clampedY, 0f) - centerOffset;
	}
}
