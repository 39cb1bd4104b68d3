/*
 * Serializable grid layout data: origin position, cell width and height, column limit.
 */
using System;
using UnityEngine;


[Serializable]
public class GridSetting
{
    public Vector3 pos;
    public float cellWidth;
    public float cellHeight;
    public int columnLimit;
}
