// Stand-in for NGUI's UITweener and its TweenScale, TweenPosition, TweenRotation: advance in Update, run onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }
    public enum Style { Once }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    /// <summary>Runs on real time, so it plays while Time.timeScale is 0.</summary>
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    // Gets NGUI's callWhenFinished message, which nothing here names, so it receives nothing.
    public GameObject eventReceiver;

    float mFactor;
    float mDelayLeft;
    bool mStarted;

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
            mDelayLeft = 0f;
        }
        mFactor = duration > 0f ? mFactor + dt / duration : 1f;
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            Sample(1f);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor);
        }
    }

    /// <summary>Back to the from value; the delay runs again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        Sample(0f);
    }

    public void PlayForward() { enabled = true; }

    /// <summary>Sets the tweened property for a factor from 0 (from) to 1 (to).</summary>
    protected abstract void Sample(float factor);

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localPosition = Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor) { transform.localRotation = Quaternion.Euler(Lerp(from, to, factor)); }
}
