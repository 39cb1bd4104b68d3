/*
 * Keeps a talk label at a target's position plus offSet, and destroys itself once the target is
 * null or inactive.
 */
using UnityEngine;

public class TalkTextFollowTarget : MonoBehaviour {

	public string talkText ;
	public GameObject followTarget;
	public Vector3 offSet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// An empty talkText leaves the label's existing text unchanged.
		if (talkText !=""){
			transform .Find ("NPCTalkText").GetComponent <UILabel >().text =talkText ;
		}
		if (followTarget!=null ){
			if (!followTarget .activeInHierarchy ){
				Destroy (gameObject );
			}else {
				transform .position = followTarget .transform .position +offSet ;
			}
		}else {
			Destroy (gameObject );
		}
	}
}
