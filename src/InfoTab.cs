using UnityEngine;

public class InfoTab : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Called by the UI, for example from a tween finish event, to remove this tab.
	/// </summary>
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
