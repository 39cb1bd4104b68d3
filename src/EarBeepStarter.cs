/*
 * On Start, raises the controller's remaining beep time to this object's value and never lowers
 * it, so overlapping starters keep the longest time.
 */
using UnityEngine;
using Spine.Unity.Examples;

public class EarBeepStarter : MonoBehaviour
{
    public float earBeepTime;
    // Use this for initialization
    void Start()
    {
        if (earBeepTime > EarBeepController.Instance.earBeepTime)
        {
            EarBeepController.Instance.earBeepTime = earBeepTime;
        }
    }
}
