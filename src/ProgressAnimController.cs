/*
 * Shows bullet objects as progress rises: index i is activated once progress reaches i*0.19 and
 * deactivated when it falls below. Each newly shown bullet replays fade and scale tweens and a
 * random sound, and for i above 0 this object rotates from 60*(i-1) to 60*i degrees.
 */
using UnityEngine;

public class ProgressAnimController : MonoBehaviour {
	public GameObject[] bulletObj;
	public float progress;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < bulletObj.Length;i++){
			// For example, a progress of 0.4 shows indices 0 to 2 (thresholds 0, 0.19 and 0.38).
			if(i * 0.19f <= progress && !bulletObj[i].activeInHierarchy){
				bulletObj[i].SetActive(true);
				bulletObj[i].GetComponent<TweenAlpha>().ResetToBeginning();
				bulletObj[i].GetComponent<TweenAlpha>().PlayForward();
				bulletObj[i].GetComponent<TweenScale>().ResetToBeginning();
				bulletObj[i].GetComponent<TweenScale>().PlayForward();
                // The integer Random.Range excludes its upper bound, so clips 0 to 5 are chosen.
                NGUITools.PlaySound(Resources.Load("Sound/AddBullet/AddBullet" + Random.Range(0,6)) as AudioClip);
				if(i > 0){
					GetComponent<TweenRotation>().from = new Vector3(0,0,60) * (i - 1);
					GetComponent<TweenRotation>().to = new Vector3(0,0,60) * (i);
					GetComponent<TweenRotation>().ResetToBeginning();
					GetComponent<TweenRotation>().PlayForward();
				}
			}else if((i * 0.19f > progress) && bulletObj[i].activeInHierarchy){
				bulletObj[i].SetActive(false);
			}
		}
	}
}
