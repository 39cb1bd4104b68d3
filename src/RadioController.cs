/*
 * Plays one random clip from radioClip, starting within its first 70 percent, and keeps background
 * music muted through ReBGMController.noBgm while alive; with no usable clip it destroys itself.
 */
using UnityEngine;

public class RadioController : MonoBehaviour
{
	public AudioClip[] radioClip;

	void Start()
	{
		if(this.radioClip.Length > 0 && this.radioClip[0] != null)
		{
			this.GetComponent<AudioSource>().clip = this.radioClip[Random.Range(0, this.radioClip.Length)];
			this.GetComponent<AudioSource>().time = Random.Range(0, this.GetComponent<AudioSource>().clip.length * 0.7f);
			this.GetComponent<AudioSource>().Play();
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	void Update()
	{
		ReGameController.Instance.GetComponent<ReBGMController>().noBgm = true;
	}

	void OnDestroy()
	{
		ReGameController.Instance.GetComponent<ReBGMController>().noBgm = false;
	}

}
