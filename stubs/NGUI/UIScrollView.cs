// Stand-in for NGUI's UIScrollView and UIWrapContent: a scrolled area whose content moves with
// MoveRelative and returns to where it started with ResetPosition. No scroll bars are drawn.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	Vector3 mStartPosition;
	bool mStartSet;

	void Awake () { RememberStart(); }

	void RememberStart ()
	{
		if (mStartSet) return;
		mStartSet = true;
		mStartPosition = transform.localPosition;
	}

	/// <summary>
	/// Moves the content by the given offset.
	/// </summary>
	public void MoveRelative (Vector3 relative)
	{
		RememberStart();
		transform.localPosition += relative;
	}

	/// <summary>
	/// Moves the content back to its start.
	/// </summary>
	public void ResetPosition ()
	{
		RememberStart();
		transform.localPosition = mStartPosition;
	}

	public void UpdateScrollbars () { }

	public void UpdatePosition () { }
}

public class UIWrapContent : MonoBehaviour
{
	/// <summary>
	/// Distance between the items that wrap around, in pixels.
	/// </summary>
	public int itemSize = 100;
}
