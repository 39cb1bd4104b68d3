/*
 * In Awake, shows the PS4 object only when the saved Platform preference is exactly "PS4". Any
 * other or missing value shows the Windows object instead.
 */
using UnityEngine;

public class PlatformChangeObject : MonoBehaviour {
    public GameObject WINObject;

    public GameObject PS4Object;
    void Awake()
    {
        if (PlayerPrefs.GetString("Platform") != "PS4")
        {
            WINObject.SetActive(true);
            PS4Object.SetActive(false);
        }
        else if (PlayerPrefs.GetString("Platform") == "PS4")
        {
            WINObject.SetActive(false);
            PS4Object.SetActive(true);
        }
    }
}
