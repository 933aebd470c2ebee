namespace GALNELOR
{
    /// <summary>Events of the framework, broadcast through Messenger.</summary>
    public enum SystemEventType
    {
        EN_SEQUENCER_EVENTS,
    }
}
