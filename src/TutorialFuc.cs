/*
 * Advances the running tutorial through MainTutorialGo when the object carrying this component is
 * clicked.
 */
using UnityEngine;

public class TutorialFuc : MonoBehaviour {

	void OnClick()
	{
		TutorialController.Instance.MainTutorialGo();
	}
}
