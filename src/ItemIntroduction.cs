using UnityEngine;

public class ItemIntroduction : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		// The GameObject's name must match a sprite name in the atlas, and the icon is re-set
		// every frame.
		transform.Find("Icon").GetComponent<UISprite>().spriteName = this.name;
	}
}
