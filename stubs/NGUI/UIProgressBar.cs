// Stand-in for NGUI's UIProgressBar, UISlider and UIScrollBar: a value from 0 to 1 held as the code
// sets it; a change runs onChange with UIProgressBar.current naming the bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>
	/// The bar whose onChange is running.
	/// </summary>
	static public UIProgressBar current;

	/// <summary>
	/// The handle that the player drags.
	/// </summary>
	public Transform thumb;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			UIProgressBar prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	/// <summary>
	/// Redraws the bar for its value; nothing is drawn here.
	/// </summary>
	public void ForceUpdate () { }
}
