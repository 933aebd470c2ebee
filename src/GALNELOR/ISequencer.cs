namespace GALNELOR
{
    /// <summary>
    /// A playing sequence as broadcast with SystemEventType.EN_SEQUENCER_EVENTS (a Sequencer).
    /// </summary>
    public interface ISequencer
    {
    }

    /// <summary>Extra placement of a sequence, held in Sequencer.additional.</summary>
    public class TransformAdditional
    {
    }
}
