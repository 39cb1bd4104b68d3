// Stand-in for NGUI's UIPlayTween: plays the tweens of its target (its own object unless set)
// forward or in reverse.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void Play (bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		foreach (UITweener tw in go.GetComponents<UITweener>())
			tw.Play(forward);
	}
}
