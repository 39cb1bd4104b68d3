/*
 * On press, sends ShowPostcardInfo to the "Collection" object with this object's name parsed as an
 * integer.
 */
using UnityEngine;

public class PostcardCollection : MonoBehaviour {

	GameObject collection;

	void Awake () {
		collection = GameObject.Find("Collection");
	}

	void OnPress (bool bpress) {
		if (bpress) {
			collection.SendMessage("ShowPostcardInfo",int.Parse(gameObject.name));
		}
	}
}
