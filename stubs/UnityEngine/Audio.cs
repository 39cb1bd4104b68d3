// Stand-in for Unity's audio: AudioSource, AudioClip and AudioListener. Nothing sounds here; the
// sources hold what the code sets on them.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // A placeholder clip has no samples, so its length is 0.
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public int priority = 128;
        public float time;

        // The clip that PlayOneShot was last asked to play.
        public AudioClip lastOneShot;

        private float _volume = 1f;

        // Unity keeps a source's volume between 0 and 1.
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            lastOneShot = clip;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
