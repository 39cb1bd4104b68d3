// Stand-in for NGUI's TypewriterEffect: shows the text of the label on its object one character at
// a time, charsPerSecond of them a second in unscaled time. ResetToBeginning starts over with the
// label's current text; Finish shows the whole text at once.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset = 0;
	float mNextChar = 0f;
	bool mReset = true;
	bool mActive = false;

	/// <summary>
	/// Whether the text is still being typed.
	/// </summary>
	public bool isActive { get { return mActive; } }

	void OnEnable ()
	{
		mReset = true;
		mActive = true;
	}

	public void ResetToBeginning ()
	{
		mReset = true;
		mActive = true;
	}

	public void Finish ()
	{
		if (!mActive) return;
		mActive = false;
		// A reset that has not run yet leaves the whole text on the label already.
		if (mReset || mLabel == null) return;
		mCurrentOffset = mFullText.Length;
		mLabel.text = mFullText;
	}

	void Update ()
	{
		if (!mActive) return;

		if (mReset)
		{
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel != null ? mLabel.text : "";
			mCurrentOffset = 0;
			mNextChar = RealTime.time;
		}
		if (mLabel == null)
		{
			mActive = false;
			return;
		}

		float interval = 1f / Mathf.Max(1, charsPerSecond);
		while (mCurrentOffset < mFullText.Length && mNextChar <= RealTime.time)
		{
			mCurrentOffset++;
			mNextChar += interval;
		}
		mLabel.text = mFullText.Substring(0, mCurrentOffset);
		if (mCurrentOffset >= mFullText.Length) mActive = false;
	}
}
