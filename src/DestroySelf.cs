/*
 * Gives a public method that destroys this component's whole GameObject.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public void DestroySelfObj()
    {
        Destroy(gameObject);
    }
}
