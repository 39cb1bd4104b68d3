/*
 * A press plays the Paper child's position, rotation and scale tweens backwards, hides the back
 * child, ends the paper info and plays a sound.
 */
using UnityEngine;

public class PaperUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnPress(bool bpress)
	{
		// Presses are ignored while the position tween is still running or after the collider has
		// been switched off.
		if (bpress && !transform.Find("Paper").GetComponent<TweenPosition>().enabled
            && GetComponent<BoxCollider>().enabled)
        {
			transform.Find("back").gameObject.SetActive(false);
			transform.Find("Paper").GetComponent<TweenPosition>().from = new Vector3 (-1000f, -1000f, 0f);
			transform.Find("Paper").GetComponent<TweenPosition>().PlayReverse();
			transform.Find("Paper").GetComponent<TweenRotation>().PlayReverse();
			transform.Find("Paper").GetComponent<TweenScale>().PlayReverse();
            // Turning the collider off makes later presses fail the check above.
            GetComponent<BoxCollider>().enabled = false;
            AreaGameController.Instance.StopPaperInfo();
            GetComponent<AudioSource>().Play();
		}
	}
}
