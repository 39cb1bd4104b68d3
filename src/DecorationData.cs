/*
 * Serializable settings for one decoration type: animation objects, per-world and count limits,
 * vertical range, scale, draw order and flip control.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DecorationData {
    public string decorationName;
    public List<GameObject> decorationAnim;
    public int randomNameNum;
    public List<int> worldLimit;
    public List<int> numLimit;
    public List<float> yLimit;
    public float baseScale = 1;
    public bool beforePlayer = false;
    public bool noFlip = false;

    public bool finalSpeDecoration = false;
}
