using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
    public Vector3 rotation;

    public Space space = Space.Self;
    // Update is called once per frame
    void Update()
    {
        // Rotation is given in degrees per second on each axis.
        transform.Rotate(rotation * Time.deltaTime, space);
    }
}
