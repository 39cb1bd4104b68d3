// Stand-in for NGUI's NGUITools: the helpers the game calls to add children, play interface sounds
// and walk up the hierarchy.
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// Plays the clip once through the scene's audio listener; with no listener nothing hears it
	/// and null is returned.
	/// </summary>
	static public AudioSource PlaySound (AudioClip clip, float volume = 1f)
	{
		if (clip == null) return null;
		AudioListener listener = Object.FindObjectOfType<AudioListener>();
		if (listener == null) return null;
		AudioSource source = listener.GetComponent<AudioSource>();
		if (source == null) source = listener.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, volume);
		return source;
	}

	/// <summary>
	/// A new empty object under the parent, on the parent's layer.
	/// </summary>
	static public GameObject AddChild (GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null) Attach(parent, go);
		return go;
	}

	/// <summary>
	/// A copy of the prefab under the parent, on the parent's layer, at the parent's origin.
	/// </summary>
	static public GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (parent != null) Attach(parent, go);
		return go;
	}

	static void Attach (GameObject parent, GameObject go)
	{
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>
	/// A new sprite child drawn above every widget already under the object.
	/// </summary>
	static public UISprite AddSprite (GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			depth = Mathf.Max(depth, w.depth + 1);
		UISprite sprite = AddChild(go).AddComponent<UISprite>();
		sprite.name = "Sprite";
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.depth = depth;
		return sprite;
	}

	/// <summary>
	/// The first component of the type on the object or one of its parents.
	/// </summary>
	static public T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// Tells the widgets below that their parent changed. Nothing is drawn here, so there is
	/// nothing to rebuild.
	/// </summary>
	static public void MarkParentAsChanged (GameObject go) { }

	static public void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
