/*
 * NGUI tweener that counts a UILabel's integer text from `from` to `to`. OnUpdate interpolates
 * linearly by factor and rounds, for example 100 to 200 at factor 0.25 gives 125. The value
 * property parses and writes the label text. Begin starts from the label's current number. A
 * duration of 0 or less jumps straight to the end value and disables the tween.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
[AddComponentMenu("NGUI/Tween/Tween Text")]
public class TweenText : UITweener
{
	UILabel mWidget;
	public int from = 100;
	public int to = 100;
	
	public UILabel cachedWidget
	{
		get
		{
			// Cached after the first lookup; the lookup repeats while the result is null.
			if (mWidget == null) mWidget = GetComponent<UILabel>();
			return mWidget;
		}
	}
	
	[System.Obsolete("Use 'value' instead")]
	public int num { get { return this.value; } set { this.value = value; } }

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public int value { get { return System.Convert.ToInt32(cachedWidget.text); } set { cachedWidget.text = value.ToString(); } }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public TweenText Begin (UILabel widget, float duration, int num)
	{
		TweenText comp = UITweener.Begin<TweenText>(widget.gameObject, duration);
		// The label must already hold an integer string, otherwise Convert.ToInt32 throws.
		comp.from = System.Convert.ToInt32(widget.text);
		comp.to = num;

		if (duration <= 0f)
		{
			// Sample(1, true) writes the end value at once for an instant tween.
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	[ContextMenu("Set 'From' to current value")]
	public override void SetStartToCurrentValue () { from = value; }

	[ContextMenu("Set 'To' to current value")]
	public override void SetEndToCurrentValue () { to = value; }

	[ContextMenu("Assume value of 'From'")]
	void SetCurrentValueToStart () { value = from; }

	[ContextMenu("Assume value of 'To'")]
	void SetCurrentValueToEnd () { value = to; }
}
