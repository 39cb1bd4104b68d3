/*
 * Trigger volume that destroys any entering object tagged PickUp or Decoration.
 */
using UnityEngine;

public class DestroyBox : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PickUp" || other.tag == "Decoration")
        {
            Destroy(other.gameObject);
        }
    }
}
