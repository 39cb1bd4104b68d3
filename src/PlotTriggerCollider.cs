/*
 * Holds a plot ID on a GameObject. It is 0 by default and the class has no behaviour of its own.
 */
using UnityEngine;

public class PlotTriggerCollider : MonoBehaviour {
	public int MeetCallPlotID=0;
}
