/*
 * Runs the icon's alpha tween while time is paused or the plot UI is active; otherwise stops the
 * tween and makes the sprite invisible.
 */
using UnityEngine;

public class PauseIconController : MonoBehaviour {

    void Update()
    {
        if (Time.timeScale <= 0.001f || PlotController.Instance.plotUI.activeInHierarchy == true)
        {
            GetComponent<TweenAlpha>().enabled = true;

        }
        else
        {
            GetComponent<TweenAlpha>().enabled = false;
            GetComponent<UISprite>().alpha = 0f;
        }
    }
}
