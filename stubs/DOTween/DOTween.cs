// Stand-in for DOTween (DG.Tweening): DOTween.To tweens a float through a getter and a setter
// over a duration in scaled time, with DOTween's default ease (out-quad), and SetLoops repeats it
// (Yoyo plays every other loop backward). A hidden object's component runs the tweens in the
// player loop; a finished tween is dropped.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public static class DOTween
    {
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new Tweener(getter, setter, endValue, duration);
            DOTweenComponent.Add(t);
            return t;
        }
    }

    public abstract class Tween
    {
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;

        // Advances by the time; true once the tween has finished.
        internal abstract bool Update(float delta);
    }

    public class Tweener : Tween
    {
        readonly DOGetter<float> getter;
        readonly DOSetter<float> setter;
        readonly float endValue;
        readonly float duration;
        bool started;
        float startValue;
        float elapsed;

        internal Tweener(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override bool Update(float delta)
        {
            // The start value is read when the tween first runs.
            if (!started)
            {
                started = true;
                startValue = getter();
            }
            elapsed += delta;
            int loop = duration > 0f ? (int)(elapsed / duration) : 0;
            bool finished = duration <= 0f || (loops >= 0 && loop >= loops);
            float position;
            if (finished)
            {
                loop = Mathf.Max(loops - 1, 0);
                position = 1f;
            }
            else position = (elapsed - loop * duration) / duration;

            float from = startValue, to = endValue;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1f - position;
            else if (loopType == LoopType.Incremental)
            {
                from += (endValue - startValue) * loop;
                to += (endValue - startValue) * loop;
            }
            float eased = -position * (position - 2f);
            setter(from + (to - from) * eased);
            return finished;
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Plays the tween the number of times (-1: forever), each loop as the type says.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    // The hidden object that runs the tweens each frame.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (t.Update(Time.deltaTime)) tweens.Remove(t);
        }
    }
}
