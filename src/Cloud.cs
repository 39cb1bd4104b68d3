/*
 * Moves a cloud sprite sideways across the sky sprite held by SkyController.Instance and recycles
 * it once it has fully left the sky's edge. Each frame, Update either moves the cloud or, once it
 * is past the edge it is heading for, calls ResetCloud(true). That reset gives the cloud a new
 * sprite, speed, size, flip, height and depth, and sends it back the other way. ResetCloud(false)
 * places it at a random x with a random direction. Edge and height limits are measured from the
 * sky sprite's width and height and the cloud's scaled sprite size.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public bool cloudToRight;
    public float cloudSpeed;
    public Sprite[] cloudSprite;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
	    // The edge is half the sky width plus half the scaled cloud width, so the cloud is fully
	    // out of view first. For example, with a sky 20 wide, a cloud sprite 4 wide and scale 0.5,
	    // the right edge is 10 + 1 = 11.
	    if(transform.localPosition.x >= .5f * SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x + .5f * transform.localScale.x * GetComponent<SpriteRenderer>().sprite.bounds.size.x && cloudToRight
            || transform.localPosition.x <= -.5f * SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x - .5f * transform.localScale.x * GetComponent<SpriteRenderer>().sprite.bounds.size.x && !cloudToRight
            )
        {
		    ResetCloud(true);
	    }
	    else
	    {
		    if(cloudToRight)
		    {
			    // Subtracting Vector3.left adds to x, so clouds flagged cloudToRight move toward
			    // +x at cloudSpeed units per second.
			    transform.localPosition -= Vector3.left * Time.deltaTime * cloudSpeed;
		    }
		    else
		    {
			    transform.localPosition += Vector3.left * Time.deltaTime * cloudSpeed;
		    }
	    }
    }

    public void ResetCloud(bool fromSide)
    {
	    // The sprite and scale must be set before xLeft and xRight are computed, because both
	    // limits use the new scaled sprite width.
	    GetComponent<SpriteRenderer>().sprite = cloudSprite[Random.Range(0, cloudSprite.Length)];
	    cloudSpeed = Random.Range(SkyController.Instance.cloudSpeedRange[0], SkyController.Instance.cloudSpeedRange[1]);
	    transform.localScale = Vector3.one*Random.Range(0.2f, 0.6f);
	    GetComponent<SpriteRenderer>().flipX = Random.Range(0,2) == 0 ? true : false;
	    float xPosition = 0;
        float xLeft = -.5f * SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x - .5f * transform.localScale.x * GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        float xRight = .5f * SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.x + .5f * transform.localScale.x * GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        if (fromSide)
	    {
		    // The cloud starts from the edge it just crossed, or further out if it already passed
		    // it, and then has its direction flipped so it comes back across the sky.
		    xPosition = cloudToRight ? Mathf.Max(transform.localPosition.x, xRight) : Mathf.Min(transform.localPosition.x, xLeft);
		    cloudToRight = !cloudToRight;
	    }
	    else
	    {
		    xPosition = Random.Range(xLeft, xRight);
		    cloudToRight = Random.Range(0,2) == 0 ? true : false;
	    }
	    transform.localPosition = new Vector3(xPosition,
			    GetCloudRandomY(transform.localScale.x), transform.localPosition.z);
	    // Random.Range(0, 3) returns 0, 1 or 2, so about one cloud in three gets the z of -6.01
	    // and the rest get -2.
	    if(Random.Range(0,3) == 0)
	    {
		    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -6.01f);
	    }
	    else
	    {
		    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -2f);
	    }
    }

    public float GetCloudRandomY(float localScale)
    {
	    // Picks y from a band near the top of the sky: from half the sky height minus twice the
	    // scaled cloud height up to half the sky height minus half of it.
	    return Random.Range(.5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.y - 2f * localScale * GetComponent<SpriteRenderer>().sprite.bounds.size.y,
                             .5f*SkyController.Instance.GetComponent<SpriteRenderer>().sprite.bounds.size.y - .5f * localScale * GetComponent<SpriteRenderer>().sprite.bounds.size.y);
    }
}
