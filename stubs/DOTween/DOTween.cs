// Stand-in for DOTween (DG.Tweening), the tweening library: tweens, sequences, the shortcuts and the
// path component that the game's scripts call. Tweens move their values over game time, updated once a
// frame from a behaviour on an object kept across scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutCubic }

    public abstract class Tween
    {
        internal TweenCallback onComplete;
        /// <summary>
        /// Left unset, this is Linear in this stub, whereas DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease;
        internal float delay;
        internal int loops = 1;
        internal bool killed;
        int loopsDone;

        // With complete, it first jumps to its end and runs OnComplete.
        public void Kill(bool complete = false)
        {
            if (complete && !killed) Step(float.PositiveInfinity);
            killed = true;
        }

        // Moves it on by dt seconds: the time left over once it has ended, else -1.
        internal float Step(float dt)
        {
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return -1;
                dt = -delay;
                delay = 0;
            }
            while (true)
            {
                float left = Play(dt);
                if (left < 0) return -1;
                if (++loopsDone >= loops)
                {
                    onComplete?.Invoke();
                    return left;
                }
                Rewind();
                dt = left;
            }
        }

        internal void Restart()
        {
            loopsDone = 0;
            Rewind();
        }

        protected abstract float Play(float dt);
        protected abstract void Rewind();
        internal abstract bool TargetGone { get; }
    }

    // Reads its start value when it starts, through begin, which returns how to apply a progress of 0 to 1.
    public class Tweener : Tween
    {
        readonly Component target;
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;

        internal Tweener(Component target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        protected override float Play(float dt)
        {
            apply ??= begin();
            elapsed += dt;
            float p = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            apply(ease == Ease.InOutCubic ? (p < 0.5f ? 4 * p * p * p : 1 - (float)Math.Pow(2 - 2 * p, 3) / 2) : p);
            return elapsed >= duration ? elapsed - duration : -1;
        }

        protected override void Rewind() => elapsed = 0;

        internal override bool TargetGone => target != null && target.gameObject.destroyed;
    }

    public class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        int index;

        // The tween then plays only inside the sequence, after what came before it.
        public Sequence Append(Tween tween)
        {
            DOTween.tweens.Remove(tween);
            items.Add(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) => Append(new Tweener(null, 0, () => _ => { }) { onComplete = callback });

        public Sequence AppendInterval(float interval) => Append(new Tweener(null, interval, () => _ => { }));

        protected override float Play(float dt)
        {
            for (; index < items.Count; index++)
            {
                dt = items[index].Step(dt);
                if (dt < 0) return -1;
            }
            return dt;
        }

        protected override void Rewind()
        {
            index = 0;
            items.ForEach(t => t.Restart());
        }

        internal override bool TargetGone => items.Any(t => t.TargetGone);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            if (runner == null || runner.gameObject.destroyed)
            {
                tweens.Clear();
                var holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
            return tween;
        }
    }

    // A tween whose target's object has been destroyed is killed without OnComplete.
    class TweenRunner : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in DOTween.tweens.ToList())
                if (tween.killed || tween.TargetGone || tween.Step(Time.deltaTime) >= 0)
                {
                    tween.killed = true;
                    DOTween.tweens.Remove(tween);
                }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        /// <summary>
        /// In this stub, -1 plays the tween once, since loopsDone reaches 1 and already passes it.
        /// DOTween takes -1 as endless loops.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            To(t, duration, () => t.position, v => t.position = v, end);

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            To(t, duration, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), v => new Vector3(end, v.y, v.z));

        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            To(t, duration, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), v => new Vector3(v.x, end, v.z));

        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
            To(t, duration, () => t.localPosition, v => t.localPosition = v, end);

        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
            To(t, duration, () => t.localPosition, v => t.localPosition.y = v.y, v => new Vector3(v.x, end, v.z));

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            To(t, duration, () => t.localScale, v => t.localScale = v, end);

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);

        public static Tweener DOFade(this Image image, float end, float duration) =>
            To(image, duration, () => new Vector3(image.color.a, 0), v => image.color.a = v.x, new Vector3(end, 0));

        /// <summary>
        /// This stub ignores vibrato, randomness and snapping and picks a fresh random offset each
        /// frame. DOTween uses vibrato and randomness to shape the shake, and snapping to round it
        /// to whole values.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) =>
            Shake(t, duration, () => t.localPosition, v => t.localPosition = v, strength, fadeOut);

        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut) =>
            Shake(t, duration, () => t.localScale, v => t.localScale = v, strength, fadeOut);

        static Tweener To(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
            To(target, duration, get, set, _ => end);

        static Tweener To(Component target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) =>
            DOTween.Play(new Tweener(target, duration, () =>
            {
                Vector3 from = get(), to = end(from);
                return p => set(from + (to - from) * p);
            }));

        // Random offsets of the given strength, ending where it began; fadeOut lets them die down.
        static Tweener Shake(Component target, float duration, Func<Vector3> get, Action<Vector3> set, float strength, bool fadeOut) =>
            DOTween.Play(new Tweener(target, duration, () =>
            {
                var origin = get();
                return p => set(p >= 1 ? origin
                    : origin + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * (fadeOut ? 1 - p : 1)));
            }));
    }

    // The path component: DORestart moves the object through the waypoints from the first.
    public class DOTweenPath : MonoBehaviour
    {
        public string id;
        public List<Vector3> wayPoints = new List<Vector3>();
        public float duration;
        Tweener tween;

        public void DORestart()
        {
            tween?.Kill();
            tween = DOTween.Play(new Tweener(transform, duration, () => p =>
            {
                float f = p * (wayPoints.Count - 1);
                int i = Math.Min((int)f, wayPoints.Count - 2);
                transform.position = wayPoints[i] + (wayPoints[i + 1] - wayPoints[i]) * (f - i);
            }));
        }
    }
}
