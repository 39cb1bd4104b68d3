/*
 * Moves a bird sprite horizontally across the sky and destroys it once it is fully past the sky
 * sprite's far edge. ResetBird randomizes its direction, speed, size, a start point just off the
 * opposite edge, its height and its depth.
 */
using UnityEngine;

public class BirdController : MonoBehaviour {
	public bool birdToRight;
	public float birdSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ((transform.localPosition.x >= 0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x + 0.5f*transform.localScale.x*GetComponent<SpriteRenderer>().sprite.bounds.size.x && birdToRight) || (transform.localPosition.x <= -0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 0.5f*transform.localScale.x*GetComponent<SpriteRenderer>().sprite.bounds.size.x && !birdToRight)) 
		{
			Destroy (this.gameObject);
		}
		else if(birdToRight)
		{
			// Subtracting Vector3.left moves the bird right.
			transform.localPosition -= Vector3.left*Time.deltaTime*birdSpeed;
		}
		else
		{
			transform.localPosition += Vector3.left*Time.deltaTime*birdSpeed;
		}
	}

	public void ResetBird()
	{
		birdToRight = (Random.Range (0, 2) == 0)? false:true;
		// Birds fly three times a random cloud speed.
		birdSpeed =3 * Random.Range (SkyController.Instance.cloudSpeedRange [0], SkyController.Instance.cloudSpeedRange [1]);
		transform.localScale = Vector3.one*Random.Range (0.35f, 0.7f);
		if(birdToRight)
		{
			GetComponent<SpriteRenderer> ().flipX = true;
			transform.localPosition = new Vector3 (-0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 0.5f*transform.localScale.x*GetComponent<SpriteRenderer>().sprite.bounds.size.x, GetBirdRandomY(transform.localScale.x),0);
		}
		else
		{
			GetComponent<SpriteRenderer> ().flipX = false;
			transform.localPosition = new Vector3 (0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x + 0.5f*transform.localScale.x * GetComponent<SpriteRenderer>().sprite.bounds.size.x, GetBirdRandomY(transform.localScale.x), 0);
		}
		// One chance in three of the near layer at z -2; otherwise the far layer at -6.01, each
		// with tiny jitter.
		if (Random.Range (0, 3) == 0)
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -2 + Random.Range (-0.001f, 0.001f));
		}
		else
		{
			transform.localPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, -6.01f + Random.Range (-0.001f, 0.001f));
		}
	}

	public float GetBirdRandomY(float localScale)
	{
		// Picks a height just below the sky's top edge; e.g. a sky 10 units tall gives y between 4
		// and 4.5.
		return Random.Range (0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.y - 0.5f, 0.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.y - 1f);
	}
}
