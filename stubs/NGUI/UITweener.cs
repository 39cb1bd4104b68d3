// Stand-in for NGUI's UITweener: the base of the tweens. Once enabled, a tween waits its delay,
// then moves its factor from 0 to 1 (or back) over its duration through the player loop; at the
// end it samples its end value, disables itself and runs its onFinished callbacks.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// The tween whose onFinished is running.
	/// </summary>
	static public UITweener current;

	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	bool mReverse = false;
	float mStartTime = 0f;
	float mFactor = 0f;

	public Direction direction { get { return mReverse ? Direction.Reverse : Direction.Forward; } }

	void Update ()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;

		if (!mStarted)
		{
			delta = 0f;
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		// A zero duration jumps to the end at once.
		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mReverse ? -step : step;

		if (duration <= 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener prev = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = prev;
		}
		else Sample(mFactor, false);
	}

	/// <summary>
	/// Applies the value for the factor.
	/// </summary>
	public void Sample (float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward () { Play(true); }

	public void PlayReverse () { Play(false); }

	/// <summary>
	/// Plays from the current factor in the given direction; a disabled tween waits its delay again.
	/// </summary>
	public void Play (bool forward = true)
	{
		mReverse = !forward;
		if (!enabled)
		{
			enabled = true;
			mStarted = false;
		}
	}

	/// <summary>
	/// Goes back to the start of the current direction and shows its value.
	/// </summary>
	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mReverse ? 1f : 0f;
		Sample(mFactor, false);
	}

	abstract protected void OnUpdate (float factor, bool isFinished);

	/// <summary>
	/// The tween of that type on the object (added if missing), set to play forward from the start
	/// over the duration.
	/// </summary>
	static public T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mReverse = false;
		comp.enabled = true;
		return comp;
	}

	public virtual void SetStartToCurrentValue () { }

	public virtual void SetEndToCurrentValue () { }
}
