/*
 * Makes the target object follow this object's active state.
 */
using UnityEngine;

public class KeepSameActive : MonoBehaviour 
{
    public GameObject target;
    void OnEnable()
    {
        target.SetActive(true);
    }

    void OnDisable()
    {
        target.SetActive(false);
    }
}
