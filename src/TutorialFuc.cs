using UnityEngine;

public class TutorialFuc : MonoBehaviour {

	void OnClick()
	{
		// Sends TutorialGo to the object tagged GameController, which must have a handler for it.
		GameObject.FindGameObjectWithTag("GameController").SendMessage("TutorialGo");
	}
}
