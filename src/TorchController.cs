/*
 * Turns campFire on when the world hour is 5 or lower, or 19 or higher, and off otherwise, calling
 * SetActive only when the state must change.
 */
using UnityEngine;

public class TorchController : MonoBehaviour
{
    public GameObject campFire;
    void Update()
    {
        if (ReGameController.Instance.worldData.hour <= 5
            || ReGameController.Instance.worldData.hour >= 19)
        {
            if (!campFire.activeInHierarchy)
            {
                campFire.SetActive(true);
            }
        }
        else
        {
            if (campFire.activeInHierarchy)
            {
                campFire.SetActive(false);
            }
        }
    }
}
