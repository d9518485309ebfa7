// Stand-in for DOTween (DG.Tweening), the tween plug-in: the DO... shortcuts that the scripts call and a Tween
// driven by Host's player loop. A tween starts only at Play(); values move linearly whatever the Ease.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, InBack }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

    public delegate void TweenCallback();

    public class Tween
    {
        internal static List<Tween> playing = new List<Tween>();
        internal readonly Component target;
        readonly float duration;
        readonly Func<bool, Action<float>> setup;
        Action<float> apply;
        float delay, elapsed;
        int loops = 1;
        LoopType loopType;
        bool started, killed;
        TweenCallback onStart, onUpdate, onComplete;

        // setup(from) reads the start value and gives the setter for a progress p (0 to 1 a loop).
        internal Tween(Component target, float duration, Func<bool, Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
        }

        public Tween Play()
        {
            if (!killed && !playing.Contains(this)) playing.Add(this);
            return this;
        }

        public Tween SetEase(Ease ease) { return this; }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        // Jumps to the given value now and moves back to the current one.
        public Tween From()
        {
            apply = setup(true);
            apply(0);
            return this;
        }

        public Tween OnStart(TweenCallback action) { onStart = action; return this; }

        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        // Goes to the end at once; a tween with infinite loops has no end.
        public void Complete()
        {
            if (!killed && loops >= 0) Finish();
        }

        public void Kill()
        {
            killed = true;
            playing.Remove(this);
        }

        internal static void UpdateAll(float dt)
        {
            foreach (Tween t in playing.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) t.Kill();
                else t.Update(dt);
            }
        }

        void Update(float dt)
        {
            elapsed += dt;
            if (elapsed < delay - 1e-5f) return;
            if (!started)
            {
                started = true;
                if (apply == null) apply = setup(false);
                if (onStart != null) onStart();
            }
            float t = duration > 0 ? (elapsed - delay) / duration : float.MaxValue;
            if (loops >= 0 && t >= loops - 1e-5f)
            {
                Finish();
                return;
            }
            int loop = (int)t;
            float f = t - loop;
            apply(loopType == LoopType.Incremental ? loop + f : loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - f : f);
            if (onUpdate != null) onUpdate();
        }

        void Finish()
        {
            if (apply == null) apply = setup(false);
            apply(loopType == LoopType.Incremental ? loops : loopType == LoopType.Yoyo ? loops % 2 : 1);
            if (onUpdate != null) onUpdate();
            Kill();
            if (onComplete != null) onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        static Tween To(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool relative = false)
        {
            return new Tween(target, duration, from =>
            {
                Vector3 a = get(), b = relative ? a + end : end;
                if (from)
                {
                    Vector3 s = a;
                    a = b;
                    b = s;
                }
                return p => set(a * (1 - p) + b * p);
            });
        }

        static Tween ToFloat(Component target, Func<float> get, Action<float> set, float end, float duration)
        {
            return To(target, () => new Vector3(get(), 0), v => set(v.x), new Vector3(end, 0), duration);
        }

        public static Tween DOMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.position, v => t.position = v, end, duration);
        }

        public static Tween DOMoveX(this Transform t, float end, float duration)
        {
            return ToFloat(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), end, duration);
        }

        public static Tween DOMoveY(this Transform t, float end, float duration)
        {
            return ToFloat(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), end, duration);
        }

        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.localPosition, v => t.localPosition = v, end, duration);
        }

        public static Tween DOLocalMoveX(this Transform t, float end, float duration)
        {
            return ToFloat(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), end, duration);
        }

        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return To(t, () => t.localScale, v => t.localScale = v, end, duration);
        }

        // Angles are the transform's own; LocalAxisAdd adds to the current angles.
        public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            // This tweens the local angles linearly. In DOTween, DORotate turns the world rotation
            // and only DOLocalRotate turns the local one.
            return To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration, mode == RotateMode.LocalAxisAdd);
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return t.DORotate(end, duration, mode);
        }

        // Shakes the scale by punch, dying out, and ends where it began.
        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // elasticity is ignored here. In DOTween, elasticity sets how far the punch swings
            // back past the start.
            return new Tween(t, duration, from =>
            {
                Vector3 a = t.localScale;
                return p => t.localScale = a + punch * (Mathf.Sin(p * vibrato * Mathf.PI) * (1 - p));
            });
        }

        public static Tween DOJump(this Transform t, Vector3 end, float jumpPower, int numJumps, float duration)
        {
            return new Tween(t, duration, from =>
            {
                Vector3 a = t.position;
                return p => t.position = a * (1 - p) + end * p + new Vector3(0, jumpPower * Mathf.Abs(Mathf.Sin(p * numJumps * Mathf.PI)));
            });
        }

        public static Tween DOFade(this Image image, float end, float duration)
        {
            return ToFloat(image, () => image.color.a, a => image.color = new Color(image.color.r, image.color.g, image.color.b, a), end, duration);
        }

        public static Tween DOFade(this SpriteRenderer sprite, float end, float duration)
        {
            return ToFloat(sprite, () => sprite.color.a, a => sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a), end, duration);
        }

        public static Tween DOFillAmount(this Image image, float end, float duration)
        {
            return ToFloat(image, () => image.fillAmount, f => image.fillAmount = f, end, duration);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> tweens = Tween.playing.FindAll(t => ReferenceEquals(t.target, target));
            foreach (Tween t in tweens)
            {
                if (complete) t.Complete();
                t.Kill();
            }
            return tweens.Count;
        }
    }
}
