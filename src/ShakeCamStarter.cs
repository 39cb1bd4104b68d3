/*
 * Starts a camera shake of the set strength without UI shake.
 */
using UnityEngine;

public class ShakeCamStarter : MonoBehaviour
{
	public int shakeStrength;

	private void Start()
	{
		ShakeCam.Instance.StartShake(shakeStrength);
	}
}
