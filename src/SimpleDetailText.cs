/*
 * Holds inspector-set text and layout flags; the class itself does nothing with them.
 */
using UnityEngine;

public class SimpleDetailText : MonoBehaviour {
	public string text;
	public bool needChangeXPos;
	public int resizeHeightWidth;
	public bool forceUp;
	public bool needAutoTranslate;
	// Use this for initialization
	void Start () {
	
	}

}
