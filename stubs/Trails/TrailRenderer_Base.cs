// Stand-in for the PigeonCoopToolkit trail effects (PigeonCoopToolkit.Effects.Trails): the trail
// components hold what the code sets; nothing is drawn.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public abstract class TrailRenderer_Base : MonoBehaviour
    {
        /// <summary>Whether the trail lays down new points.</summary>
        public bool Emit = true;
    }

    public class SmokePlume : TrailRenderer_Base
    {
        /// <summary>Force that pushes the smoke's points each second.</summary>
        public Vector3 ConstantForce = Vector3.zero;
    }
}
