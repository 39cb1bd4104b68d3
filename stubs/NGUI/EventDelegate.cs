// Stand-in for NGUI's EventDelegate: a callback held in a control's onChange or a tween's
// onFinished list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback ();

	Callback mCallback;

	public EventDelegate (Callback call) { mCallback = call; }

	public void Execute () { if (mCallback != null) mCallback(); }

	/// <summary>
	/// Runs every callback of the list, in order.
	/// </summary>
	static public void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}
}
