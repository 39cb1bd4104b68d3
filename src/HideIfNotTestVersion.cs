/*
 * Hides its object unless in a test world and not SpeShowVersion; once the object is inactive,
 * Update stops running.
 */
using UnityEngine;

public class HideIfNotTestVersion : MonoBehaviour
{
	void Update ()
	{
		if (!ReGameController.Instance.worldData.testVersion || ReGameDataController.Instance.Version == Version.SpeShowVersion)
		{
			gameObject.SetActive(false);
		}
	}
}
