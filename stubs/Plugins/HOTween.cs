// Stand-in for HOTween 1.x (Holoville.HOTween): tweens that move a field or property of an object
// (float, int, Vector2, Vector3, Color, Quaternion) to an end value over a duration, eased, and
// sequences of tweens and callbacks. They run in engine time: each frame, after the Update
// messages (PlayerLoop.OnUpdate), every running tween advances by Time.deltaTime. A tween takes
// its start value when its delay is over, sets the exact end value when its duration has passed
// and then calls its OnComplete. Killed tweens stop where they are, and so does a tween whose
// target is a destroyed UnityEngine.Object.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();

        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }
}

namespace Holoville.HOTween
{
    // Penner's easing equations, in the families the game uses.
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInQuint,
        EaseOutQuint,
        EaseInOutQuint,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseInBounce,
        EaseOutBounce,
        EaseInOutBounce,
    }

    // What a TweenCallbackWParms receives.
    public class TweenEvent
    {
        /// <summary>
        /// Only the callback arguments are kept in this stub, while HOTween's TweenEvent also gives
        /// the tween that raised the callback.
        /// </summary>
        private readonly object[] _parms;

        internal TweenEvent(object[] parms)
        {
            _parms = parms;
        }

        public object[] parms
        {
            get { return _parms; }
        }
    }

    // A tween or a sequence.
    public interface IHOTweenComponent
    {
    }

    public static class HOTween
    {
        // The running tweens and sequences (tweens inside a sequence are run by the sequence).
        private static readonly List<ABSTweenComponent> running = new List<ABSTweenComponent>();

        static HOTween()
        {
            PlayerLoop.OnUpdate += Update;
        }

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            Tweener tweener = new Tweener(p_target, p_duration, p_parms);
            running.Add(tweener);
            return tweener;
        }

        public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal)
        {
            return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal));
        }

        public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal, bool p_isRelative, EaseType p_easeType, float p_delay)
        {
            return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal, p_isRelative).Ease(p_easeType).Delay(p_delay));
        }

        // Kills every tween of the target, also inside sequences, and returns how many.
        public static int Kill(object p_target)
        {
            int count = 0;
            foreach (ABSTweenComponent component in running)
            {
                count += component.KillTweensOf(p_target);
            }
            running.RemoveAll(c => c.isKilled);
            return count;
        }

        // True while a tween of the target (also inside a sequence) is running and not paused.
        public static bool IsTweening(object p_target)
        {
            foreach (ABSTweenComponent component in running)
            {
                if (!component.isKilled && !component.isPaused && component.HasLiveTweenOf(p_target))
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Add(ABSTweenComponent component)
        {
            if (!running.Contains(component))
            {
                running.Add(component);
            }
        }

        internal static void Remove(ABSTweenComponent component)
        {
            running.Remove(component);
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (ABSTweenComponent component in running.ToArray())
            {
                if (component.isKilled || component.isPaused)
                {
                    continue;
                }
                if (component.Advance(dt))
                {
                    running.Remove(component);
                    component.Complete();
                }
            }
            running.RemoveAll(c => c.isKilled);
        }

        internal static bool IsDestroyed(object target)
        {
            UnityEngine.Object unityObject = target as UnityEngine.Object;
            return !ReferenceEquals(unityObject, null) && unityObject == null;
        }

        // Maps the part of the duration that has passed (0..1) to the part of the way done.
        internal static float Ease(EaseType ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case EaseType.Linear:
                    return t;
                case EaseType.EaseInQuad:
                    return t * t;
                case EaseType.EaseOutQuad:
                    return -t * (t - 2);
                case EaseType.EaseInOutQuad:
                    return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case EaseType.EaseInQuint:
                    return t * t * t * t * t;
                case EaseType.EaseOutQuint:
                    t -= 1;
                    return t * t * t * t * t + 1;
                case EaseType.EaseInOutQuint:
                    t *= 2;
                    if (t < 1) return 0.5f * t * t * t * t * t;
                    t -= 2;
                    return 0.5f * (t * t * t * t * t + 2);
                case EaseType.EaseInBack:
                    return t * t * ((s + 1) * t - s);
                case EaseType.EaseOutBack:
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                case EaseType.EaseInOutBack:
                    const float s2 = s * 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s2 + 1) * t - s2));
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                case EaseType.EaseInBounce:
                    return 1 - BounceOut(1 - t);
                case EaseType.EaseOutBounce:
                    return BounceOut(t);
                case EaseType.EaseInOutBounce:
                    return t < 0.5f ? (1 - BounceOut(1 - 2 * t)) * 0.5f : BounceOut(2 * t - 1) * 0.5f + 0.5f;
                default:
                    return t;
            }
        }

        private static float BounceOut(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }

    // What a tween does: the properties it moves, its ease, delay and completion callback.
    public class TweenParms
    {
        internal readonly List<PropertyTween> props = new List<PropertyTween>();
        internal EaseType easeType = EaseType.EaseOutQuad; // HOTween's default ease
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string p_propName, object p_endVal)
        {
            return Prop(p_propName, p_endVal, false);
        }

        internal TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
        {
            props.Add(new PropertyTween(p_propName, p_endVal, p_isRelative));
            return this;
        }

        public TweenParms Ease(EaseType p_easeType)
        {
            easeType = p_easeType;
            return this;
        }

        public TweenParms Delay(float p_delay)
        {
            delay = p_delay;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = p_function;
            return this;
        }
    }

    public abstract class ABSTweenComponent : IHOTweenComponent
    {
        internal bool isKilled;
        internal bool isPaused;

        // Moves on by dt seconds; true when it has finished.
        internal abstract bool Advance(float dt);

        // Called once it has finished.
        internal abstract void Complete();

        internal abstract int KillTweensOf(object target);

        internal abstract bool HasLiveTweenOf(object target);

        public void Kill()
        {
            isKilled = true;
            HOTween.Remove(this);
        }
    }

    public class Tweener : ABSTweenComponent
    {
        private readonly object target;
        private readonly float duration;
        private readonly TweenParms parms;
        private float elapsed;
        private bool started;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        // Delay plus duration.
        internal float FullDuration
        {
            get { return parms.delay + duration; }
        }

        internal override bool Advance(float dt)
        {
            elapsed += dt;
            return GoTo(elapsed);
        }

        // Sets the target as it is at this time since the tween began (delay included);
        // true once the end is reached.
        internal bool GoTo(float time)
        {
            if (HOTween.IsDestroyed(target))
            {
                isKilled = true;
                return false;
            }
            float t = time - parms.delay;
            if (t < 0)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                foreach (PropertyTween prop in parms.props)
                {
                    prop.Start(target);
                }
            }
            // A small allowance so that float steps adding up to the duration end it.
            bool done = t >= duration - 1e-5f;
            float eased = done ? 1f : HOTween.Ease(parms.easeType, t / duration);
            foreach (PropertyTween prop in parms.props)
            {
                prop.Apply(target, eased, done);
            }
            return done;
        }

        internal override void Complete()
        {
            if (parms.onComplete != null)
            {
                parms.onComplete();
            }
        }

        internal override int KillTweensOf(object target)
        {
            if (!isKilled && ReferenceEquals(this.target, target))
            {
                isKilled = true;
                return 1;
            }
            return 0;
        }

        internal override bool HasLiveTweenOf(object target)
        {
            return !isKilled && ReferenceEquals(this.target, target);
        }
    }

    // Tweens and callbacks one after another. A new sequence waits for Play().
    public class Sequence : ABSTweenComponent
    {
        private class Item
        {
            public float startTime;
            public Tweener tweener;
            public bool tweenerDone;
            public TweenDelegate.TweenCallback callback;
            public TweenDelegate.TweenCallbackWParms callbackWParms;
            public object[] callbackParms;
        }

        private readonly List<Item> items = new List<Item>();
        private float duration;
        private float loopTime;
        private int completedLoops;

        public Sequence()
        {
            isPaused = true;
        }

        // How many times it runs; -1 for ever.
        public int loops { get; set; } = 1;

        /// <summary>
        /// Only a Tweener can be appended in this stub: the cast on the next line throws
        /// InvalidCastException for a Sequence, whereas HOTween lets a sequence be appended to
        /// another and nests it.
        /// </summary>
        public float Append(IHOTweenComponent p_twMember)
        {
            Tweener tweener = (Tweener)p_twMember;
            HOTween.Remove(tweener); // from now on the sequence runs it
            items.Add(new Item { startTime = duration, tweener = tweener });
            duration += tweener.FullDuration;
            return duration;
        }

        public float AppendCallback(TweenDelegate.TweenCallback p_callback)
        {
            items.Add(new Item { startTime = duration, callback = p_callback });
            return duration;
        }

        public float AppendCallback(TweenDelegate.TweenCallbackWParms p_callback, params object[] p_callbackParms)
        {
            items.Add(new Item { startTime = duration, callbackWParms = p_callback, callbackParms = p_callbackParms });
            return duration;
        }

        public void Play()
        {
            if (isKilled)
            {
                return;
            }
            isPaused = false;
            HOTween.Add(this);
        }

        internal override bool Advance(float dt)
        {
            float from = loopTime;
            float to = Math.Min(loopTime + dt, duration);
            bool loopEnd = to >= duration;
            foreach (Item item in items)
            {
                if (isKilled)
                {
                    return false;
                }
                if (item.tweener != null)
                {
                    if (item.startTime <= to && !item.tweenerDone && !item.tweener.isKilled)
                    {
                        item.tweenerDone = item.tweener.GoTo(to - item.startTime);
                        if (item.tweenerDone)
                        {
                            item.tweener.Complete();
                        }
                    }
                }
                else if (item.startTime >= from && (item.startTime < to || (loopEnd && item.startTime <= to)))
                {
                    if (item.callback != null)
                    {
                        item.callback();
                    }
                    else
                    {
                        item.callbackWParms(new TweenEvent(item.callbackParms));
                    }
                }
            }
            loopTime = to;
            if (!loopEnd)
            {
                return false;
            }
            completedLoops++;
            if (loops >= 0 && completedLoops >= loops)
            {
                return true;
            }
            // Start the next loop from the beginning; each tween goes back to its start value.
            loopTime = 0;
            foreach (Item item in items)
            {
                if (item.tweener != null)
                {
                    item.tweenerDone = false;
                }
            }
            return false;
        }

        /// <summary>
        /// A finished sequence calls nothing in this stub, since it takes no SequenceParms, while
        /// HOTween's sequences call the OnComplete set in their SequenceParms.
        /// </summary>
        internal override void Complete()
        {
        }

        internal override int KillTweensOf(object target)
        {
            int count = 0;
            foreach (Item item in items)
            {
                if (item.tweener != null)
                {
                    count += item.tweener.KillTweensOf(target);
                }
            }
            return count;
        }

        internal override bool HasLiveTweenOf(object target)
        {
            foreach (Item item in items)
            {
                if (item.tweener != null && item.tweener.HasLiveTweenOf(target))
                {
                    return true;
                }
            }
            return false;
        }
    }

    // One field or property of the target moving from its start value to the end value.
    internal class PropertyTween
    {
        private readonly string name;
        private readonly object endValue;
        private readonly bool isRelative;
        private FieldInfo field;
        private PropertyInfo property;
        private object from;
        private object to;

        public PropertyTween(string name, object endValue, bool isRelative)
        {
            this.name = name;
            this.endValue = endValue;
            this.isRelative = isRelative;
        }

        public void Start(object target)
        {
            Type type = target.GetType();
            property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null)
            {
                field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
            }
            if (property == null && field == null)
            {
                Debug.LogError("HOTween: " + type.Name + " has no public field or property " + name);
                return;
            }
            Type valueType = property != null ? property.PropertyType : field.FieldType;
            from = property != null ? property.GetValue(target) : field.GetValue(target);
            to = valueType == typeof(float) ? Convert.ToSingle(endValue)
               : valueType == typeof(int) ? Convert.ToInt32(endValue)
               : endValue;
            if (isRelative)
            {
                to = Add(from, to);
            }
        }

        public void Apply(object target, float t, bool atEnd)
        {
            if (property == null && field == null)
            {
                return;
            }
            object value = atEnd ? to : Lerp(from, to, t);
            if (property != null)
            {
                property.SetValue(target, value);
            }
            else
            {
                field.SetValue(target, value);
            }
        }

        // Unclamped, since some eases overshoot.
        private static object Lerp(object a, object b, float t)
        {
            if (a is float fa) return fa + ((float)b - fa) * t;
            if (a is int ia) return (int)Math.Round(ia + ((int)b - ia) * t);
            if (a is Vector2 va2)
            {
                Vector2 vb2 = (Vector2)b;
                return new Vector2(L(va2.x, vb2.x, t), L(va2.y, vb2.y, t));
            }
            if (a is Vector3 va3)
            {
                Vector3 vb3 = (Vector3)b;
                return new Vector3(L(va3.x, vb3.x, t), L(va3.y, vb3.y, t), L(va3.z, vb3.z, t));
            }
            if (a is Color ca)
            {
                Color cb = (Color)b;
                return new Color(L(ca.r, cb.r, t), L(ca.g, cb.g, t), L(ca.b, cb.b, t), L(ca.a, cb.a, t));
            }
            if (a is Quaternion qa)
            {
                // Normalised lerp along the shorter way.
                Quaternion qb = (Quaternion)b;
                float sign = qa.x * qb.x + qa.y * qb.y + qa.z * qb.z + qa.w * qb.w < 0 ? -1f : 1f;
                float x = L(qa.x, sign * qb.x, t), y = L(qa.y, sign * qb.y, t), z = L(qa.z, sign * qb.z, t), w = L(qa.w, sign * qb.w, t);
                float length = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
                return new Quaternion(x / length, y / length, z / length, w / length);
            }
            throw new NotSupportedException("HOTween: cannot tween a " + a.GetType().Name);
        }

        private static float L(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        // Relative end values are added to the start value (not done for Quaternion).
        private static object Add(object a, object b)
        {
            if (a is float fa) return fa + (float)b;
            if (a is int ia) return ia + (int)b;
            if (a is Vector2 va2)
            {
                Vector2 vb2 = (Vector2)b;
                return new Vector2(va2.x + vb2.x, va2.y + vb2.y);
            }
            if (a is Vector3 va3)
            {
                Vector3 vb3 = (Vector3)b;
                return new Vector3(va3.x + vb3.x, va3.y + vb3.y, va3.z + vb3.z);
            }
            if (a is Color ca)
            {
                Color cb = (Color)b;
                return new Color(ca.r + cb.r, ca.g + cb.g, ca.b + cb.b, ca.a + cb.a);
            }
            throw new NotSupportedException("HOTween: cannot add to a " + a.GetType().Name);
        }
    }
}
