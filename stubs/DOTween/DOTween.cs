// Replacement for DOTween (DG.Tweening): a small working tween engine with the members SOMII calls.
// Tweens run over the Unity stand-in's time, from the Update of a hidden DontDestroyOnLoad
// MonoBehaviour as DOTween's own; a tween whose target was destroyed is killed (safe mode).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        OutQuart,
        InExpo,
        OutBack
    }

    public class Tween
    {
        internal object id;
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed, delayElapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, completedLoops;
        internal bool autoKill = true, playing = true, started, complete, killed, isFrom;
        internal TweenCallback onComplete;
        internal Action startup;
        internal Action<float> apply;
        internal Action rewind;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuart:
                    return 1f - (float)Math.Pow(1 - t, 4);
                case Ease.InExpo:
                    return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default:
                    return 1f - (1 - t) * (1 - t);
            }
        }

        internal void Update(float dt)
        {
            if (!started)
            {
                delayElapsed += dt;
                if (delayElapsed < delay - 1e-4f)
                    return;
                dt = delayElapsed - delay;
                started = true;
                startup?.Invoke();
            }
            elapsed += dt;
            if (duration <= 0 || elapsed >= duration - 1e-4f)
            {
                apply(1);
                completedLoops++;
                if (loops < 0 || completedLoops < loops)
                {
                    elapsed = 0;
                    return;
                }
                complete = true;
                playing = false;
                if (autoKill)
                    killed = true;
                try
                {
                    onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                return;
            }
            apply(Evaluate(ease, elapsed / duration));
        }

        internal void Restart(bool includeDelay)
        {
            if (started)
                rewind?.Invoke();
            elapsed = 0;
            completedLoops = 0;
            complete = false;
            playing = true;
            if (includeDelay)
            {
                delayElapsed = 0;
                started = false;
            }
            else if (!started)
            {
                delayElapsed = delay;
            }
        }
    }

    public class Tweener : Tween
    {
        // A tween between a captured start value and an end value.
        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            T start = default(T), end = endValue;
            t.startup = () =>
            {
                if (!t.isFrom)
                    start = getter();
            };
            t.apply = e => setter(lerp(start, end, e));
            t.rewind = () => setter(start);
            t.makeFrom = () =>
            {
                end = getter();
                start = endValue;
                setter(start);
            };
            DOTweenComponent.Add(t);
            return t;
        }

        internal Action makeFrom;
    }

    public static class DOTween
    {
        // Plays the paused tweens with that id (not completed ones).
        public static int Play(object id)
        {
            int count = 0;
            foreach (Tween t in DOTweenComponent.Tweens())
            {
                // Only the id is compared here; DOTween's Play takes a target or an id and also
                // plays the tweens whose target matches.
                if (Equals(t.id, id) && !t.playing && !t.complete)
                {
                    t.playing = true;
                    count++;
                }
            }
            return count;
        }

        // Rewinds the tweens with that id and plays them again.
        public static int Restart(object id, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween t in DOTweenComponent.Tweens())
            {
                // As in Play, only the id is compared, whereas DOTween also restarts the tweens
                // whose target matches.
                if (Equals(t.id, id))
                {
                    t.Restart(includeDelay);
                    count++;
                }
            }
            return count;
        }
    }

    // The hidden object whose Update runs the tweens.
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        List<Tween> tweens = new List<Tween>();

        static DOTweenComponent Instance
        {
            get
            {
                if (!instance)
                {
                    GameObject go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenComponent>();
                }
                return instance;
            }
        }

        internal static void Add(Tween t)
        {
            Instance.tweens.Add(t);
        }

        internal static List<Tween> Tweens()
        {
            return new List<Tween>(Instance.tweens);
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target is UnityEngine.Object o && !o)
                    t.killed = true;
                if (!t.killed && t.playing)
                    t.Update(Time.deltaTime);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return t.SetAutoKill(true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // The end value given becomes the start, and the target is set to it at once.
        public static Tweener From(this Tweener t)
        {
            t.isFrom = true;
            t.makeFrom();
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float e)
        {
            return a + (b - a) * e;
        }

        static Color Fade(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        public static Tweener DOFade(this UnityEngine.UI.Text target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.color.a, a => target.color = Fade(target.color, a), endValue, duration, Lerp);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.color.a, a => target.color = Fade(target.color, a), endValue, duration, Lerp);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.color.a, a => target.color = Fade(target.color, a), endValue, duration, Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Vector3.LerpUnclamped);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.Make(target, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Vector3.LerpUnclamped);
        }

        // The shortest way round, as DOTween's RotateMode.Fast.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                (a, b, e) => new Vector3(Turn(a.x, b.x, e), Turn(a.y, b.y, e), Turn(a.z, b.z, e)));
        }

        static float Turn(float a, float b, float e)
        {
            float d = ((b - a) % 360 + 540) % 360 - 180;
            return a + d * e;
        }

        // Types the text out, one more letter as the tween goes.
        public static Tweener DOText(this UnityEngine.UI.Text target, string endValue, float duration)
        {
            return Tweener.Make(target, () => target.text, s => target.text = s, endValue, duration,
                (a, b, e) => e >= 1 ? b : b.Substring(0, (int)Math.Round(b.Length * e)));
        }

        // Plays the paused tweens on that target.
        public static int DOPlay(this Component target)
        {
            int count = 0;
            foreach (Tween t in DOTweenComponent.Tweens())
            {
                // Only the target is compared, whereas DOTween's DOPlay also plays tweens that
                // have this component as their id.
                if (t.target == (object)target && !t.playing && !t.complete)
                {
                    t.playing = true;
                    count++;
                }
            }
            return count;
        }
    }
}
