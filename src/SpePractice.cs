/*
 * On release, passes this object's name parsed as an integer to ChooseSpePractice, so the name
 * must be digits.
 */
using UnityEngine;

public class SpePractice : MonoBehaviour {
	
	void OnPress(bool bpress){
		if(!bpress){
			HQUIController.Instance.ChooseSpePractice(int.Parse(gameObject.name));
		}
		
	}
}
