/*
 * Sets the sprite animation's frame rate from the slider value; e.g. 0.5 gives 15 frames per
 * second.
 */
using UnityEngine;

public class SpeedBar : MonoBehaviour {
	public UISpriteAnimation spriteAnim;
	// Use this for initialization
	void Start () {
	
	}

	public void OnSliderChange(){
		// Callbacks with no current progress bar are ignored.
		if(UIProgressBar.current != null){
			spriteAnim.framesPerSecond = Mathf.RoundToInt(UIProgressBar.current.value * 30);
		}


	}
}
