/*
 * Serializable data holder with two public integer fields and no behavior.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class PointRoad
{

	public int roadType;
	public int nextPointID;
}
