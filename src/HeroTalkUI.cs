/*
 * Floats a talk label over followTarget by copying the target's x, keeping its own y and setting z
 * to 0. It destroys itself when the target is null or inactive, and lastActiveTime accumulates the
 * seconds the sprite is visible.
 */
using UnityEngine;

public class HeroTalkUI : MonoBehaviour
{
    public float lastActiveTime;
    public GameObject followTarget;

    void Update()
    {
        if (GetComponent<UISprite>().alpha > 0)
        {
            lastActiveTime += Time.deltaTime;
        }

        if (followTarget != null)
        {
            if (!followTarget.activeInHierarchy)
            {
                Destroy(gameObject);
            }
            else
            {
                transform.position = new Vector3(followTarget.transform.position.x, transform.position.y, 0);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
