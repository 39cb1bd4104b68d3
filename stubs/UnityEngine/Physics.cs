// Stand-in for Unity's physics: Physics, Ray, RaycastHit, Collider, BoxCollider, Rigidbody,
// ForceMode and LayerMask. No physics is simulated: colliders and bodies hold what the code sets,
// and a raycast hits nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Acceleration
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;

        // No simulation runs, so a torque changes nothing.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
        }
    }

    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers; any other name is a layer of the game's project and gets the
        // next free user layer (8 and up), the same one for the same name.
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        private static int nextUserLayer = 8;

        public int value;

        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer))
            {
                layer = nextUserLayer < 32 ? nextUserLayer++ : -1;
                layers.Add(layerName, layer);
            }
            return layer;
        }
    }
}
