/*
 * Passes this input's text to the player's ChangeArmyName, using the great-grandparent object's
 * numeric name as the index.
 */
using UnityEngine;

public class SubmitArmyNameChangeScript : MonoBehaviour {
	


	public void SubmitArmyNameChange () {
		GameObject.FindGameObjectWithTag("Player").GetComponent<RePlayer>().ChangeArmyName(int.Parse(transform.parent.parent.parent.name),GetComponent<UIInput>().value);
	}

}
