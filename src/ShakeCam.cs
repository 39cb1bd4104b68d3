/*
 * Shakes cameras by jittering their viewport rects for a short, decaying time. StartShake sets an
 * amplitude and starting time from a strength of 0 to 3. Update offsets cam[0], and cam[1] when
 * includeUICamera is set, then divides the time by 1.1 each frame. Once the time falls to 0.002 or
 * below, it restores every camera in cam to the full viewport.
 */
using UnityEngine;

public class ShakeCam : MonoBehaviour
{
	public Camera[] cam;

	public bool isshakeCamera;

	public bool includeUICamera;

	private float shakeTime = 0.1f;

	private float shakeDelta = 0.0015f;

	private static ShakeCam _instance;

	public static ShakeCam Instance => _instance;

	private void Awake()
	{
		_instance = this;
	}

	public void StartShake(int shakeStrength)
	{
		StartShake(shakeStrength, false);
	}

	public void StartShake(int shakeStrength, bool shakeUI)
	{
		isshakeCamera = true;
		includeUICamera = shakeUI;
		// Strengths outside 0 to 3 keep the previous delta and time.
		switch (shakeStrength)
		{
		case 0:
			shakeDelta = 0.0003f;
			shakeTime = 0.1f;
			break;
		case 1:
			shakeDelta = 0.0005f;
			shakeTime = 0.13f;
			break;
		case 2:
			shakeDelta = 0.0015f;
			shakeTime = 0.16f;
			break;
		case 3:
			shakeDelta = 0.003f;
			shakeTime = 0.19f;
			break;
		}
	}

	private void Update()
	{
		if (!isshakeCamera)
		{
			return;
		}
		if (shakeTime <= 0.002)
		{
			for (int i = 0; i < cam.Length; i++)
			{
				cam[i].rect = new Rect(0f, 0f, 1f, 1f);
			}
			isshakeCamera = false;
			shakeTime = 0.1f;
		}
		else
		{
			// The offset is delta × time × 100 × a random value in [-1, 1]. Strength 2 starts at
			// up to 0.024 of the viewport and settles after 46 frames, since 0.16 / 1.1^46 ≤
			// 0.002.
			cam[0].rect = new Rect(shakeDelta * shakeTime * 100f * Random.Range(-1f, 1f), shakeDelta * shakeTime * 100f * Random.Range(-1f, 1f), 1f, 1f);
			if (includeUICamera)
			{
				cam[1].rect = new Rect(shakeDelta * shakeTime * 100f * Random.Range(-1f, 1f), shakeDelta * shakeTime * 100f * Random.Range(-1f, 1f), 1f, 1f);
			}
			shakeTime /= 1.1f;
		}
	}
}
