/*
 * On start, loops the Spine animation named "animation" at a random speed between minTimeScale and
 * maxTimeScale, falling back to 0.8 to 1.2 when either bound is 0.
 */
using UnityEngine;
using Spine.Unity;

public class RandomAnimTime : MonoBehaviour {
    public float minTimeScale;
    public float maxTimeScale;

    // Use this for initialization
    void Start ()
    {
        if(minTimeScale == 0 || maxTimeScale == 0)
        {
            minTimeScale = 0.8f;
            maxTimeScale = 1.2f;
        }

        GetComponent<SkeletonAnimation>().state.SetAnimation(Random.Range(0, (int)(GetComponent<SkeletonAnimation>().skeleton.data.FindAnimation("animation").duration * 30)), "animation", true);
        GetComponent<SkeletonAnimation>().timeScale = Random.Range(minTimeScale, maxTimeScale);
    }
}
