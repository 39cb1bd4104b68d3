/*
 * Runs one floating damage number. After leftTime runs out, the text rises and fades, and it is
 * removed from the hero, car or car-hero object that created it.
 */
using UnityEngine;

public class DamageTextSource : MonoBehaviour {

    public Hero creater;
    public CarController creater_Car;
    public CarHeroController creater_CarHero;
    public HeroData source;
    public GameObject sourceObj;
    public float damage;

    public float leftTime;
	
	// Update is called once per frame
	void Update () {
        // While leftTime is below zero, DamageTextGoUp runs on each frame.
        leftTime -= Time.deltaTime;
        if(leftTime < 0)
        {
            DamageTextGoUp();
        }
	}

    void DamageTextGoUp()
    {
        GetComponent<TweenPosition>().from = transform.localPosition;
        // The tween starts from the text's current spot and moves it up 1.6 units over 1.2
        // seconds.
        GetComponent<TweenPosition>().to = GetComponent<TweenPosition>().from + new Vector3(0, 1.6f, 0);
        GetComponent<TweenPosition>().duration = 1.2f;
        GetComponent<TweenPosition>().PlayForward();
        // This clears DestroyAfterTimeOld's stopped flag as the rise and fade begin.
        GetComponent<DestroyAfterTimeOld>().stopped = false;

        GetComponent<TweenAlpha>().PlayForward();

        // Any of the three creators that is set removes this text from its list, so more than one
        // may be notified.
        if(creater != null)
        {
            creater.RemoveDamageText(gameObject);
        }
        if(creater_Car != null)
        {
            creater_Car.RemoveDamageText(gameObject);
        }
        if(creater_CarHero != null)
        {
            creater_CarHero.RemoveDamageText(gameObject);
        }
    }
}
