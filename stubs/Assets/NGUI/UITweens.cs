// Stand-in for the NGUI plug-in's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenRotation,
// TweenFOV, TweenTransform, and TweenPlay that plays the tweens of an object together): each moves its value
// from `from` to `to` over frames of the engine's clock (Time.deltaTime), then runs onFinished and OnEnd.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    // PingPong goes to the end and back within one run.
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut, PingPong }
    public enum Style { Once, Loop, PingPong }

    // The tween whose finish handlers are running.
    public static UITweener current;
    public Method method;
    public Style style;
    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();
    float mFactor, mAmountPerDelta = 1000f, mDelayLeft;
    bool mStarted;

    float amountPerDelta
    {
        get
        {
            float a = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -a : a;
        }
    }

    void Update()
    {
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        // This stub uses scaled time, so a time scale of 0 freezes every tween. NGUI's UITweener
        // ignores the time scale by default (ignoreTimeScale is true).
        float dt = Time.deltaTime;
        if (mDelayLeft > 0f)
        {
            if (mDelayLeft > dt) { mDelayLeft -= dt; return; }
            dt -= mDelayLeft;
            mDelayLeft = 0f;
        }
        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * dt;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)System.Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener old = current;
            current = this;
            EventDelegate.Execute(onFinished);
            EventDelegate.Execute(OnEnd);
            current = old;
        }
        else Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val -= Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
            case Method.BounceIn: val = 1f - Bounce(1f - val); break;
            case Method.BounceOut: val = Bounce(val); break;
            case Method.PingPong: val = val < 0.5f ? val * 2f : 2f - val * 2f; break;
        }
        OnUpdate(val, isFinished);
    }

    protected static float Lerp(float from, float to, float f) => from + (to - from) * f;

    static float Bounce(float val)
    {
        if (val < 0.363636f) return 7.5685f * val * val;
        if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
        if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
        val -= 0.9545454f;
        return 7.5625f * val * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward = true)
    {
        mAmountPerDelta = forward ? Mathf.Abs(amountPerDelta) : -Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    // From the start again, in the given direction.
    public void Replay(bool forward)
    {
        mAmountPerDelta = forward ? 1f : -1f;
        ResetToBeginning();
        Play(forward);
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate del) => EventDelegate.Add(onFinished, del);
    public void AddOnFinished(EventDelegate del, bool oneShot) => EventDelegate.Add(onFinished, del, oneShot);
    public void SetOnFinished(EventDelegate del) { onFinished.Clear(); EventDelegate.Add(onFinished, del); }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    // A tween of no length lands at once.
    protected void EndNowIfNoLength()
    {
        if (duration > 0f) return;
        Sample(1f, true);
        enabled = false;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 value { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = from * (1f - f) + to * f;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        comp.EndNowIfNoLength();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f, bool isFinished) => value = from * (1f - f) + to * f;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.EndNowIfNoLength();
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public UIRect cachedRect => GetComponent<UIRect>();
    public float value
    {
        get { UIRect r = cachedRect; return r != null ? r.alpha : 1f; }
        set { UIRect r = cachedRect; if (r != null) r.alpha = value; }
    }
    protected override void OnUpdate(float f, bool isFinished) => value = Lerp(from, to, f);

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndNowIfNoLength();
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f, bool isFinished) =>
        transform.localRotation = Quaternion.Euler(new Vector3(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f)));
}

// Tweens the field of view of the camera on the object.
public class TweenFOV : UITweener
{
    public float from = 45f, to = 45f;
    protected override void OnUpdate(float f, bool isFinished)
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null) cam.fieldOfView = Lerp(from, to, f);
    }

    public static TweenFOV Begin(GameObject go, float duration, float fov)
    {
        TweenFOV comp = Begin<TweenFOV>(go, duration);
        Camera cam = go.GetComponent<Camera>();
        comp.from = cam != null ? cam.fieldOfView : fov;
        comp.to = fov;
        comp.EndNowIfNoLength();
        return comp;
    }
}

// Moves the object from one transform's place to another's.
public class TweenTransform : UITweener
{
    public Transform from, to;
    protected override void OnUpdate(float f, bool isFinished)
    {
        if (to == null) return;
        Transform start = from != null ? from : to;
        transform.position = start.position * (1f - f) + to.position * f;
        transform.localScale = start.localScale * (1f - f) + to.localScale * f;
    }
}

// Plays every tween on its object and below it together; onFinished and OnEnd run when all have ended.
public class TweenPlay : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public List<EventDelegate> OnEnd = new List<EventDelegate>();
    UITweener[] mTweens;
    bool mPlaying;

    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    void Play(bool forward)
    {
        mTweens = GetComponentsInChildren<UITweener>(true);
        foreach (UITweener t in mTweens)
        {
            t.Replay(forward);
        }
        mPlaying = true;
        enabled = true;
    }

    void LateUpdate()
    {
        if (!mPlaying) return;
        foreach (UITweener t in mTweens)
            if (t != null && t.enabled && t.gameObject.activeInHierarchy) return;
        mPlaying = false;
        EventDelegate.Execute(onFinished);
        EventDelegate.Execute(OnEnd);
    }
}
