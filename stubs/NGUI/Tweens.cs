// Stand-in for NGUI's tweens: they run over time in Update, then call their onFinished delegates and disable themselves.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate(Callback callback) { mCallback = callback; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list)
        {
            if (d.mCallback == callback) return d;
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].mCallback != null) list[i].mCallback();
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    bool mForward = true;
    float mFactor;
    float mWait;

    static int sFrame = -1;
    static float sReal, sDelta;

    // Unscaled time since the last frame (the engine's real time between frames).
    static float UnscaledDelta()
    {
        int f = Time.frameCount;
        float r = Time.realtimeSinceStartup;
        if (f != sFrame)
        {
            if (f == sFrame + 1 && r >= sReal) sDelta = r - sReal;
            else sDelta = Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : 0f;
            sFrame = f;
            sReal = r;
        }
        return sDelta;
    }

    public void Update()
    {
        float real = UnscaledDelta();
        float delta = ignoreTimeScale ? real : Time.deltaTime;
        if (!mStarted) { mStarted = true; mWait = delay; }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }
        float step = duration > 0f ? delta / duration : 1f;
        mFactor = Mathf.Clamp01(mFactor + (mForward ? step : -step));
        // OnUpdate gets the plain linear factor, and the tween ends once the factor reaches an
        // end. NGUI's UITweener first runs the factor through its animation curve and easing
        // method, and it can also loop or ping-pong.
        OnUpdate(mFactor);
        if (mForward ? mFactor >= 1f : mFactor <= 0f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void OnUpdate(float factor);

    public void Play() { Play(true); }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        OnUpdate(mFactor);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mForward = true;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.enabled = true;
        return comp;
    }

    protected void EndIfInstant()
    {
        if (duration > 0f) return;
        OnUpdate(1f);
        enabled = false;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float mValue = 1f;

    public float value
    {
        get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : mValue; }
        set { mValue = value; UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float f)
    {
        // Only a UIWidget on the same object gets the colour. NGUI's TweenColor can also drive a
        // renderer's material, a light or a SpriteRenderer.
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = from * (1f - f) + to * f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public bool worldSpace;

    public Vector3 value
    {
        get { return worldSpace ? transform.position : transform.localPosition; }
        set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
    }

    protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        Vector3 e = from * (1f - f) + to * f;
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from * (1f - f) + to * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenVolume : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        AudioSource a = GetComponent<AudioSource>();
        if (a != null) a.volume = from + (to - from) * f;
    }
}
