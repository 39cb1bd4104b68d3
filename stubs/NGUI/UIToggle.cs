// Stand-in for NGUI's UIToggle: a checkbox or tab holding its state, which starts as startsActive;
// a change runs onChange with UIToggle.current naming the toggle.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	/// <summary>
	/// The toggle whose onChange is running.
	/// </summary>
	static public UIToggle current;

	public bool startsActive = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mInit;

	public bool value
	{
		get { Init(); return mIsActive; }
		set
		{
			Init();
			if (mIsActive == value) return;
			mIsActive = value;
			UIToggle prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}

	void Init ()
	{
		if (mInit) return;
		mInit = true;
		mIsActive = startsActive;
	}

	void Start () { Init(); }

	/// <summary>
	/// A click (RePlayer.ShowBagUI sends one to a bag tab) flips the state.
	/// </summary>
	void OnClick () { if (enabled) value = !value; }
}
