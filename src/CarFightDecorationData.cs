/*
 * Serializable settings for one car-fight decoration: name, scale, name variants, limit lists and
 * placement flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CarFightDecorationData
{
    public string decorationName;
    public float baseScale = 1f;
    public int randomNameNum;

    public List<int> worldLimit;
    public List<int> numLimit;
    public bool onSide;
    public bool upsideCar;
    public bool noFlip;
}
