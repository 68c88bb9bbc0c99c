// Stand-in for DOTween (DG.Tweening), which no registry serves: a small tween engine on the stand-in engine's
// frames. A tween moves its value from where it is when it starts (or from From's value) to its end over its
// duration with its ease; a Sequence plays its Append, Join, AppendInterval and AppendCallback entries on one
// timeline. Tweens and sequences start by themselves, honour SetDelay and call OnComplete when done.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InSine, InOutSine, InQuad, OutQuad, InCubic, OutCubic, InBack, OutBack }
    public enum PathType { Linear, CatmullRom }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool begun, completed;

        internal virtual void Begin() { }
        internal abstract void Apply(float progress);

        // Plays the tween at a time after its start; the first call takes the start value.
        internal void Goto(float t)
        {
            if (completed) return;
            if (!begun) { begun = true; Begin(); }
            Apply(Eased(duration <= 0 ? 1 : Mathf.Clamp01(t / duration)));
            if (t >= duration)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        float Eased(float p)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.InSine: return 1 - (float)Math.Cos(p * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * p) - 1) / 2;
                case Ease.InQuad: return p * p;
                case Ease.OutQuad: return p * (2 - p);
                case Ease.InCubic: return p * p * p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                case Ease.InBack: return c3 * p * p * p - c1 * p * p;
                case Ease.OutBack: return 1 + c3 * (p - 1) * (p - 1) * (p - 1) + c1 * (p - 1) * (p - 1);
                default: return p;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    internal class ValueTween<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool fromSet;

        public ValueTween(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.get = get; this.set = set; this.end = end; this.duration = duration; this.lerp = lerp;
            DOTween.Play(this);
        }

        internal override void MakeFrom()
        {
            start = end;
            end = get();
            set(start);
            fromSet = true;
        }

        internal override void Begin() { if (!fromSet) start = get(); }
        internal override void Apply(float p) => set(lerp(start, end, p));
    }

    public class Sequence : Tween
    {
        class Entry { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Entry> entries = new List<Entry>();
        float lastInsert;

        internal Sequence() { ease = Ease.Linear; DOTween.Play(this); }

        internal Sequence Insert(float at, Tween t)
        {
            DOTween.Stop(t);
            at += t.delay;
            t.delay = 0;
            entries.Add(new Entry { at = at, tween = t });
            duration = Math.Max(duration, at + t.duration);
            return this;
        }

        public Sequence Append(Tween t) { lastInsert = duration; return Insert(duration, t); }
        public Sequence Join(Tween t) => Insert(lastInsert, t);
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback)
        {
            entries.Add(new Entry { at = duration, callback = callback });
            return this;
        }

        internal override void Apply(float p)
        {
            float t = p * duration;
            foreach (Entry e in entries.ToList())
            {
                if (t < e.at) continue;
                if (e.tween != null) e.tween.Goto(t - e.at);
                else if (!e.fired) { e.fired = true; e.callback(); }
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Play(Tween t) => playing.Add(t);
        internal static void Stop(Tween t) => playing.Remove(t);
        internal static void Clear() => playing.Clear();

        // Called by the engine once a frame.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in playing.ToList())
            {
                t.elapsed += deltaTime;
                if (t.elapsed < t.delay) continue;
                t.Goto(t.elapsed - t.delay);
                if (t.completed) playing.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
    }

    public static class ShortcutExtensions
    {
        static float F(float a, float b, float p) => a + (b - a) * p;
        static Vector3 V(Vector3 a, Vector3 b, float p) => Vector3.LerpUnclamped(a, b, p);

        static Tweener To<T>(Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp) =>
            new ValueTween<T>(get, set, end, duration, lerp);

        public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
            To(() => t.localScale, v => t.localScale = v, end, duration, V);
        public static Tweener DOScale(this Transform t, float end, float duration) =>
            t.DOScale(new Vector3(end, end, end), duration);
        public static Tweener DOScaleY(this Transform t, float end, float duration) =>
            To(() => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), end, duration, F);
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            To(() => t.localPosition, v => t.localPosition = v, end, duration, V);
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false) =>
            To(() => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), end, duration, F);
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false) =>
            To(() => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, duration, F);
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false) =>
            To(() => t.position, v => t.position = v, end, duration, V);
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            To(() => t.localEulerAngles, v => t.localEulerAngles = v, end, duration, V);

        // A path through the current position and the waypoints, a Catmull-Rom curve or straight segments.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            List<Vector3> points = null;
            return To(() => 0f, p =>
            {
                if (points == null) points = new[] { t.position }.Concat(path).ToList();
                int segments = points.Count - 1;
                int i = Math.Min((int)(p * segments), segments - 1);
                float u = p * segments - i;
                Vector3 p0 = points[Math.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Math.Min(i + 2, segments)];
                t.position = pathType == PathType.Linear ? V(p1, p2, u) :
                    (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f;
            }, 1f, duration, F);
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 end, float duration, bool snapping = false) =>
            To<Vector3>(() => t.sizeDelta, v => t.sizeDelta = v, end, duration, V);
        public static Tweener DOPreferredSize(this LayoutElement e, Vector2 end, float duration, bool snapping = false) =>
            To<Vector3>(() => new Vector3(e.preferredWidth, e.preferredHeight), v => { e.preferredWidth = v.x; e.preferredHeight = v.y; }, end, duration, V);

        public static Tweener DOFade(this CanvasGroup g, float end, float duration) =>
            To(() => g.alpha, v => g.alpha = v, end, duration, F);
        public static Tweener DOFade(this Graphic g, float end, float duration) =>
            To(() => g.color.a, v => { Color c = g.color; c.a = v; g.color = c; }, end, duration, F);
        public static Tweener DOFade(this AudioSource a, float end, float duration) =>
            To(() => a.volume, v => a.volume = v, end, duration, F);
        public static Tweener DOColor(this Graphic g, Color end, float duration) =>
            To(() => g.color, v => g.color = v, end, duration, Color.LerpUnclamped);
    }
}

namespace DG.Tweening.Core
{
    // Only named in a `using`.
    internal static class Namespace { }
}

namespace DG.Tweening.Plugins.Options
{
    // Only named in a `using`.
    internal static class Namespace { }
}
