/*
 * On start, spawns a copy of a pickup prefab under the scene object "PickUps", placed at this
 * object's position plus its parent's position plus an offset.
 */
using UnityEngine;

public class CreateSpePickup : MonoBehaviour {

    public GameObject spePickUp;
    public Vector3 offSet;
	// Use this for initialization
	void Start () {
        GameObject tempPickUp = NGUITools.AddChild(GameObject.Find("PickUps"), spePickUp);
        // The spawn spot adds this object's and its parent's local positions plus offSet. For
        // example, (1,0,0), (10,2,0) and (0,0.5,0) give (11,2.5,0).
        tempPickUp.transform.localPosition = transform.localPosition + transform.parent.localPosition + offSet;
	}
}
