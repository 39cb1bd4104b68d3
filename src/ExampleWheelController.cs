/*
 * Applies arrow-key torque to a wheel Rigidbody each frame and feeds its spin rate, scaled and
 * clamped, into a motion-amount shader property on an optional renderer.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;

    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    // Use this for initialization
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Allows spin up to 100 rad/s, and the division by 100 in Update maps that cap to the
        // range -1 to 1.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f* acceleration,0,0), ForceMode.Acceleration);
        }
        else if(Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // The sign is flipped so that Up-arrow spin reads as positive. For example, an
        // angularVelocity.x of -40 gives 0.4, which the clamp below cuts to 0.25.
        float speed = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(speed, -0.25f, 0.25f));
        }
    }

    static class Uniforms
    {
        /// <summary>
        /// The property ID is resolved once and reused for every SetFloat call.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
