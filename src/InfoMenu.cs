/*
 * Opens and closes this panel by playing its alpha, scale and position tweens forward or in
 * reverse, with a click sound.
 */
using UnityEngine;

public class InfoMenu : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    public void InfoButtonClicked()
    {
        // The panel counts as closed when it is fully transparent or inactive. An inactive panel
        // is activated first so its tweens can run.
        if (GetComponent<UISprite>().alpha == 0 || !gameObject.activeInHierarchy)
        {
			NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip);
            if(!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
            GetComponent<TweenAlpha>().PlayForward();
            GetComponent<TweenScale>().PlayForward();
            GetComponent<TweenPosition>().PlayForward();
        }
        else
        {
			// Closing plays the same sound at 0.6 volume and reverses the tweens without
			// deactivating the object.
			NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.6f);
            GetComponent<TweenAlpha>().PlayReverse();
            GetComponent<TweenScale>().PlayReverse();
            GetComponent<TweenPosition>().PlayReverse();
        }
    }
}
