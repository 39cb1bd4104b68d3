// Stand-in for Unity's particles: ParticleSystem with its emission module, and the legacy
// ParticleEmitter, EllipsoidParticleEmitter and ParticleAnimator. No particle is simulated; the
// components hold what the code sets on them.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float startSize = 1f;
        public Color startColor = Color.white;
        public bool enableEmission = true;

        private float rateOverTime = 10f;

        public bool isPlaying { get; private set; }

        // As in Unity, the module is a struct that reads and writes the system it came from, so
        // setting it through a copy (or by reflection on a boxed copy) changes the system.
        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // A system is alive while it plays; withChildren also asks the systems below it.
        public bool IsAlive(bool withChildren)
        {
            if (isPlaying)
                return true;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child.isPlaying)
                        return true;
                }
            }
            return false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float rateOverTimeMultiplier
            {
                get { return system.rateOverTime; }
                set { system.rateOverTime = value; }
            }
        }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public float minSize = 0.1f;
        public float maxSize = 0.1f;
        public Vector3 worldVelocity;
        public Vector3 localVelocity;
        public Vector3 rndVelocity;
    }

    public class EllipsoidParticleEmitter : ParticleEmitter
    {
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[0];
        public Vector3 force;
        public Vector3 rndForce;
    }
}
