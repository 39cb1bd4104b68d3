/*
 * Plays a scale tween when the object is enabled, reverses it once timeDeactive seconds have
 * passed, and deactivates the object 0.2 seconds later.
 */
using UnityEngine;

public class DeactiveAfterTime : MonoBehaviour {

    public float timeDeactive;
    public float timeCount = 0;
    void OnEnable()
    {
        GetComponent<TweenScale>().PlayForward();
    }

    void Update()
    {
        timeCount += Time.deltaTime;
        if (timeCount > timeDeactive + .2f)
        {
            // The counter is reset before deactivating, so the next enable times from zero. For
            // example, with timeDeactive 2 the tween reverses from 2.0 to 2.2 seconds and the
            // object turns off after that.
            timeCount = 0;
            gameObject.SetActive(false);
        }
        else if(timeCount > timeDeactive)
        {
            // PlayReverse is called on every frame in the last 0.2 seconds.
            GetComponent<TweenScale>().PlayReverse();
        }
    }
}
