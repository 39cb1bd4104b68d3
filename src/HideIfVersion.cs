/*
 * Runs once at Start: deactivates the object when the version matches targetVersion, or when it
 * differs if ifNotVersion is set.
 */
using UnityEngine;

public class HideIfVersion : MonoBehaviour
{
	public bool ifNotVersion;
	public Version targetVersion;

	void Start ()
	{
		if (ifNotVersion && ReGameDataController.Instance.Version != targetVersion || !ifNotVersion && ReGameDataController.Instance.Version == targetVersion)
		{
			gameObject.SetActive(false);
		}
	}
}
