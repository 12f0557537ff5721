// Replaces LeanTween, written from the game's calls: tweens of position, scale, z rotation, alpha and
// plain values, and delayed calls, advanced each frame in the Update of a LeanTween component that the
// first call puts into the scene. A loop count counts passes (to the target, or there and back for
// pingPong); none, or a count below one, loops for ever.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeOutSine,
    easeOutElastic,
    easeOutExpo,
    easeInExpo,
    easeOutBounce,
    once,
    clamp,
    pingPong
}

public class LTDescr
{
    private static int s_lastId;

    internal GameObject m_target;
    internal float m_time;
    internal Func<Vector3> m_get;
    internal Action<Vector3> m_set;
    internal Vector3 m_from;
    internal Vector3 m_to;
    internal Action m_onComplete;
    private float m_delay;
    private float m_passed;
    private bool m_started;
    private int m_legs;
    private int m_loops = 1;
    private LeanTweenType m_ease = LeanTweenType.linear;
    private LeanTweenType m_loopType = LeanTweenType.once;

    /// Never reused, so an old id cancels nothing else.
    public int id { get; } = ++s_lastId;

    public Transform trans { get; internal set; }

    internal bool TargetDestroyed
    {
        get { return !ReferenceEquals(m_target, null) && m_target == null; }
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        m_ease = ease;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        m_delay = delay;
        return this;
    }

    public LTDescr setLoopPingPong(int loops = -1)
    {
        return SetLoop(LeanTweenType.pingPong, loops);
    }

    public LTDescr setLoopClamp(int loops = -1)
    {
        return SetLoop(LeanTweenType.clamp, loops);
    }

    public LTDescr setLoopOnce()
    {
        return SetLoop(LeanTweenType.once, 1);
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_onComplete = onComplete;
        return this;
    }

    private LTDescr SetLoop(LeanTweenType loopType, int loops)
    {
        m_loopType = loopType;
        m_loops = loops;
        return this;
    }

    /// Returns true when the tween has ended.
    internal bool Advance(float deltaTime)
    {
        if (!m_started)
        {
            m_delay -= deltaTime;
            if (m_delay > 0f)
            {
                return false;
            }
            deltaTime = -m_delay;
            m_started = true;
            m_from = m_get == null ? m_from : m_get();
        }
        m_passed += deltaTime;
        float t = m_time > 0f ? Math.Min(m_passed / m_time, 1f) : 1f;
        bool back = m_loopType == LeanTweenType.pingPong && m_legs % 2 == 1;
        float e = Ease(m_ease, back ? 1f - t : t);
        m_set?.Invoke(m_from + (m_to - m_from) * e);
        if (t < 1f)
        {
            return false;
        }
        m_legs++;
        int legsPerPass = m_loopType == LeanTweenType.pingPong ? 2 : 1;
        bool forEver = m_loopType != LeanTweenType.once && m_loops < 1;
        m_passed -= m_time;
        return m_time <= 0f || !forEver && m_legs >= m_loops * legsPerPass;
    }

    private static float Ease(LeanTweenType ease, float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeOutSine:
                return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeOutExpo:
                return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case LeanTweenType.easeInExpo:
                return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case LeanTweenType.easeOutElastic:
                return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
            case LeanTweenType.easeOutBounce:
                double n = 7.5625, d = 2.75, x = t;
                return (float)(x < 1 / d ? n * x * x : x < 2 / d ? n * (x -= 1.5 / d) * x + 0.75 : x < 2.5 / d ? n * (x -= 2.25 / d) * x + 0.9375 : n * (x -= 2.625 / d) * x + 0.984375);
            default:
                return t;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_tweens = new List<LTDescr>();
    private static LeanTween s_instance;

    private static LTDescr Add(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        if (s_instance == null)
        {
            s_tweens.Clear();
            s_instance = new GameObject("LeanTween").AddComponent<LeanTween>();
        }
        var tween = new LTDescr { m_target = target, trans = target?.transform, m_time = time, m_get = get, m_set = set, m_to = to };
        s_tweens.Add(tween);
        return tween;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, () => gameObject.transform.position, v => gameObject.transform.position = v, to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, () => gameObject.transform.localPosition, v => gameObject.transform.localPosition = v, to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v, to);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () => new Vector3(t.localEulerAngles.z, 0f, 0f), v => t.localEulerAngles = new Vector3(t.localEulerAngles.x, t.localEulerAngles.y, v.x), new Vector3(to, 0f, 0f));
    }

    /// The colour of every renderer on the object and its children.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        Func<Vector3> get = () => new Vector3(gameObject.GetComponentsInChildren<Renderer>(true).Select(r => r is SpriteRenderer s ? s.color.a : r.material.color.a).FirstOrDefault(), 0f, 0f);
        return Add(gameObject, time, get, v =>
        {
            foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>(true))
            {
                if (r is SpriteRenderer s)
                {
                    s.color = new Color(s.color.r, s.color.g, s.color.b, v.x);
                }
                else
                {
                    r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, v.x);
                }
            }
        }, new Vector3(to, 0f, 0f));
    }

    public static LTDescr value(GameObject gameObject, Action<float> callback, float from, float to, float time)
    {
        LTDescr tween = Add(gameObject, time, null, v => callback(v.x), new Vector3(to, 0f, 0f));
        tween.m_from = new Vector3(from, 0f, 0f);
        return tween;
    }

    /// <summary>
    /// The object argument is always null in this stub, unlike LeanTween, which passes the value
    /// set with setOnUpdateParam.
    /// </summary>
    public static LTDescr value(GameObject gameObject, Action<float, object> callback, float from, float to, float time)
    {
        return value(gameObject, v => callback(v, null), from, to, time);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    /// <summary>
    /// The callback's argument is always null in this stub, and LTDescr has no setOnCompleteParam
    /// here, unlike LeanTween, which passes the object set with it.
    /// </summary>
    public static LTDescr delayedCall(float delayTime, Action<object> callback)
    {
        return delayedCall(null, delayTime, callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject, delayTime, null, null, Vector3.zero).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action<object> callback)
    {
        return delayedCall(gameObject, delayTime, () => callback(null));
    }

    /// A cancelled tween calls nothing.
    public static void cancel(GameObject gameObject)
    {
        s_tweens.RemoveAll(t => ReferenceEquals(t.m_target, gameObject));
    }

    public static void cancel(int id)
    {
        s_tweens.RemoveAll(t => t.id == id);
    }

    #region MonoBehaviour implementation

    private void Update()
    {
        // The list is copied, and each tween is checked again before it runs, so that a callback
        // that cancels other tweens during this pass stops them at once.
        foreach (LTDescr tween in s_tweens.ToArray().Where(s_tweens.Contains))
        {
            if (tween.TargetDestroyed)
            {
                s_tweens.Remove(tween);
            }
            else if (tween.Advance(Time.deltaTime))
            {
                s_tweens.Remove(tween);
                tween.m_onComplete?.Invoke();
            }
        }
    }

    #endregion // MonoBehaviour implementation
}
