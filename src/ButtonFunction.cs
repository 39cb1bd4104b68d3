/*
 * Toggles the target object's active state on click, and when haveAnim is set restarts its
 * TweenAlpha from the beginning.
 */
using UnityEngine;

public class ButtonFunction : MonoBehaviour {

	public GameObject target;
	public bool haveAnim;

	public void OnClick()
	{
		if (target != null) 
		{
			NGUITools.SetActive(target, !target.activeInHierarchy);
			if (haveAnim == true)
			{
				target.GetComponent<TweenAlpha>().ResetToBeginning();
				target.GetComponent<TweenAlpha>().PlayForward();
			}
		}
	}
}
