using UnityEngine;

public class StepSand : MonoBehaviour {
	public Vector3 randomSpeed;
	// Use this for initialization
	void Start () {
		// The X range is biased negative, so grains tend to drift left; all drift stays in the
		// panel's local plane.
		randomSpeed = new Vector3(Random.Range(-0.3f,0.2f),Random.Range(-0.2f,0.2f),0);
		float scale = Random.Range(1.2f,1.5f);
		GetComponent<TweenScale>().to = Vector3.one*scale;
		transform.Rotate(new Vector3(0,0,Random.Range(-90,90)));
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition += randomSpeed * Time.deltaTime;
	}

	/// <summary>
	/// Presumably an animation or tween event hook; nothing here calls it.
	/// </summary>
	public void DestroySand(){
		Destroy(gameObject);
	}
}
