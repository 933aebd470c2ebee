// Stand-in for NGUI's EventDelegate: a callback kept in the onClick/onChange/onFinished lists of buttons, toggles, sliders and tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // Kept as target and method name too, as NGUI serializes it, so a copy made by Instantiate calls the copy's method.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCallback;

    EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
        mTarget = call == null ? null : call.Target as MonoBehaviour;
        mMethodName = mTarget == null ? null : call.Method.Name;
    }

    void Invoke()
    {
        if (mCallback == null && mTarget != null && mMethodName != null)
        {
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mMethodName, false, false);
        }
        if (mCallback != null) mCallback();
    }

    public override bool Equals(object obj)
    {
        EventDelegate d = obj as EventDelegate;
        if (d == null) return false;
        if (mCallback != null && d.mCallback != null) return mCallback.Equals(d.mCallback);
        return mTarget != null && ReferenceEquals(mTarget, d.mTarget) && mMethodName == d.mMethodName;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

    /// <summary>Adds a delegate for the callback unless an equal one is already in the list.</summary>
    public static void Add(List<EventDelegate> list, Callback callback) { Add(list, new EventDelegate(callback)); }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev)) list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev) { return list != null && list.Remove(ev); }

    /// <summary>Runs every delegate in the list; one removed by an earlier callback is skipped.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null && list.Contains(d)) d.Invoke();
        }
    }
}
