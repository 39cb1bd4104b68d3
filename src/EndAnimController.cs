/*
 * Plays a list of Spine animation objects one after another. The first object is activated and its
 * animation events are routed to HandleEvent, which plays a sound clip named after each event.
 * Each frame, once track 0 has no current entry, the object is deactivated and removed, and the
 * next one is started. The "Menu" scene is loaded after the last object, or at any time on Escape.
 */
using UnityEngine;
using Spine.Unity.Examples;
using Spine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class EndAnimController : MonoBehaviour
{
    public List<GameObject> endAnimation;

    // Use this for initialization
    void Start()
    {
        endAnimation[0].SetActive(true);
        endAnimation[0].GetComponent<Spine.Unity.SkeletonAnimation>().state.Event += HandleEvent;
    }
    void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        // The event's name selects the clip under Sound/StartAnim, played once at this object's
        // position.
        AudioSource.PlayClipAtPoint(Resources.Load("Sound/StartAnim/" + e.Data.Name) as AudioClip, transform.position);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
        if (endAnimation.Count > 0)
        {
            // An empty track 0 is taken as the end of the current animation.
            if (endAnimation[0].GetComponent<Spine.Unity.SkeletonAnimation>().state.GetCurrent(0) == null)
            {
                endAnimation[0].SetActive(false);
                endAnimation.Remove(endAnimation[0]);
                if (endAnimation.Count() == 0)
                {
                    SceneManager.LoadScene("Menu");
                }
                else
                {
                    endAnimation[0].SetActive(true);
                    endAnimation[0].GetComponent<Spine.Unity.SkeletonAnimation>().state.Event += HandleEvent;
                }
            }
        }
    }
}
