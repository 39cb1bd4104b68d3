/*
 * Every frame sets the sprite's alpha to 0 in SpeShowVersion and to 1 otherwise, leaving the
 * object itself active.
 */
using UnityEngine;

public class HideIfSpeshowVersion : MonoBehaviour
{
	void Update ()
	{
		if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
		{
            GetComponent<UISprite>().alpha = 0;
		}
        else
        {
            GetComponent<UISprite>().alpha = 1;
        }
	}
}
