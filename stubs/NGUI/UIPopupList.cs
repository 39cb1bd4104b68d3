// Stand-in for NGUI's UIPopupList: a drop-down list of items and the chosen one; a choice runs
// onChange with UIPopupList.current naming the list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	/// <summary>
	/// The list whose onChange is running.
	/// </summary>
	static public UIPopupList current;

	public List<string> items = new List<string>();

	/// <summary>
	/// When set, no item is chosen until the player picks one.
	/// </summary>
	public bool noDefault = false;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}
