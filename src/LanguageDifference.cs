/*
 * Keeps this object only when the stored language code is "CN" and destroys it for every other
 * language.
 */
using UnityEngine;

public class LanguageDifference : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        if (PlayerPrefs.GetString("Language") == "CN")
        {
            gameObject.SetActive(true);
        }
        else
        {
            Destroy(gameObject);
        }
	}
}
