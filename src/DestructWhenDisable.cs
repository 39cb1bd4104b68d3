/*
 * Destroys the GameObject whenever this component gets disabled.
 */
using UnityEngine;

public class DestructWhenDisable : MonoBehaviour
{
    private void OnDisable()
    {
        Destroy(gameObject);
    }
}
