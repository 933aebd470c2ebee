/*
 * Offers static entry points that find the SequencerProcessor attached to a sponsor object and
 * forward play, stop and query requests to it, so callers never hold the processor themselves.
 * Each method first rejects a null sponsor and returns quietly instead of throwing.
 */
using System;
using WellFired;

namespace GALNELOR
{
    public class SequencerModule
    {
        public static bool IsValid(BaseObject sponsor, int uniqueID)
        {
            // An ID of 0 is treated as never issued, so IsValid reports false for it without
            // consulting the processor.
            if (sponsor == null || uniqueID == 0)
            {
                return false;
            }

            SequencerProcessor processor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(sponsor);
            return processor.Contains(uniqueID);
        }

        public static void Stop(BaseObject sponsor, int uniqueID, bool forceComplete = false)
        {
            if (sponsor == null)
            {
                return;
            }

            SequencerProcessor processor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(sponsor);
            processor.Stop(uniqueID, forceComplete);
        }

        public static void StopAll(BaseObject sponsor)
        {
            if (sponsor == null)
            {
                return;
            }

            SequencerProcessor processor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(sponsor);
            processor.StopAll();
        }

        public static void Play(BaseObject sponsor,
            string sequencerName, Action<Sequencer> onLoaded, Action<Sequencer> onCompleted)
        {
            // A null or empty name is dropped silently. A SequencerHelper lookup that found no
            // match therefore plays nothing, and neither callback runs.
            if (sponsor == null || string.IsNullOrEmpty(sequencerName))
            {
                return;
            }

            SequencerProcessor processor = Processor<int, Sequencer>.GetProcessor<SequencerProcessor>(sponsor);
            processor.Play(sequencerName, onLoaded, onCompleted);
        }
    }
}
