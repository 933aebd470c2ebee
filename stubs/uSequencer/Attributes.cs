// Stand-in for uSequencer's editor attributes on events (USequencerFriendlyName, USequencerEvent, USequencerEventHideDuration): they only mark the class.
using System;

namespace WellFired
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class USequencerFriendlyNameAttribute : Attribute
    {
        public USequencerFriendlyNameAttribute(string friendlyName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class USequencerEventAttribute : Attribute
    {
        public USequencerEventAttribute(string eventPath) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class USequencerEventHideDurationAttribute : Attribute { }
}
